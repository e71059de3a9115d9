/*
 * Registers one shared sprite atlas named "MyPageAtlas" and exposes the my-page sprites as static
 * fields. ResourceAtlas is created first; each sprite field then builds a nested Sprite from its
 * sprite name, bound to that atlas instance. The Name and LocalDir overrides give the atlas its
 * name and its local resource directory.
 */
using LANNEZO.Core;

public class MyPageAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// Binds every sprite to the shared ResourceAtlas, so callers pass only the sprite name.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name)
			: base(ResourceAtlas, name)
		{
		}
	}

	private const string AtlasName = "MyPageAtlas";

	/// <summary>
	/// This must stay above the sprite fields. C# runs static field initializers in textual order,
	/// and each Sprite constructor reads ResourceAtlas, so a sprite declared above this line would
	/// be given a null atlas.
	/// </summary>
	public static readonly IVFResourceAtlas ResourceAtlas = new MyPageAtlas();

    public static readonly IVFSprite Logo = new Sprite("object_mypage_logo");
    public static readonly IVFSprite AppealTimeButton = new Sprite("button_mypage_appealtime");
    public static readonly IVFSprite StartButton = new Sprite("button_mypage_start");
    public static readonly IVFSprite FreshIcon = new Sprite("object_mypage_attention");
    public static readonly IVFSprite BadgeBaseIcon = new Sprite("object_mypage_attention_base");
    public static readonly IVFSprite AppealTimeFeverIcon1 = new Sprite("object_appealtime_result_fever_01");
    public static readonly IVFSprite AppealTimeFeverIcon2 = new Sprite("object_appealtime_result_fever_02");
    public static readonly IVFSprite NoticeBar = new Sprite("bg_notice_slice");
    public static readonly IVFSprite BannerGuideWhite = new Sprite("object_mypage_banner_guide_white");
    public static readonly IVFSprite BannerGuideGray = new Sprite("object_mypage_banner_guide_gray");
    public static readonly IVFSprite MyPageSmallPopupBackground = new Sprite("bg_mypage_popup_check");
    public static readonly IVFSprite CheckASAPButton = new Sprite("button_mypage_popup_check");
    public static readonly IVFSprite LoginStamp = new Sprite("object_loginbonus_get_icon");
    public static readonly IVFSprite EventStartButton = new Sprite("button_event_mypage_start");
    public static readonly IVFSprite EventLinkButton = new Sprite("button_mypage_link_event_000");
    public static readonly IVFSprite BalloonEvendEarlyEnd = new Sprite("object_event_button_balloon_early_clear_end");
    public static readonly IVFSprite BalloonEvendEnd = new Sprite("object_event_button_balloon_event_end");
    public static readonly IVFSprite BalloonEvendNormal = new Sprite("object_event_button_balloon_normal");

    protected override string Name { get { return AtlasName; } }

	protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.MyPageAtlas; } }
}
