/*
 * Holds the textures for the matching, ranking, result-detail and bonus screens as static
 * read-only fields, each created once at type initialization. Screens read them by field name, so
 * changing a file name here changes every screen that uses that field. Every entry except
 * Transparent wraps a DlTexture built from a file name.
 */
using LANNEZO.Core;

public class MatchingTexture {
	//参加者一覧
	//--背景--
	public static readonly IVFTexture Background = new DlTexture("bg_judge_matching.png");
	/// <summary>
	/// The explain and title-confirm buttons use separate button files.
	/// </summary>
	public static readonly IVFTexture WhatsMatching = new DlTexture("button_judge_matching_explain.png");
	public static readonly IVFTexture GetGradeButton = new DlTexture("button_judge_matching_title_confirm.png");
	public static readonly IVFTexture KissMark = new DlTexture("object_judge_matching_title_icon_kissmark.png");
	/// <summary>
	/// Ranking and result-map tabs each have separate on and off image files.
	/// </summary>
	public static readonly IVFTexture RankingTabOn = new DlTexture("button_judge_matching_rank_tab_on.png");
	public static readonly IVFTexture RankingTabOff = new DlTexture("button_judge_matching_rank_tab_off.png");
	public static readonly IVFTexture JudgeResultMapTabOn = new DlTexture("button_judge_matching_result_tab_on.png");
	public static readonly IVFTexture JudgeResultMapTabOff = new DlTexture("button_judge_matching_result_tab_off.png");
	public static readonly IVFTexture Charm = new DlTexture("object_popup_charm_bishop_right.png");
	public static readonly IVFTexture PopupBase = new DlTexture("bg_common_popup_base_slim.png");
	/// <summary>
	/// The pulldown base, list and line files are named as slice images, and the highlight file is
	/// named under judge ranking.
	/// </summary>
	public static readonly IVFTexture PulldownBase = new DlTexture("button_judge_matching_pulldown_base_slice.png");
	public static readonly IVFTexture PulldownList = new DlTexture("object_judge_matching_pulldown_base_slice.png");
	public static readonly IVFTexture PulldownLine = new DlTexture("object_judge_matching_pulldown_line_slice.png");
	public static readonly IVFTexture PulldownHighLight = new DlTexture("object_judge_ranking_pulldown_highlight.png");
	/// <summary>
	/// The only entry built as a VFTexture instead of a DlTexture.
	/// </summary>
	public static readonly IVFTexture Transparent = new VFTexture("TransparencyBG.png");
	//会場ランキング
	//--背景--
	public static readonly IVFTexture UserFrame = new DlTexture("object_judge_ranking_base_frame.png");
	public static readonly IVFTexture MyRank = new DlTexture("object_judge_ranking_player_selected_frame.png");
	/// <summary>
	/// No1 to No3 use the medal files for ranks 1 to 3; Rank uses a separate medal file.
	/// </summary>
	public static readonly IVFTexture No1 = new DlTexture("icon_judge_ranking_medal_rank_1.png");
	public static readonly IVFTexture No2 = new DlTexture("icon_judge_ranking_medal_rank_2.png");
	public static readonly IVFTexture No3 = new DlTexture("icon_judge_ranking_medal_rank_3.png");
	public static readonly IVFTexture Rank = new DlTexture("icon_judge_ranking_medal_rank_rank.png");

	//チャーム取得一覧
	public static readonly IVFTexture GradeListButton = new DlTexture("button_judge_matching_title_confirm.png");
	/// <summary>
	/// GradeListButton loads the same file as GetGradeButton, so both fields show the same image.
	/// </summary>
	public static readonly IVFTexture GradeListPopup = new DlTexture("bg_judge_matching_popup.png");
	public static readonly IVFTexture GradeFrame = new DlTexture("object_judge_matching_title_base.png");
	//詳細から当日参加したカードの見込み予想ポップアップ表示
	public static readonly IVFTexture ForecastResultPopup = new DlTexture("bg_judge_result_detail_popup.png");
	/// <summary>
	/// Perfect and miss markers for the forecast result; the icon fields below pair with them, plus
	/// a no-data icon.
	/// </summary>
	public static readonly IVFTexture ForecastResultPerfect = new DlTexture("object_judge_result_detail_perfect.png");
	public static readonly IVFTexture ForecastResultMiss = new DlTexture("object_judge_result_detail_miss.png");
	/// <summary>
	/// Uses the tall webview popup background file instead of a judge-specific one.
	/// </summary>
	public static readonly IVFTexture PopupBaseTall = new DlTexture("bg_webview_tall_popup.png");
	public static readonly IVFTexture ForecastPerfectIcon = new DlTexture("button_judge_result_detail_icon_perfect.png");
	public static readonly IVFTexture ForecastMissIcon = new DlTexture("button_judge_result_detail_icon_miss.png");
	public static readonly IVFTexture NotForecastIcon = new DlTexture("button_judge_result_detail_icon_nodata.png");
	public static readonly IVFTexture RankingFrame = new DlTexture("object_judge_result_detail_vote_ranking_base.png");
	public static readonly IVFTexture TapIcon = new DlTexture("object_judge_result_detail_text_tap_icon.png");


	//姫カード表示順序変更
	public static readonly IVFTexture GetGradeListHeader = new DlTexture("bar_judge_matching_get_title.png");
	/// <summary>
	/// Header bars for the title list, character select and earned-title list.
	/// </summary>
	public static readonly IVFTexture CharaSelectHeader = new DlTexture("bar_judge_matching_chara_select.png");
	public static readonly IVFTexture GradeListHeader = new DlTexture("bar_judge_matching_title_list.png");

	//結果表示ポップアップ用
	public static readonly IVFTexture ResultPopupBg = new DlTexture("bg_judge_common_popup.png");
	public static readonly IVFTexture RankingResultButton = new DlTexture("button_judge_result_detail_ranking.png");

	//予想ポップアップ用
	public static readonly IVFTexture EarlyBonusBar = new DlTexture("bar_judge_early_bonus.png");
	/// <summary>
	/// One header bar per bonus section, followed by bars for comments and map selection.
	/// </summary>
	public static readonly IVFTexture VoteBonusBar = new DlTexture("bar_judge_competition_vote_bonus.png");
	public static readonly IVFTexture ForecastBonusBar = new DlTexture("bar_judge_chara_forecast_bonus.png");
	public static readonly IVFTexture RankingBonusBar = new DlTexture("bar_judge_ranking_bonus.png");
	public static readonly IVFTexture CommentBar = new DlTexture("bar_judge_send_comment.png");
	public static readonly IVFTexture MapSelectHeader = new DlTexture("bar_judge_matching_map_title.png");
}
