/*
 * Holds the vote ranking screen's textures as static readonly fields, each a DlTexture built from
 * one image file name. Callers reference the field, not the file name, so a renamed image needs
 * only its string changed here. All fields are initialized together in a single declaration.
 * WhatsVoteRankingBuildHelper takes PopupBase, Charm and WhatsVoteRankingPopup from this class.
 */
using LANNEZO.Core;

public class VoteRankingTexture
{
    /// <summary>
    /// The ranking and bonus tabs each have an On and an Off image. The border check popup has a
    /// large and a middle background. No1, No2, No3 and Rank are separate medal icon files.
    /// </summary>
    public static readonly IVFTexture
        Background = new DlTexture("bg_judge_vote_ranking.png"),
        WhatsVoteRanking = new DlTexture("button_judge_vote_ranking_expalin.png"),
        RankingTabOn = new DlTexture("button_judge_ranking_rank_tab_on.png"),
        RankingTabOff = new DlTexture("button_judge_ranking_rank_tab_off.png"),
        RankingBonusTabOn = new DlTexture("button_judge_ranking_bonus_tab_on.png"),
        RankingBonusTabOff = new DlTexture("button_judge_ranking_bonus_tab_off.png"),
        WhatsVoteRankingPopup = new DlTexture("object_judge_ranking_whats_vote_ranking.png"),
        PulldownBase = new DlTexture("button_judge_ranking_pulldown_base.png"),
        PulldownList = new DlTexture("object_judge_ranking_pulldown_base_slice.png"),
        PulldownLine = new DlTexture("object_judge_ranking_pulldown_line.png"),
        PulldownHighLight = new DlTexture("object_judge_ranking_pulldown_highlight.png"),
        UserFrame = new DlTexture("object_judge_ranking_base_frame.png"),
        MyRank = new DlTexture("object_judge_ranking_player_selected_frame.png"),
        No1 = new DlTexture("icon_judge_ranking_medal_rank_1.png"),
        No2 = new DlTexture("icon_judge_ranking_medal_rank_2.png"),
        No3 = new DlTexture("icon_judge_ranking_medal_rank_3.png"),
        Rank = new DlTexture("icon_judge_ranking_medal_rank_rank.png"),
        Border = new DlTexture("object_judge_ranking_bonus_border.png"),
        BorderCheckButton = new DlTexture("button_judge_ranking_check_bonus_border.png"),
        BorderCheckPopupLarge = new DlTexture("bg_judge_ranking_check_bonus_border_popup.png"),
        BorderCheckPopupMiddle = new DlTexture("bg_judge_ranking_check_bonus_border_popup_middle.png"),
        MyFileDefault = new DlTexture("object_judge_icon_otokofile_question.png"),
        Charm = new DlTexture("object_popup_charm_bishop_right.png"),
        PopupBase = new DlTexture("bg_common_popup_base_slim.png"),
        RankingBonusFrame = new DlTexture("object_judge_ranking_base_frame_bonus.png"),
        CalculatingImage = new DlTexture("object_judge_ranking_doubtyna_processing.png"),
        WithinBonusRange = new DlTexture("object_judge_ranking_bonus_in_range.png"),
        BonusTabScrollView = new DlTexture("bg_judge_ranking_scroll_area.png"),
        BorderVoteCountFrame = new DlTexture("object_judge_vote_ranking_check_bonus_border_base.png");
}
