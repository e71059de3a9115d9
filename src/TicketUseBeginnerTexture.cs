using LANNEZO.Core;

/// <summary>
/// チケット利用初心者用キャンペーンの素材
/// </summary>
public class TicketUseBeginnerTexture
{
    /// <summary>
    /// ゲットチェック表示
    /// </summary>
    public static readonly IVFTexture GetStamp =
        new DlTexture("object_beginner_campaign_get_icon.png");

    /// <summary>
    /// タルクバルーン（1〜6回目）
    /// </summary>
    public static readonly IVFTexture TalkBalloon1 =
        new DlTexture("object_beginner_campaign_balloon_1.png");

    /// <summary>
    /// タルクバルーン（7〜9回目）
    /// </summary>
    public static readonly IVFTexture TalkBalloon2 =
        new DlTexture("object_beginner_campaign_balloon_2.png");

    /// <summary>
    /// タルクバルーン（10回目）
    /// </summary>
    public static readonly IVFTexture TalkBalloon3 =
        new DlTexture("object_beginner_campaign_balloon_3.png");

    /// <summary>
    /// アイコン強調表示
    /// </summary>
    public static readonly IVFTexture IconHilite =
        new DlTexture("object_beginner_campaign_icon_frame.png");
}
