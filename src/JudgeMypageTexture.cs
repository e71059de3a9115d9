/// <summary>
/// Holds the downloadable textures for the judge my page and its menu popup as static readonly
/// fields. Each field is a DlTexture that the static initializer creates once from a file name, and
/// every reader shares it. JudgeMyPageScene uses the background, start, vote, forecast, badge, menu
/// and happy hour images. JudgeMypageMenuPopupBuildHelper uses the menu base and its four menu
/// buttons.
/// </summary>
public class JudgeMypageTexture
{
	public static readonly LANNEZO.Core.IVFTexture Background = new DlTexture("bg_judge_mypage.png");

	public static readonly LANNEZO.Core.IVFTexture ApproachStoryStart = new DlTexture("button_judge_mypage_start.png");

	public static readonly LANNEZO.Core.IVFTexture VoteButton = new DlTexture("button_judge_mypage_vote.png");

	public static readonly LANNEZO.Core.IVFTexture ForecastButton = new DlTexture("button_judge_mypage_forecast.png");

	/// <summary>
	/// These badge variants replace the plain vote and forecast buttons only when both the date and
	/// the time of that deadline are present.
	/// </summary>
	public static readonly LANNEZO.Core.IVFTexture VoteButtonBadge = new DlTexture("button_judge_mypage_vote_badge.png");

	public static readonly LANNEZO.Core.IVFTexture ForecastButtonBadge = new DlTexture("button_judge_mypage_forecast_badge.png");

	public static readonly LANNEZO.Core.IVFTexture LimitDateBadge = new DlTexture("object_judge_mypage_badge.png");

	public static readonly LANNEZO.Core.IVFTexture MenuButton = new DlTexture("button_judge_mypage_menu.png");

	public static readonly LANNEZO.Core.IVFTexture MenuBase = new DlTexture("bg_judge_mypage_menu_popup.png");

	public static readonly LANNEZO.Core.IVFTexture CommentButton = new DlTexture("button_judge_mypage_menu_comment.png");

	public static readonly LANNEZO.Core.IVFTexture RankingButton = new DlTexture("button_judge_mypage_menu_ranking.png");

	public static readonly LANNEZO.Core.IVFTexture MatchingButton = new DlTexture("button_judge_mypage_menu_matching.png");

	public static readonly LANNEZO.Core.IVFTexture JudgeInfoButton = new DlTexture("button_judge_mypage_menu_info.png");

	/// <summary>
	/// HappyHour1 is the steady off image, and HappyHour2 is the on image that fades in and out
	/// above it.
	/// </summary>
	public static readonly LANNEZO.Core.IVFTexture HappyHour1 = new DlTexture("object_judge_common_happyhour_off.png");

	public static readonly LANNEZO.Core.IVFTexture HappyHour2 = new DlTexture("object_judge_common_happyhour_on.png");
}
