using LANNEZO.Core;

/// <summary>
/// 疑惑チャレンジ(タイムアタック)プレイ状況確認アピール用データ
/// </summary>
public class DoubtTwoGetResultOfAppealDto
{

    /// <summary>
    /// ミッション実施かどうか
    /// </summary>
    public bool MissionFlagFromWeb { get; set; }

    
    /// <summary>
    /// 正解か不正解
    /// </summary>
    /// <remarks>
    /// 1：正解
    /// 0：不正解
    /// </remarks>
    public int SuccessTypeFromWeb { get; set; }

    /// <summary>
    /// キャラクター画像ファイル
    /// </summary>
    public string CharaImageFileNameFromWeb { get; set; }

    /// <summary>
    /// コメント用swfファイル
    /// </summary>
    public string CommentFileNameFromWeb { get; set; }

    /// <summary>
    /// 加算モテ度
    /// </summary>
    public int ReceivedMotedoFromWeb { get; set; }

    /// <summary>
    /// 要素画像のアイコンファイル
    /// </summary>
    public string IconFileNameFromWeb { get; set; }

    /// <summary>
    /// ランダム表示のメッセージ
    /// </summary>
    public string RandomCommentBodyFromWeb { get; set; }

    /// <summary>
    /// モテ度ハードル判定
    /// </summary>
    public bool HurdleClearFlagFromWeb { get; set; }
}
