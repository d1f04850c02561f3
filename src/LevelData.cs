/// <summary>
/// A level that the level select screen can start.
/// </summary>
public class LevelData
{
	public string m_SceneToLoad;
	public int m_LevelID;
	public string m_LevelName;
	
	public string LevelName
	{
		get { return m_LevelName; }
	}
}
