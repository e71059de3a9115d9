/*
 * Holds the downloadable textures used by the judge result my page scene as static read-only
 * fields, each created from a file name. The scene's builders refer to these fields.
 */
using LANNEZO.Core;

public class JudgeResultMypageTexture
{
	/// <summary>
	/// Static initialisation creates every texture object once, on the class's first use, and all
	/// scene builds share those instances.
	/// </summary>
	public static readonly IVFTexture Background = new DlTexture ("bg_judge_common.png");
	public static readonly IVFTexture ResultCheckButton = new DlTexture ("button_judge_result_check_result.png");
	public static readonly IVFTexture EffectReplayButton = new DlTexture ("button_judge_result_replay_effect.png");
	public static readonly IVFTexture HowToCollectCardButton = new DlTexture ("button_judge_result_how_to_get.png");
	public static readonly IVFTexture NextThemeAndCharaButton = new DlTexture ("button_judge_result_theme_character.png");
	public static readonly IVFTexture NextJudgeInfoBg = new DlTexture ("bg_judge_result_next_info.png");
	public static readonly IVFTexture TapButton = new DlTexture ("button_judge_result_tap.png");
	public static readonly IVFTexture BlackBand = new DlTexture ("bg_judge_result_black.png");
	public static readonly IVFTexture JudgeLogo = new DlTexture ("object_judge_result_logo_small.png");
	public static readonly IVFTexture MatchingCaption = new DlTexture ("object_judge_result_text_most_vote.png");
}
