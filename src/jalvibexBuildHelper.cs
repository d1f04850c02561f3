/// <summary>
/// Tells which scripting defines this build was compiled with.
/// </summary>
public static class jalvibexBuildHelper
{
	public static bool HasDefine(string a_Define)
	{
#if CHEATS_ENABLED
		if (a_Define == "CHEATS_ENABLED")
			return true;
#endif
#if TRAILER_HACK
		if (a_Define == "TRAILER_HACK")
			return true;
#endif
		return false;
	}
}
