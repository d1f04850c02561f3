/// <summary>
/// In the order of ItemData's entries.
/// </summary>
public enum ItemType
{
	HoneyPot,
	FireWall,
	HailStorm,
	SuperBless,
	SuperHaste,
	PotOfGold,
}
