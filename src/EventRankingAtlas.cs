/*
 * Publishes the sprites of one resource atlas as static read-only IVFSprite fields that other code
 * can reference directly. The overridden Name and LocalDir properties tell AbstractVFResourceAtlas
 * which atlas this is. One static instance of the class is created. Every sprite field is built
 * through the private nested Sprite class, which hands that instance and the sprite's name string
 * to the VFSprite base constructor. Static initializers run in textual order, so the shared
 * instance must stay declared above the sprite fields.
 */
using LANNEZO.Core;

public class EventRankingAtlas : AbstractVFResourceAtlas
{
	// アトラスの名称です。
	private const string AtlasName = "EventRanking";
	
	protected override string Name 
	{
		get { return EventRankingAtlas.AtlasName; }
	}
	
	/// <summary>
	/// Points the atlas at the EventRankingAtlas entry of ResourceDirectory; together with Name,
	/// this is all the subclass supplies to its base class.
	/// </summary>
	protected override IVFLocalDirectory LocalDir
	{
        get { return ResourceDirectory.EventRankingAtlas; }
	}

	// コンストラクタです。
	public EventRankingAtlas()
	{
	}	
	
	#region RessourceAtlas

	/// <summary>
	/// アトラスです。
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new EventRankingAtlas();
	
	/// <summary>
	/// アトラスのスプライトです。
	/// </summary>
	private class Sprite : VFSprite
	{
		/// <summary>
		/// Ties every sprite made through this class to the single shared ResourceAtlas instance;
		/// since Sprite is private, only EventRankingAtlas itself can create sprites for this
		/// atlas.
		/// </summary>
		public Sprite(string name)
				: base(EventRankingAtlas.ResourceAtlas, name)
		{
        }

	}   
	#endregion // RessourceAtlas
	
	
	#region Sprite
	/// <summary>
	/// These fields are initialized after ResourceAtlas because it is declared earlier; if it were
	/// moved below them, each Sprite would be built while ResourceAtlas is still null.
	/// </summary>
	public static readonly IVFSprite ObjectMyfileComfirmBase = new EventRankingAtlas.Sprite("object_myfile_comfirm_base");
	
	public static readonly IVFSprite ObjectMyfileCurrentBase = new EventRankingAtlas.Sprite("object_myfile_current_base");
	
	public static readonly IVFSprite ObjectMyfileCurrentSelectedFrame = new EventRankingAtlas.Sprite("object_myfile_current_selected_frame");
	
	public static readonly IVFSprite ObjectMyfileNoSettingsBase = new EventRankingAtlas.Sprite("object_myfile_no_settings_base");
	
	public static readonly IVFSprite ObjectMyfileSelectedFrame = new EventRankingAtlas.Sprite("object_myfile_selected_frame");
	
	public static readonly IVFSprite ObjectOtokoOnnaZukanRankingMyfile = new EventRankingAtlas.Sprite("object_otoko_onna_zukan_ranking_myfile");
	
	public static readonly IVFSprite ObjectOtokoOnnaZukanRankingTap = new EventRankingAtlas.Sprite("object_otoko_onna_zukan_ranking_tap");
	
	public static readonly IVFSprite ButtonOtokoOnnaZukanWhatsZukan = new EventRankingAtlas.Sprite("button_otoko_onna_zukan_whats_zukan");
	
	public static readonly IVFSprite ButtonMyfileSetOff = new EventRankingAtlas.Sprite("button_myfile_set_off");
	
	public static readonly IVFSprite ButtonMyfileSetOn = new EventRankingAtlas.Sprite("button_myfile_set_on");
	
	/// <summary>
	/// Only the string argument is passed to VFSprite, not the C# field name, so renaming a field
	/// leaves the sprite it refers to unchanged.
	/// </summary>
	public static readonly IVFSprite IconEventRankingMedalRankRank = new EventRankingAtlas.Sprite("icon_event_ranking_medal_rank_rank");
	
	public static readonly IVFSprite IconEventRankingMedalRank1 = new EventRankingAtlas.Sprite("icon_event_ranking_medal_rank_1");
	
	public static readonly IVFSprite IconEventRankingMedalRank2 = new EventRankingAtlas.Sprite("icon_event_ranking_medal_rank_2");
	
	public static readonly IVFSprite IconEventRankingMedalRank3 = new EventRankingAtlas.Sprite("icon_event_ranking_medal_rank_3");
	
	public static readonly IVFSprite BgEventRankingScrollArea = new EventRankingAtlas.Sprite("bg_event_ranking_scroll_area");
	
	public static readonly IVFSprite ButtonEventRankingWhatsEventRanking = new EventRankingAtlas.Sprite("button_event_ranking_whats_event_ranking");
	
	public static readonly IVFSprite ObjectEventRankingPlayerSelectedFrame = new EventRankingAtlas.Sprite("object_event_ranking_player_selected_frame");
	
	public static readonly IVFSprite ObjectEventRankingDoubtynaProcessing = new EventRankingAtlas.Sprite("object_event_ranking_doubtyna_processing");
	
	public static readonly IVFSprite ObjectEventRankingDoubtynaBalloon = new EventRankingAtlas.Sprite("object_event_ranking_doubtyna_balloon");
	
	public static readonly IVFSprite ObjectEventRankingCheckBonusBorderBase = new EventRankingAtlas.Sprite("object_event_ranking_check_bonus_border_base");
	
	public static readonly IVFSprite ObjectEventRankingBonusBorder = new EventRankingAtlas.Sprite("object_event_ranking_bonus_border");
	
	public static readonly IVFSprite ObjectEventRankingBaseFrameBonus = new EventRankingAtlas.Sprite("object_event_ranking_base_frame_bonus");
	
	/// <summary>
	/// The On and Off states of a tab are two independent sprite fields; nothing in this class
	/// links the pair.
	/// </summary>
	public static readonly IVFSprite ButtonEventRankingBonusTabOff = new EventRankingAtlas.Sprite("button_event_ranking_bonus_tab_off");
	
	public static readonly IVFSprite ButtonEventRankingBonusTabOn = new EventRankingAtlas.Sprite("button_event_ranking_bonus_tab_on");
	
	public static readonly IVFSprite ButtonEventRankingCheckBonusBorder = new EventRankingAtlas.Sprite("button_event_ranking_check_bonus_border");
	
	public static readonly IVFSprite ButtonEventRankingPulldownBase = new EventRankingAtlas.Sprite("button_event_ranking_pulldown_base");
	
	public static readonly IVFSprite ButtonEventRankingRankTabOff = new EventRankingAtlas.Sprite("button_event_ranking_rank_tab_off");
	
	public static readonly IVFSprite ButtonEventRankingRankTabOn = new EventRankingAtlas.Sprite("button_event_ranking_rank_tab_on");
	#endregion // Sprite
}
