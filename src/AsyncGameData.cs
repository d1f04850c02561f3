/// <summary>
/// The multiplayer game being played.
/// </summary>
public class AsyncGameData
{
	public string m_ZoneNameBeingPlayed;
}
