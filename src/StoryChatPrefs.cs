/*
 * Persists read flags for story chat talks in one JSON dictionary under a single prefs key. The
 * dictionary holds the current story id plus one true entry per read talk id. InitTalkReadFlag
 * clears flags left from another story. Every call reloads the dictionary and writes all of it
 * back.
 */
using LANNEZO.Core;

/// <summary>
/// ストーリーチャットデータ用 Prefsファイル
/// </summary>
public class StoryChatPrefs : AbstractVFPrefs
{

    /// <summary>
    /// PREFS KEY
    /// </summary>
    private enum StoryChatPrefsKey
    {
        /// <summary>トーク既読済みフラグディクショナリ</summary>
        TalkReadFlagDic,
    }

    /// <summary>
    /// ストーリーチャットトークの既読フラグディクショナリ
    /// </summary>
    private enum TalkReadFlagKey
    {
        /// <summary>ストーリーID</summary>
        StoryId,
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StoryChatPrefs()
    {
    }

    #region 既読フラグの初期化

    /// <summary>
    /// トークの読み込みフラグを初期化
    /// </summary>
    public static void InitTalkReadFlag()
    {
        // 読み込み済みフラグ
        var dic = TalkReadFlagDic;

        // When the saved story id matches the current story, the existing flags are kept.
        // Otherwise they are replaced by a dictionary holding only the new id.
        if (dic.GetInt(TalkReadFlagKey.StoryId, 0) == SessionManager.Story.StoryId)
        {
            return;
        }

        dic = new VFJsonDictionary();

        // データフォーマット
        dic[TalkReadFlagKey.StoryId] = SessionManager.Story.StoryId;

        // 永続化
        TalkReadFlagDic = dic;
    }

    /// <summary>
    /// ストーリーチャットトークの既読フラグ保存処理
    /// </summary>
    /// <param name="talkId">保存したいトークのId</param>
    public static void Save(int talkId)
    {
        // 読み込み済みフラグ
        var dic = TalkReadFlagDic;

        // Talk ids are stored as string keys set to true, and nothing here clears a single flag.
        dic[talkId.ToString()] = true;

        // 永続化
        TalkReadFlagDic = dic;
    }

    /// <summary>
    /// トークの読み込みフラグを取得
    /// </summary>
    /// <param name="talkId">取得したいトークの番号</param>
    /// <returns>ストーリーチャットトークの既読状態</returns>
    public static bool IsFinish(int talkId)
    {
        var dic = TalkReadFlagDic;
        // A talk that was never saved reads as false.
        return dic.GetBool(talkId.ToString(), false);
    }

    /// <summary>
    /// 永続化リセット
    /// </summary>
    public static void ResetPrefs()
    {
        TalkReadFlagDic = new VFJsonDictionary();
    }
    #endregion

    #region プロパティ

    /// <summary>トーク別の既読フラグディクショナリアクセサ</summary>
    private static VFJsonDictionary TalkReadFlagDic
    {
        get
        {
            // Load returns a new empty dictionary when nothing is stored. Changes to the returned
            // object persist only after it is assigned back through the setter.
            return Load(StoryChatPrefsKey.TalkReadFlagDic, new VFJsonDictionary());
        }
        set
        {
            // This two-argument call resolves to the base class Save, not to the int overload
            // above.
            Save(StoryChatPrefsKey.TalkReadFlagDic, value);
        }
    }
    #endregion
}
