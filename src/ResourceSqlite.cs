/*
 * Gives SQLite files as resources, each stored in the persistent download directory. Every static
 * property builds a fresh instance whose file name is read from SessionManager at the moment of
 * access. The same property can therefore name a different file once the session's story or judge
 * data changes. The private constructor makes these properties the only way to create one.
 */
using LANNEZO.Core;
/// <summary>
/// Sqlite取得用
/// </summary>
public class ResourceSqlite : AbstractVFResource
{
    private string _Name;

    /// <summary>
    /// The name is fixed at construction; Name returns it unchanged for the base class to resolve
    /// inside LocalDir.
    /// </summary>
    private ResourceSqlite(string name)
    {
        this._Name = name;
    }

    /// <summary>
    /// 主人公:通常
    /// </summary>
    public static IVFResource StoryChat
    {
        // A held instance keeps the file name current when it was created; read the property again
        // to follow a changed story.
        get { return new ResourceSqlite(SessionManager.Story.StoryChatScriptFileName); }
    }

    /// <summary>
    /// 周囲:通常
    /// </summary>
    public static IVFResource GroupStoryChat
    {
        get { return new ResourceSqlite(SessionManager.Story.GroupChatScriptFileName); }
    }

    /// <summary>
    /// 周囲:共通
    /// </summary>
    public static IVFResource CommonGroupStoryChat
    {
        get { return new ResourceSqlite(SessionManager.Story.CommonGroupChatScriptFileName); }
    }


    /// <summary>
    /// SNS
    /// </summary>
    public static IVFResource StorySns
    {
        get { return new ResourceSqlite(SessionManager.Story.StorySnsScriptFileName); }
    }

    /// <summary>
    /// 捜査メニュー
    /// </summary>
    public static IVFResource Evidence
    {
        get { return new ResourceSqlite(SessionManager.Story.StoryEvidenceScriptFileName); }
    }
    /// <summary>
    /// メモ帳（疑惑）メニュー
    /// </summary>
    public static IVFResource Memo
    {
        get { return new ResourceSqlite(SessionManager.Story.StoryMemoScriptFileName); }
    }
    /// <summary>
    /// 選択肢
    /// </summary>
    public static IVFResource StorySelection
    {
        get { return new ResourceSqlite(SessionManager.Story.StorySelectionScriptFileName); }
    }
    /// <summary>
    /// 選択肢：キャラ情報
    /// </summary>
    public static IVFResource StorySelectionChara
    {
        get { return new ResourceSqlite(SessionManager.Story.StorySelectionCharaScriptFileName); }
    }

    /// <summary>
    /// イベント選択肢 キャラクター
    /// </summary>
    public static IVFResource EventStorySelectionChara
    {
        get { return new ResourceSqlite(SessionManager.Story.EventStorySelectionCharaFileName); }
    }

    /// <summary>
    /// シーク情報取得用
    /// </summary>
    public static IVFResource EventStorySeek
    {
        // Unlike the others, this name comes from SessionManager.StorySeek rather than
        // SessionManager.Story.
        get { return new ResourceSqlite(SessionManager.StorySeek.EventObjectInfoSqliteFileName); }
    }

    /// <summary>
    /// イベント会話削除用
    /// </summary>
    public static IVFResource EventFileDel
    {
        get { return new ResourceSqlite(SessionManager.Story.EventFileDelName); }
    }

    public static IVFResource Tmp
    {
        // A fixed name rather than a session value; ResourceTmpSqlite.Tmp uses the same name but
        // resolves it in StreamingAssets.
        get { return new ResourceSqlite("rs.tmp"); }
    }
    /// <summary>
    /// DOUBT判定時、選択肢
    /// </summary>
    public static IVFResource JudgeApproachSelection
    {
        get
        {
            return new ResourceSqlite(SessionManager.Judge.JudgeApproachSelectionFileName);
        }
    }

    /// <summary>
    /// 攻防結果コメント格納sqlite
    /// </summary>
    public static IVFResource JudgeCommentEffect
    {
        get
        {
            return new ResourceSqlite(SessionManager.JudgeStory.JudgeCommentEffectScriptFileName);
        }
    }

    /// <summary>
    /// Every instance, whatever its name, is looked up in the persistent download directory.
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get { return VFDownloadDirectory.Persistent; }
    }

    protected override string Name
    {
        get { return _Name; }
    }
}
