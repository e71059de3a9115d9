/*
 * Defines the appeal-time sprite atlas. One static instance supplies the atlas name and local
 * directory. Each sprite field is built through a nested Sprite subclass that binds its sprite
 * name to that instance, and callers reach the sprites through these static fields.
 */
using LANNEZO.Core;

public class AppealTimeAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// Must stay above the sprite fields. Static initializers run in textual order and each Sprite
	/// constructor reads ResourceAtlas, so a sprite declared earlier would receive null.
	/// </summary>
	public static readonly IVFResourceAtlas ResourceAtlas = new AppealTimeAtlas();
	/// <summary>
	/// A compile-time constant, so Name returns it even while the static fields are still being
	/// initialized.
	/// </summary>
	private const string AtlasName = "AppealTimeAtlas";

	/// <summary>
	/// 名前
	/// </summary>
	protected override string Name
	{
		get { return AtlasName; }
	}

	/// <summary>
	/// ローカルディレクトリ
	/// </summary>
	protected override IVFLocalDirectory LocalDir
	{
		// Paired with Name, so both overrides describe this one atlas instance to the base class.
		get { return ResourceDirectory.AppealTimeAtlas; }
	}

	/// <summary>
	/// Each string is passed as the sprite name together with this atlas. Several fields come as a
	/// plain and a _multi pair, and the d2_ and d3_ names are separate fields rather than variants
	/// picked at run time.
	/// </summary>
	public static readonly IVFSprite StartButton = new Sprite("button_appealtime_start");
	public static readonly IVFSprite AppealAgainButton = new Sprite("button_appealtime_start_again");
	public static readonly IVFSprite StartButtonMulti = new Sprite("button_appealtime_start_multi");
	public static readonly IVFSprite AppealAgainButtonMulti = new Sprite("button_appealtime_start_again_multi");
	public static readonly IVFSprite DoubtTwoStartButtonMulti = new Sprite("d2_button_appealtime_start_multi");
	public static readonly IVFSprite DoubtTwoAppealAgainButtonMulti = new Sprite("d2_button_appealtime_start_again_multi");
	public static readonly IVFSprite FeverIcon = new Sprite("icon_appealtime_fever");
	public static readonly IVFSprite FeverIconMulti = new Sprite("icon_appealtime_fever_multi");
	public static readonly IVFSprite DoubtTwoFeverIcon = new Sprite("d2_icon_appealtime_fever");
	public static readonly IVFSprite DoubtTwoFeverIconMulti = new Sprite("d2_icon_appealtime_fever_multi");
	public static readonly IVFSprite ExplanationButton = new Sprite("button_appealtime_explain");
	public static readonly IVFSprite CoinShopButton = new Sprite("button_appealtime_shop");
	public static readonly IVFSprite TopButton = new Sprite("button_appealtime_top");
	public static readonly IVFSprite TopCurrentMotedoScoreFrame = new Sprite("object_appealtime_motedo_score_base");
	public static readonly IVFSprite GapToGoalmotedoScoreFrame = new Sprite("object_appealtime_motedo_base");
	/// <summary>
	/// Names ending in _slice are ordinary entries here; nothing in this class treats them
	/// differently.
	/// </summary>
	public static readonly IVFSprite StartButtonBase = new Sprite("object_appealtime_start_base_slice");
	public static readonly IVFSprite StaminaOffIcon = new Sprite("object_appealtime_heart_gage_off");
	public static readonly IVFSprite StaminaOnIcon = new Sprite("object_appealtime_heart_gage_on");
	public static readonly IVFSprite StaminaCountBase = new Sprite("object_appealtime_stamina_other_base");
	public static readonly IVFSprite DoubtynaIcon = new Sprite("object_appealtime_doubtyna");
	public static readonly IVFSprite DoubtynaComment = new Sprite("object_appealtime_doubtyna_comment");
	public static readonly IVFSprite ResultExcellentIcon = new Sprite("object_appealtime_result_great_success");
	public static readonly IVFSprite ResultGoodIcon = new Sprite("object_appealtime_result_success");
	public static readonly IVFSprite GotMotedoScoreFrame = new Sprite("object_appealtime_motedo_score_get_base");
	public static readonly IVFSprite ResultCurrentMotedoScoreFrame = new Sprite("object_appealtime_result_motedo_score_base");
	public static readonly IVFSprite RandomCommentBase = new Sprite("object_appealtime_comment_base_slice");
	public static readonly IVFSprite ChoiceAButton = new Sprite("button_appealtime_choice_a_slice");
	public static readonly IVFSprite ChoiceBButton = new Sprite("button_appealtime_choice_b_slice");
	public static readonly IVFSprite ChoiceCButton = new Sprite("button_appealtime_choice_c_slice");
	public static readonly IVFSprite TapButton = new Sprite("button_appealtime_result_tap");
	public static readonly IVFSprite AppealTimeResultFever = new Sprite("object_appealtime_result_get_motedo_fever");
	/// <summary>
	/// This and the next two names lack the appealtime prefix but are still bound to this atlas.
	/// </summary>
	public static readonly IVFSprite StaminaRecoverButton = new Sprite("button_popup_stamina_recover");
	public static readonly IVFSprite GoCoinShopButton = new Sprite("button_go_coinshop");
	public static readonly IVFSprite ObjectPopupCharmBishopRight = new Sprite("object_popup_charm_bishop_right");
	public static readonly IVFSprite D3DoubtynaComment = new Sprite("d3_object_appealtime_doubtyna_comment");

	/// <summary>
	/// Keeps each field declaration down to a name; the base constructor receives ResourceAtlas and
	/// that name.
	/// </summary>
	class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) {}
	}
}
