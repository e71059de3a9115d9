// Stand-in for the game's Android device plug-ins (VLinkPlugin, ApplicationSettinsPlugin): there is no device, so calls do nothing and answer defaults.
public static class VLinkPlugin
{
	public static void AccessVLinkAPI(string platformId, string contentsId, string dlapUid)
	{
	}

	public static void OpenStoreLink(string url, string platformId, string contentsId, string dlapUid)
	{
	}

	public static string GetUniqueID()
	{
		return string.Empty;
	}
}

public static class ApplicationSettinsPlugin
{
	// "0": the device's settings screen cannot be opened.
	public static string CheckApplicationSettingOpen()
	{
		return "0";
	}

	public static void OpenApplicationSetting()
	{
	}
}
