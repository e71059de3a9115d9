/*
 * Declares the event story map atlas and exposes its sprites as static read-only fields. The
 * overridden Name and LocalDir give the base class the atlas name "EventStorymap" and its
 * ResourceDirectory entry. Each field is a private nested Sprite that passes one shared static
 * instance of this class and a name string to VFSprite, so all fields refer to the same atlas
 * object.
 */
using LANNEZO.Core;

public class EventStorymapAtlas : AbstractVFResourceAtlas
{
	// アトラスの名称です。
	private const string AtlasName = "EventStorymap";
	
	/// <summary>
	/// Returns the constant rather than a stored value, so every instance reports the same name.
	/// </summary>
	protected override string Name 
	{
		get { return EventStorymapAtlas.AtlasName; }
	}
	
	protected override IVFLocalDirectory LocalDir
	{
        get { return ResourceDirectory.EventStorymapAtlas; }
	}

	// コンストラクタです。
	public EventStorymapAtlas()
	{
	}	
	
	#region RessourceAtlas

	/// <summary>
	/// アトラスです。
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new EventStorymapAtlas();
	
	/// <summary>
	/// アトラスのスプライトです。
	/// </summary>
	private class Sprite : VFSprite
	{
		/// <summary>
		/// Passes the shared ResourceAtlas rather than a new instance, so all sprites below share
		/// one atlas object; because Sprite is private, other classes cannot attach sprites to it.
		/// </summary>
		public Sprite(string name)
				: base(EventStorymapAtlas.ResourceAtlas, name)
		{
        }

	}   
	#endregion // RessourceAtlas
	
	
	#region Sprite
	/// <summary>
	/// ResourceAtlas is declared above these fields and static initializers run top to bottom, so
	/// it is already assigned when each Sprite is constructed here.
	/// </summary>
	public static readonly IVFSprite ButtonEventStorymapDetailGoEndStatus = new EventStorymapAtlas.Sprite("button_event_storymap_detail_go_end_status");
	
	/// <summary>
	/// The rank icons A, B, C and S are four separate fields; choosing among them by rank is left
	/// to the caller.
	/// </summary>
	public static readonly IVFSprite ButtonEventStorymapDetailIconRankA = new EventStorymapAtlas.Sprite("button_event_storymap_detail_icon_rank_a");
	
	public static readonly IVFSprite ButtonEventStorymapDetailIconRankB = new EventStorymapAtlas.Sprite("button_event_storymap_detail_icon_rank_b");
	
	public static readonly IVFSprite ButtonEventStorymapDetailIconRankC = new EventStorymapAtlas.Sprite("button_event_storymap_detail_icon_rank_c");
	
	public static readonly IVFSprite ButtonEventStorymapDetailIconRankS = new EventStorymapAtlas.Sprite("button_event_storymap_detail_icon_rank_s");
	
	public static readonly IVFSprite ButtonEventStorymapDetailQuestion = new EventStorymapAtlas.Sprite("button_event_storymap_detail_question");
	
	public static readonly IVFSprite ButtonEventStorymapDetailStoryRead = new EventStorymapAtlas.Sprite("button_event_storymap_detail_story_read");
	
	public static readonly IVFSprite BgEventStorymapDetailStoryRead = new EventStorymapAtlas.Sprite("bg_event_storymap_detail_story_read");
	
	public static readonly IVFSprite ObjectEventStorymapDetailCaptionAllClearReward = new EventStorymapAtlas.Sprite("object_event_storymap_detail_caption_all_clear_reward");
	
	public static readonly IVFSprite ObjectEventStorymapDetailCaptionEarlyClearReward = new EventStorymapAtlas.Sprite("object_event_storymap_detail_caption_early_clear_reward");
	
	public static readonly IVFSprite ObjectEventStorymapDetailCaptionGetOtokofile = new EventStorymapAtlas.Sprite("object_event_storymap_detail_caption_get_otokofile");
	
	public static readonly IVFSprite ObjectEventStorymapDetailCaptionRankReward = new EventStorymapAtlas.Sprite("object_event_storymap_detail_caption_rank_reward");
	
	public static readonly IVFSprite ObjectEventStorymapDetailEarlyClear = new EventStorymapAtlas.Sprite("object_event_storymap_detail_early_clear");
	
	public static readonly IVFSprite ObjectEventStorymapDetailIconStory = new EventStorymapAtlas.Sprite("object_event_storymap_detail_icon_story");
	
	public static readonly IVFSprite ObjectEventStorymapDetailIconVoice = new EventStorymapAtlas.Sprite("object_event_storymap_detail_icon_voice");
	
	public static readonly IVFSprite ObjectEventStorymapDetailTextRank = new EventStorymapAtlas.Sprite("object_event_storymap_detail_text_rank");
	
	public static readonly IVFSprite ObjectEventStorymapDetailTextTapIcon = new EventStorymapAtlas.Sprite("object_event_storymap_detail_text_tap_icon");
	
	public static readonly IVFSprite ObjectEventStorymapRanking = new EventStorymapAtlas.Sprite("object_event_storymap_ranking");
	
	/// <summary>
	/// The two appeal-item background fields carry different name strings, so they refer to two
	/// distinct sprites even though their field names are alike.
	/// </summary>
	public static readonly IVFSprite BgStorymapEventAppealItemPossession = new EventStorymapAtlas.Sprite("bg_storymap_event_appeal_item_possession");
	
	public static readonly IVFSprite BgEventAppealItemPossession = new EventStorymapAtlas.Sprite("bg_event_appeal_item_possession");
	
	public static readonly IVFSprite BgEventEndStatusPopupTitle = new EventStorymapAtlas.Sprite("bg_event_end_status_popup_title");
	
	/// <summary>
	/// Only the string argument reaches VFSprite; renaming a field does not change which sprite it
	/// refers to.
	/// </summary>
	public static readonly IVFSprite ButtonEventAppealItemPossessionWhats = new EventStorymapAtlas.Sprite("button_event_appeal_item_possession_whats");
	#endregion // Sprite
}
