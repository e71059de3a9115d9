/*
 * Typed static accessors over AbstractVFPrefs storage, each keyed by a value of the private enum.
 * Reads fall back to "0", 0 or false when nothing has been saved.
 */
using U = LANNEZO;

public class DoubtThreeMyPagePrefs : U.Core.AbstractVFPrefs
{
	private enum DoubtThreeMyPagePrefsKey
	{
		DoubtThreeEarlyClearPopupDateAndTime,
        DoubtThreeEarlyClearPopupEpisodeId,
        IsTutorialShow,
	}

	public static string ShowedEarlyClearPopupDateAndTime
	{
		// The default "0" has the same form as the Unix-time string that the early-clear popup
		// writes.
		get { return Load(DoubtThreeMyPagePrefsKey.DoubtThreeEarlyClearPopupDateAndTime, "0"); }
		set { Save(DoubtThreeMyPagePrefsKey.DoubtThreeEarlyClearPopupDateAndTime, value); }
	}
	public static int ShowedEarlyClearPopupEpisodeId
	{
		get { return Load(DoubtThreeMyPagePrefsKey.DoubtThreeEarlyClearPopupEpisodeId, 0); }
		set { Save(DoubtThreeMyPagePrefsKey.DoubtThreeEarlyClearPopupEpisodeId, value); }
	}
	public static bool IsTutorialShow
	{
		get { return Load(DoubtThreeMyPagePrefsKey.IsTutorialShow, false); }
		set { Save(DoubtThreeMyPagePrefsKey.IsTutorialShow, value); }
	}
}
