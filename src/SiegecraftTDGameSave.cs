using System;

/// <summary>
/// The part of the game save that holds the items chosen for the level being played.
/// </summary>
[Serializable]
public class SiegecraftTDGameSave
{
	public ItemType[] m_SelectedItemsForLevel;
}
