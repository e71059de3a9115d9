/*
 * Static properties that read and write persisted values through AbstractVFPrefs Load and Save,
 * each keyed by an enum entry and each with a default.
 */
using LANNEZO.Core;

public class DoubtTwoMyPagePrefs : AbstractVFPrefs
{
    enum DoubtTwoMyPagePrefsKey
    {
        DoubtTwoEarlyClearPopupDateAndTime,
        DoubtTwoEarlyClearPopupEpisodeId,
        IsTutorialShow
    }

    public static string ShowedEarlyClearPopupDateAndTime
    {
        // Stored as a string and defaults to "0" when unset; the early-clear popup writes the Unix
        // time here.
        get { return Load(DoubtTwoMyPagePrefsKey.DoubtTwoEarlyClearPopupDateAndTime, "0"); }
        set { Save(DoubtTwoMyPagePrefsKey.DoubtTwoEarlyClearPopupDateAndTime, value); }
    }

    public static int ShowedEarlyClearPopupEpisodeId
    {
        get { return Load(DoubtTwoMyPagePrefsKey.DoubtTwoEarlyClearPopupEpisodeId, 0); }
        set { Save(DoubtTwoMyPagePrefsKey.DoubtTwoEarlyClearPopupEpisodeId, value); }
    }

    public static bool IsTutorialShow
    {
        get { return Load(DoubtTwoMyPagePrefsKey.IsTutorialShow, false); }
        set { Save(DoubtTwoMyPagePrefsKey.IsTutorialShow, value); }
    }
}
