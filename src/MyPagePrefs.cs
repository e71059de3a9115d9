/*
 * Stores my-page popup state in prefs through the AbstractVFPrefs Load/Save helpers. It holds the
 * time each popup was last shown as a string read with default "0", the early clear popup's
 * episode id, an opt-out flag, and a JSON dictionary of shown badge ids. Each property calls Load
 * or Save directly, and this class keeps no copy of its own. The badge helpers go through
 * BadgeFlagDic: they load the whole dictionary, change one entry and save it back.
 */
using LANNEZO.Core;

/// <summary>
/// マイページで使用するPrefs
/// </summary>
public class MyPagePrefs : AbstractVFPrefs {

    /// <summary>
    /// Enum値
    /// </summary>
    private enum MyPagePrefsKey {
        /// <summary>
        /// リードポップアップを表示した日時
        /// </summary>
        LeadPopupDateAndTime,
        /// <summary>
        /// 早期クリアポップアップを表示した日時
        /// </summary>
        EarlyClearPopupDateAndTime,
        /// <summary>
        /// 早期クリアポップアップを表示した作品ID
        /// </summary>
        EarlyClearPopupEpisodeId,
        /// <summary>
        /// お知らせポップアップ1を表示した日時
        /// </summary>
        AnnouncementPopup1DateAndTime,
        /// <summary>
        /// お知らせポップアップ2を表示した日時
        /// </summary>
        AnnouncementPopup2DateAndTime,
        /// <summary>
        /// お知らせポップアップ3を表示した日時
        /// </summary>
        AnnouncementPopup3DateAndTime,
        /// <summary>
        /// エントリーポップアップを表示した日時
        /// </summary>
        EntryPopupDateAndTime,
        /// <summary>
        /// イベントエントリーポップアップを表示した日時
        /// </summary>
        EventEntryPopupDateAndTime,
        /// <summary>
        /// 追憶2作品のリードポップアップを表示した日時
        /// </summary>
        DoubtTwoLeadPopupDateAndTime,
        /// <summary>
        /// 移行促進ポップアップを表示した日時
        /// </summary>
        TransferPromotionPopupDateAndTime,
        /// <summary>
        /// 各種Banner系のスイッチングの値を格納するDictionary
        /// </summary>
        BadgeDic,
        /// <summary>
        /// 「あなたが惹かれた男の子の選択」ポップアップをみて、次回から表示しない設定にしたか
        /// </summary>
        DoubtSelectPopup,
        /// <summary>
        /// 判定投票エントリーポップアップを表示した日時
        /// </summary>
        JudgeEntryPopupDateAndTime,
    }

    /// <summary>
    /// リードポップアップを表示した日時
    /// </summary>
    public static string ShowedLeadPopupDateAndTime {
        get {
            // Date-and-time values are stored as opaque strings, with "0" passed as the default
            // when reading.
            return Load(MyPagePrefsKey.LeadPopupDateAndTime, "0");
        }
        set {
            Save(MyPagePrefsKey.LeadPopupDateAndTime, value);
        }
    }

    /// <summary>
    /// 早期クリアポップアップを表示した日時
    /// </summary>
    public static string ShowedEarlyClearPopupDateAndTime {
        get {
            return Load(MyPagePrefsKey.EarlyClearPopupDateAndTime, "0");
        }
        set {
            Save(MyPagePrefsKey.EarlyClearPopupDateAndTime, value);
        }
    }
    /// <summary>
    /// 早期クリアポップアップを表示した作品ID
    /// </summary>
    public static int ShowedEarlyClearPopupEpisodeId {
        get {
            // Episode id read with a default of 0; it pairs with the early clear date above.
            return Load(MyPagePrefsKey.EarlyClearPopupEpisodeId, 0);
        }
        set {
            Save(MyPagePrefsKey.EarlyClearPopupEpisodeId, value);
        }
    }
    /// <summary>
    /// お知らせポップアップ1を表示した日時
    /// </summary>
    public static string ShowedAnnouncementPopup1DateAndTime {
        get {
            // Each of the three announcement popups has its own key, so recording one leaves the
            // other two unchanged.
            return Load(MyPagePrefsKey.AnnouncementPopup1DateAndTime, "0");
        }
        set {
            Save(MyPagePrefsKey.AnnouncementPopup1DateAndTime, value);
        }
    }
    /// <summary>
    /// お知らせポップアップ2を表示した日時
    /// </summary>
    public static string ShowedAnnouncementPopup2DateAndTime {
        get {
            return Load(MyPagePrefsKey.AnnouncementPopup2DateAndTime, "0");
        }
        set {
            Save(MyPagePrefsKey.AnnouncementPopup2DateAndTime, value);
        }
    }
    /// <summary>
    /// お知らせポップアップ3を表示した日時
    /// </summary>
    public static string ShowedAnnouncementPopup3DateAndTime {
        get {
            return Load(MyPagePrefsKey.AnnouncementPopup3DateAndTime, "0");
        }
        set {
            Save(MyPagePrefsKey.AnnouncementPopup3DateAndTime, value);
        }
    }
    /// <summary>
    /// エントリーポップアップを表示した日時
    /// </summary>
    public static string ShowedEntryPopupDateAndTime {
        get {
            return Load(MyPagePrefsKey.EntryPopupDateAndTime, "0");
        }
        set {
            Save(MyPagePrefsKey.EntryPopupDateAndTime, value);
        }
    }

