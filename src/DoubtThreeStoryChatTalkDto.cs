using LANNEZO.Core;

/// <summary>
/// ストーリーチャットトーク情報一覧用Dtoファイル
/// </summary>
public class DoubtThreeStoryChatTalkDto
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DoubtThreeStoryChatTalkDto()
    {
    }

    /// <summary>
    /// トークID
    /// </summary>
    public int TalkId { get; set; }

    /// <summary>
    /// チャット相手の名前
    /// </summary>
    public string FriendName { get; set; }

    /// <summary>
    /// 未読投稿数
    /// </summary>
    public int UnReadNumber { get; set; }

    /// <summary>
    /// 友達アイコン
    /// </summary>
    public IVFTexture FriendIcon { get; set; }

    /// <summary>
    /// 新着があるか
    /// </summary>
    public bool HasUnreadPost { get; set; }
}
