using UnityEngine;

public class GameLevelAsyncManager : MonoBehaviour
{
	/// <summary>
	/// Null in a single-player game.
	/// </summary>
	public static AsyncGameData m_AsyncGameData = null;
}
