using LANNEZO.Core;

public class OtokoZukanPrefs : AbstractVFPrefs
{
	private enum OtokoZukanPrefsKey
	{
		ShowedInitialPopup,
	}

	/// <summary>
	/// 0 until the explanation popup has been shown once; the scene then sets 1.
	/// </summary>
	public static int ShowedInitialPopup
	{
		get { return Load(OtokoZukanPrefsKey.ShowedInitialPopup, 0); }
		set { Save(OtokoZukanPrefsKey.ShowedInitialPopup, value); }
	}
}
