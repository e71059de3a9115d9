/*
 * Holds the shared textures for the judge vote screens, one static read-only field per image, each
 * made from the file name it is given. The fields fall into groups by screen part: the main
 * background and buttons, the vote, early bonus and rank bonus tabs, the vote popup, the mini
 * result popup and the campaign popup. Four sets come in parallel A to D variants, one per
 * approach choice, so code that picks a choice by letter must keep the sets in step.
 */
using LANNEZO.Core;

public class JudgeVoteTexture {
	/// <summary>
	/// Each field is set once when the type's static fields are initialized, so every reader gets
	/// the same instance.
	/// </summary>
	public static readonly IVFTexture Background = new DlTexture ("bg_judge_vote_base.png");
	public static readonly IVFTexture ExplainButton = new DlTexture ("button_judge_vote_explain.png");
	public static readonly IVFTexture CheckDetailBonusButton = new DlTexture ("button_judge_vote_check_bonus_detail.png");
	/// <summary>
	/// Approach choice buttons A to D; the rank bonus bases, result popup images and popup buttons
	/// below use the same A to D letters.
	/// </summary>
	public static readonly IVFTexture ApproachButtonA = new DlTexture ("button_judge_approach_choice_a.png");
	public static readonly IVFTexture ApproachButtonB = new DlTexture ("button_judge_approach_choice_b.png");
	public static readonly IVFTexture ApproachButtonC = new DlTexture ("button_judge_approach_choice_c.png");
	public static readonly IVFTexture ApproachButtonD = new DlTexture ("button_judge_approach_choice_d.png");
	/// <summary>
	/// Shared with other judge screens, as the common part of its file name shows.
	/// </summary>
	public static readonly IVFTexture HappyHourBalloon = new DlTexture ("object_judge_common_happyhour.png");
	/// <summary>
	/// Decorative bar drawn in the tab area.
	/// </summary>
	public static readonly IVFTexture	TabAreaDecorateBar = new DlTexture ("object_judge_vote_decorate_bar.png");
	/// <summary>
	/// Each tab has an off and an on image, so a tab change swaps between the pair.
	/// </summary>
	public static readonly IVFTexture VoteTabOff = new DlTexture ("button_judge_vote_tab_vote_off.png");
	public static readonly IVFTexture VoteTabOn = new DlTexture ("button_judge_vote_tab_vote_on.png");
	public static readonly IVFTexture EarlyBonusTabOff = new DlTexture ("button_judge_vote_tab_early_off.png");
	public static readonly IVFTexture EarlyBonusTabOn = new DlTexture ("button_judge_vote_tab_early_on.png");
	public static readonly IVFTexture RankBonusTabOff = new DlTexture ("button_judge_vote_tab_rank_off.png");
	public static readonly IVFTexture RankBonusTabOn = new DlTexture ("button_judge_vote_tab_rank_on.png");
	/// <summary>
	/// Body backgrounds for the three tabs, plus the character lineup art shown on the vote tab.
	/// </summary>
	public static readonly IVFTexture VoteBackground = new DlTexture ("bg_judge_vote_vote_body.png");
	public static readonly IVFTexture VoteCharaLineup = new DlTexture ("object_judge_vote_vote_lineup.png");
	public static readonly IVFTexture EarlyBonusBackground = new DlTexture ("bg_judge_vote_early_body.png");
	public static readonly IVFTexture RankBonusBackground = new DlTexture ("bg_judge_vote_rank_body.png");
	/// <summary>
	/// Base images behind each approach choice on the rank bonus tab, lettered A to D like the
	/// approach buttons.
	/// </summary>
	public static readonly IVFTexture RankBonusApproachBaseA = new DlTexture ("object_judge_vote_rank_approach_base_a.png");
	public static readonly IVFTexture RankBonusApproachBaseB = new DlTexture ("object_judge_vote_rank_approach_base_b.png");
	public static readonly IVFTexture RankBonusApproachBaseC = new DlTexture ("object_judge_vote_rank_approach_base_c.png");
	public static readonly IVFTexture RankBonusApproachBaseD = new DlTexture ("object_judge_vote_rank_approach_base_d.png");
	public static readonly IVFTexture RankBonusCharaLineup = new DlTexture ("object_judge_vote_rank_lineup.png");
	public static readonly IVFTexture VotePopupBackground = new DlTexture ("bg_judge_vote_popup.png");
	/// <summary>
	/// The popup heading differs depending on whether coins or judge cards are being spent.
	/// </summary>
	public static readonly IVFTexture VotePopupHeadUseCoin = new DlTexture ("object_judge_vote_popup_head_use_coin.png");
	public static readonly IVFTexture VotePopupHeadUseCard = new DlTexture ("object_judge_vote_popup_head_use_judgecard.png");
	/// <summary>
	/// Plus and minus adjust the amount in the vote popup before the vote button sends it.
	/// </summary>
	public static readonly IVFTexture VotePopupPlusButton = new DlTexture ("button_judge_vote_popup_plus.png");
	public static readonly IVFTexture VotePopupMinusButton = new DlTexture ("button_judge_vote_popup_minus.png");
	public static readonly IVFTexture VotePopupVoteButton = new DlTexture ("button_judge_vote_popup_vote.png");
	public static readonly IVFTexture VoteResultPopupBackground = new DlTexture ("bg_judge_vote_popup_mini_result.png");
	/// <summary>
	/// Result images for the mini result popup, one per approach choice.
	/// </summary>
	public static readonly IVFTexture VoteResultPopupApproachA = new DlTexture ("object_judge_vote_popup_mini_result_a.png");
	public static readonly IVFTexture VoteResultPopupApproachB = new DlTexture ("object_judge_vote_popup_mini_result_b.png");
	public static readonly IVFTexture VoteResultPopupApproachC = new DlTexture ("object_judge_vote_popup_mini_result_c.png");
	public static readonly IVFTexture VoteResultPopupApproachD = new DlTexture ("object_judge_vote_popup_mini_result_d.png");
	/// <summary>
	/// These reuse the comment-send approach button images in their on state.
	/// </summary>
	public static readonly IVFTexture VotePopupApproachButtonA = new DlTexture ("button_judge_comment_send_approach_a_on.png");
	public static readonly IVFTexture VotePopupApproachButtonB = new DlTexture ("button_judge_comment_send_approach_b_on.png");
	public static readonly IVFTexture VotePopupApproachButtonC = new DlTexture ("button_judge_comment_send_approach_c_on.png");
	public static readonly IVFTexture VotePopupApproachButtonD = new DlTexture ("button_judge_comment_send_approach_d_on.png");

	public static readonly IVFTexture CampaignPopupBackground = new DlTexture ("bg_judge_vote_campaign_popup.png");
	/// <summary>
	/// The campaign popup's three balloons cover the campaign itself, the items you get and what
	/// comes next.
	/// </summary>
	public static readonly IVFTexture CampaignPopupBalloonAbout = new DlTexture ("object_judge_vote_campaign_balloon_1.png");
	public static readonly IVFTexture CampaignPopupBalloonGetItem = new DlTexture ("object_judge_vote_campaign_balloon_2.png");
	public static readonly IVFTexture CampaignPopupBalloonNext = new DlTexture ("object_judge_vote_campaign_balloon_3.png");
}
