using UnityEngine;

/// <summary>
/// The level select screen sets the level to play, and how hard, before the item select screen.
/// </summary>
public class LevelSelectScreenManager : MonoBehaviour
{
	public static LevelData m_LevelToLoad = null;
	public static bool m_IsLevelHard;
}