    /// <summary>
    /// Shown time of the event entry popup, in the same string form and with the same "0" default
    /// as the other popup dates.
    /// </summary>
    public static string ShowedEventEntryPopupDateAndTime {
        get {
            return Load(MyPagePrefsKey.EventEntryPopupDateAndTime, "0");
        }
        set {
            Save(MyPagePrefsKey.EventEntryPopupDateAndTime, value);
        }
    }

    /// <summary>
    /// 追憶2作品のリードポップアップを表示した日時
    /// </summary>
    public static string ShowedDoubtTwoLeadPopupDateAndTime {
        get {
            return Load(MyPagePrefsKey.DoubtTwoLeadPopupDateAndTime, "0");
        }
        set {
            Save(MyPagePrefsKey.DoubtTwoLeadPopupDateAndTime, value);
        }
    }

    /// <summary>
    /// 移行促進ポップアップを表示した日時
    /// </summary>
    public static string ShowedTransferPromotionPopupDateAndTime {
        get {
            return Load(MyPagePrefsKey.TransferPromotionPopupDateAndTime, "0");
        }
        set {
            Save(MyPagePrefsKey.TransferPromotionPopupDateAndTime, value);
        }
    }

    /// <summary>
    /// 各種Banner系スイッチングの値を格納するディクショナリ
    /// </summary>
    /// <returns></returns>
    public static VFJsonDictionary BadgeFlagDic {
        get {
            // Each get calls Load again, passing a new empty dictionary as the default.
            // SaveShowedBadgeId assigns the edited dictionary back through the setter to store it.
            return Load(MyPagePrefsKey.BadgeDic, new VFJsonDictionary());
        }
        set {
            Save(MyPagePrefsKey.BadgeDic, value);
        }
    }

    /// <summary>
    /// 「あなたが惹かれた男の子の選択」ポップアップをみて、次回から表示しない設定にしたか
    /// </summary>
    /// <returns></returns>
    public static bool DisableDoubtSelectPopup {
        get {
            // Read with false as the default; true means the user chose not to see that popup
            // again.
            return Load(MyPagePrefsKey.DoubtSelectPopup, false);
        }
        set {
            Save(MyPagePrefsKey.DoubtSelectPopup, value);
        }
    }

    /// <summary>
    /// 各種Banner系スイッチング用、表示済みセーブ
    /// </summary>
    public static void SaveShowedBadgeId(int badgeId) {
        // Loads the dictionary, sets one entry and saves it back, in that order. Badge ids become
        // decimal string keys, so 12 is stored under "12" with the value true; saving the same id
        // again just rewrites true.
        VFJsonDictionary dictionary = BadgeFlagDic;
        dictionary [badgeId.ToString()] = true;
        BadgeFlagDic = dictionary;
    }

    /// <summary>
    /// 各種Banner系スイッチング用、表示済みか
    /// </summary>
    public static bool IsShowedBadgeId(int badgeId) {
        // Looks up the same decimal string key; an id that was never saved reads as false through
        // the default.
        return BadgeFlagDic.GetBool(badgeId.ToString(), false);
    }


    /// <summary>
    /// 判定投票エントリーポップアップを表示した日時
    /// </summary>
    public static string ShowedJudgeEntryPopupDateAndTime
    {
        get
        {
            // Shown time of the judge entry popup, in the same string form and with the same "0"
            // default as the other popup dates.
            return Load(MyPagePrefsKey.JudgeEntryPopupDateAndTime, "0");
        }
        set
        {
            Save(MyPagePrefsKey.JudgeEntryPopupDateAndTime, value);
        }
    }
}
