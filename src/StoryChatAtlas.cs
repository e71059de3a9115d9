using LANNEZO.Core;

/// <summary>
/// ストーリーチャットアトラス
/// </summary>
public class StoryChatAtlas : AbstractVFResourceAtlas
{

    /// <summary>AtlasResourceName</summary>
    private const string AtlasName = "StoryChatAtlas";

    /// <summary>
    /// アトラスの定義
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StoryChatAtlas();

    /// <summary>
    /// ヘッダースプライト
    /// </summary>
    public static readonly IVFSprite Header = new Sprite("bar_storychat_header_slice");

    /// <summary>
    /// フッタースプライト
    /// </summary>
    public static readonly IVFSprite Footer = new Sprite("bg_storychat_footer");

    /// <summary>
    /// 共通背景スプライト
    /// </summary>
    public static readonly IVFSprite BackgroundTalkList = new Sprite("bg_storychat_talklist_slice");

    /// <summary>
    /// 戻るボタンスプライト
    /// </summary>
    public static readonly IVFSprite BackButton = new Sprite("button_storychat_back");

    /// <summary>
    /// 閉じるボタンスプライト
    /// </summary>
    public static readonly IVFSprite CloseButton = new Sprite("button_storychat_close");

    /// <summary>
    /// 送信ボタンスプライト
    /// </summary>
    public static readonly IVFSprite SubmitButton = new Sprite("button_storychat_send");

    /// <summary>
    /// 自分の吹き出しスプライト
    /// </summary>
    public static readonly IVFSprite Mine = new Sprite("object_storychat_balloon_mine_slice");

    /// <summary>
    /// 相手の吹き出しスプライト
    /// </summary>
    public static readonly IVFSprite Others = new Sprite("object_storychat_balloon_other_slice");

    /// <summary>
    /// 未読通知吹き出しスプライト
    /// </summary>
    public static readonly IVFSprite UnreadBadge = new Sprite("object_storychat_badge");

    /// <summary>
    /// トーク履歴ベースパネルスプライト
    /// </summary>
    public static readonly IVFSprite List = new Sprite("object_storychat_talklist_base_slice");

    /// <summary>
    /// トーク履歴ベース文章入力エリア
    /// </summary>
    public static readonly IVFSprite TextArea = new Sprite("object_storychat_text_box");

    /// <summary>
    /// 日付の背景スプライト
    /// </summary>
    public static readonly IVFSprite TalkDate = new Sprite("talkDate");

    /// <summary>
    /// アトラス名アクセサ
    /// </summary>
    protected override string Name { get { return AtlasName; } }

    /// <summary>
    /// アトラスのディレクトリ名アクセサ
    /// </summary>
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StoryChatAtlas; } }

    /// <summary>
    /// アトラスで使用するスプライト
    /// </summary>
    private class Sprite : VFSprite
    {
        /// <summary>
        /// ストーリーチャットアトラスのインスタンス
        /// </summary>
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }
}
