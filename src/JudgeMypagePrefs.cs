/*
 * Stores judge my-page display state in prefs through AbstractVFPrefs. It holds two shown dates as
 * strings, read with a default of "0", and the judge id of the initial popup, read with a default
 * of 0.
 */
using LANNEZO.Core;

/// <summary>
/// 判定マイページで使用するPrefs
/// </summary>
public class JudgeMypagePrefs : AbstractVFPrefs {

    /// <summary>
    /// Enum値
    /// </summary>
    private enum JudgeMyPagePrefsKey {
        /// <summary>
        /// お知らせポップアップ表示日時
        /// </summary>
        NewsPopupDateAndTime,
        /// <summary>
        /// ロゴエフェクトを表示した日時
        /// </summary>
        LogoEffectDisplayDate,
        /// <summary>
        /// 初回スタート時 判定ポップアップを表示した判定のID
        /// </summary>
        InitialPopupShowedJudgeId,
    }

    /// <summary>
    /// ポップアップを表示した日時
    /// </summary>
    public static string NewsPopupDisplayDate {
        get {
            // The stored key is NewsPopupDateAndTime, whose name differs from this property's
            // name.
            return Load(JudgeMyPagePrefsKey.NewsPopupDateAndTime, "0");
        }
        set {
            Save(JudgeMyPagePrefsKey.NewsPopupDateAndTime, value);
        }
    }

    /// <summary>
    /// ロゴエフェクトを表示した日時
    /// </summary>
    public static string LogoEffectDisplayDate {
        get {
            return Load(JudgeMyPagePrefsKey.LogoEffectDisplayDate, "0");
        }
        set {
            Save(JudgeMyPagePrefsKey.LogoEffectDisplayDate, value);
        }
    }

    /// <summary>
    /// 初回スタート時 判定ポップアップを表示した判定のID
    /// </summary>
    public static int ShowedInitialPopupJudgeId {
        get {
            // Holds a single judge id, so saving a new id replaces the previous one.
            return Load(JudgeMyPagePrefsKey.InitialPopupShowedJudgeId, 0);
        }
        set {
            Save(JudgeMyPagePrefsKey.InitialPopupShowedJudgeId, value);
        }
    }
}
