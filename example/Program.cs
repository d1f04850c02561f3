// The start. It does the engine's part: it builds in code what each scene would hold, runs frames,
// and sends the taps that a player would, in the order of a play. The game's log is printed.
using System;
using UnityEngine;

Console.WriteLine("== Item select screen ==");
Host.Reset();
ItemSelectScene.Play();
