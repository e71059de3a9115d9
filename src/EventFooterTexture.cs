using LANNEZO.Core;

/// <summary>
/// イベントフッター用画像アセット.
/// </summary>
public class EventFooterTexture
{
    /// <summary>
    /// フッター用背景画像.
    /// </summary>
    public static readonly IVFTexture EventFooterBg = new DlTexture("bg_event_footer.png");

    /// <summary>
    /// マイページ用画像.
    /// </summary>
    public static readonly IVFTexture EventMypage = new DlTexture("button_event_footer_mypage.png");

    /// <summary>
    /// ストーリーマップ用画像.
    /// </summary>
    public static readonly IVFTexture EventStoryMap = new DlTexture("button_event_footer_storymap.png");

    /// <summary>
    /// アピールタイム画像.
    /// </summary>
    public static readonly IVFTexture EventAppealTime = new DlTexture("button_event_footer_appealtime.png");

    /// <summary>
    /// フィーバータイム画像.
    /// </summary>
    public static readonly IVFTexture EventAppealTimeFever = new DlTexture("button_event_footer_appealtime_fever.png");

    /// <summary>
    /// 男図鑑画像.
    /// </summary>
    public static readonly IVFTexture OtokoZukan = new DlTexture("d2_button_event_footer_otokozukan.png");

    /// <summary>
    /// ランキング画像.
    /// </summary>
    public static readonly IVFTexture Ranking = new DlTexture("button_event_footer_ranking.png");

    /// <summary>
    /// ランキング準備中画像.
    /// </summary>
    public static readonly IVFTexture RankingComingSoon = new DlTexture("button_event_footer_ranking_cs.png");
}
