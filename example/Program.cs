// The start. It does the engine's part: it builds in code what each scene would hold, runs frames,
// and sends the taps that a player would, in the order of a play. The game's log is printed.
using System;
using UnityEngine;

Console.WriteLine("== Intro ==");
Host.Reset();
IntroScene.Play();

Console.WriteLine("== Language popup ==");
Host.Reset();
LanguageScene.Play();

Console.WriteLine("== Item select screen ==");
Host.Reset();
ItemSelectScene.Play();

Console.WriteLine("== Level reached from Next ==");
Host.Reset();
LevelScene.Start();

Console.WriteLine("== Level from a saved game, with the video recorder ==");
LevelScene.StartFromSavedGame(ItemType.PotOfGold, ItemType.HailStorm);
RecordingScene.Start();
LevelScene.Play();
RecordingScene.Play();

Console.WriteLine("== Level from a saved game ==");
LevelScene.PlayFromSavedGame();
