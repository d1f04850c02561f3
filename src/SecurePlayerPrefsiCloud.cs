/// <summary>
/// Values meant to follow the player between devices. There is no iCloud here, so they are kept on
/// this device through SecurePlayerPrefs.
/// </summary>
public static class SecurePlayerPrefsiCloud
{
	public static string GetString(string a_Key, string a_Default, bool a_SaveDefaultIfMissing)
	{
		return SecurePlayerPrefs.GetString(a_Key, a_Default, a_SaveDefaultIfMissing);
	}
	
	public static void SetString(string a_Key, string a_Value)
	{
		SecurePlayerPrefs.SetString(a_Key, a_Value);
	}
}
