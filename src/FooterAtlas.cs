/*
 * Declares the footer atlas, whose base-class name is "FooterAtlas", and exposes the tiled
 * background and each footer button as a static read-only sprite. All sprites go through the
 * private nested Sprite class, which binds them to one shared instance declared above them so it
 * is assigned before they are built.
 */
using LANNEZO.Core;

public class FooterAtlas : AbstractVFResourceAtlas
{
	// アトラスの名称です。
	private const string AtlasName = "FooterAtlas";
	
	protected override string Name 
	{
		get { return FooterAtlas.AtlasName; }
	}
	
	protected override IVFLocalDirectory LocalDir
	{
        get { return ResourceDirectory.FooterAtlas; }
	}

	// コンストラクタです。
	public FooterAtlas()
	{
	}	
	
	#region RessourceAtlas

	/// <summary>
	/// アトラスです。
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new FooterAtlas();
	
	/// <summary>
	/// アトラスのスプライトです。
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name)
				: base(FooterAtlas.ResourceAtlas, name)
		{
        }

	}   
	#endregion // RessourceAtlas
	
	
	#region Sprite
	/// <summary>
	/// Field names do not always match the sprite strings; for example, SettingsButton uses
	/// "button_footer_option". Only the string is passed to VFSprite.
	/// </summary>
	public static readonly IVFSprite Base = new FooterAtlas.Sprite("bg_footer_tiled");
	
	public static readonly IVFSprite MypageButton = new FooterAtlas.Sprite("button_footer_mypage");
	
	public static readonly IVFSprite StoryMapButton = new FooterAtlas.Sprite("button_footer_storymap");
	
	public static readonly IVFSprite AppealTimeButton = new FooterAtlas.Sprite("button_footer_appealtime");
	
	/// <summary>
	/// The fever variant is a separate sprite from AppealTimeButton; choosing between them is up to
	/// the caller.
	/// </summary>
	public static readonly IVFSprite AppealTimeFeverButton = new FooterAtlas.Sprite("button_footer_appealtime_fever");
	
	public static readonly IVFSprite OtokoZukan = new FooterAtlas.Sprite("button_footer_otokozukan");
	
	public static readonly IVFSprite NewsButton = new FooterAtlas.Sprite("button_footer_news");
	
	public static readonly IVFSprite HelpButton = new FooterAtlas.Sprite("button_footer_help");
	
	public static readonly IVFSprite MobileMenuButton = new FooterAtlas.Sprite("button_footer_mobilemenu");
	
	public static readonly IVFSprite EvidenceButton = new FooterAtlas.Sprite("button_footer_evidence");
	
	public static readonly IVFSprite EndInfoButton = new FooterAtlas.Sprite("button_footer_endinfo");

	public static readonly IVFSprite SettingsButton = new FooterAtlas.Sprite("button_footer_option");
	#endregion // Sprite
}
