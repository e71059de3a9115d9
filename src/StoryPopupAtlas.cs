/*
 * Declares named sprite handles for story popups in one resource atlas. They cover the confirm and
 * shortage backgrounds, a link and a continue button, daily-ticket on and off marks, and
 * ticket-count icons on a 0–5 scale and a 0–10 beginner scale. Each public field is made through
 * the nested Sprite class, which binds its name to ResourceAtlas. Name and LocalDir give the atlas
 * base class its atlas name and directory.
 */
using LANNEZO.Core;

public class StoryPopupAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Declared above the sprite fields because static initialisers run in text order. Moved below
    /// them, every Sprite would be built with a null atlas.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new StoryPopupAtlas();
    protected override string Name { get { return AtlasName; } }    // アトラス名
    private const string AtlasName = "StoryPopupAtlas";

    /// <summary>
    /// Tells the base atlas which local resource directory holds this atlas.
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.StoryPopupAtlas; }
    }

    // 使用前確認BG
	public static readonly IVFSprite UsageBackground = new Sprite( "bg_popup_confirm_ticket_use" );

	// スタミナ不足BG
	public static readonly IVFSprite ShortageBackground = new Sprite( "bg_popup_ticket_shortage" );

	// スタミナ獲得情報ページのリンク
	public static readonly IVFSprite LinkToIncentive = new Sprite( "button_popup_ticket_shortage_link_incentive" );

	// OKボタン
	public static readonly IVFSprite ContinueButton = new Sprite( "button_tutorial_popup_continue" );

	// 獲得/消費可能なステージチケット点灯状態
	public static readonly IVFSprite RemainDailyTicket = new Sprite( "object_story_popup_daily_ticket_on" );

	// 獲得/消費可能なステージチケット消灯状態
	public static readonly IVFSprite UsedDailyTicket = new Sprite( "object_story_popup_daily_ticket_off" );



	// 獲得 ステージチケットアイコン 0/5
	public static readonly IVFSprite DailyTicket0 = new Sprite( "object_story_popup_daily_ticket_0" );

	// 獲得 ステージチケットアイコン 1/5
	public static readonly IVFSprite DailyTicket1 = new Sprite( "object_story_popup_daily_ticket_1" );

	// 獲得 ステージチケットアイコン 2/5
	public static readonly IVFSprite DailyTicket2 = new Sprite( "object_story_popup_daily_ticket_2" );

	// 獲得 ステージチケットアイコン 3/5
	public static readonly IVFSprite DailyTicket3 = new Sprite( "object_story_popup_daily_ticket_3" );

	// 獲得 ステージチケットアイコン 4/5
	public static readonly IVFSprite DailyTicket4 = new Sprite( "object_story_popup_daily_ticket_4" );

	// 獲得 ステージチケットアイコン 5/5
	public static readonly IVFSprite DailyTicket5 = new Sprite( "object_story_popup_daily_ticket_5" );



	// 獲得 ステージチケットアイコン 0/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter0 = new Sprite( "object_story_popup_daily_ticket_beginner_0" );

	// 獲得 ステージチケットアイコン 1/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter1 = new Sprite( "object_story_popup_daily_ticket_beginner_1" );

	// 獲得 ステージチケットアイコン 2/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter2 = new Sprite( "object_story_popup_daily_ticket_beginner_2" );

	// 獲得 ステージチケットアイコン 3/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter3 = new Sprite( "object_story_popup_daily_ticket_beginner_3" );

	// 獲得 ステージチケットアイコン 4/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter4 = new Sprite( "object_story_popup_daily_ticket_beginner_4" );

	// 獲得 ステージチケットアイコン 5/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter5 = new Sprite( "object_story_popup_daily_ticket_beginner_5" );

	// 獲得 ステージチケットアイコン 6/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter6 = new Sprite( "object_story_popup_daily_ticket_beginner_6" );

	// 獲得 ステージチケットアイコン 7/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter7 = new Sprite( "object_story_popup_daily_ticket_beginner_7" );

	// 獲得 ステージチケットアイコン 8/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter8 = new Sprite( "object_story_popup_daily_ticket_beginner_8" );

	// 獲得 ステージチケットアイコン 9/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter9 = new Sprite( "object_story_popup_daily_ticket_beginner_9" );

	// 獲得 ステージチケットアイコン 10/10（初心者）
	public static readonly IVFSprite DailyTicketBeginnter10 = new Sprite( "object_story_popup_daily_ticket_beginner_10" );



    /// <summary>
    /// Shortens each field declaration so it passes only a sprite name; the atlas is always
    /// ResourceAtlas.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }
}
