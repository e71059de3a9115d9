/*
 * Holds the footer textures for the judge screens as static readonly fields. Each one is created
 * once when the class is first used, and the same instance is then shared by every reader.
 */
using LANNEZO.Core;

public class JudgeFooterTexture
{
    //フッター
    public static readonly IVFTexture JudgeFooterBg = new DlTexture(@"bg_judge_footer.png");

    //マイページ
    public static readonly IVFTexture JudgeMypage = new DlTexture(@"button_judge_footer_mypage.png");

    //ステータス
    public static readonly IVFTexture JudgeStatus = new DlTexture(@"button_judge_footer_status.png");

    //投票中
    public static readonly IVFTexture JudgeVote = new DlTexture(@"button_judge_footer_vote.png");
    /// <summary>
    /// A second texture for the vote button, kept beside JudgeVote.
    /// </summary>
    public static readonly IVFTexture JudgeVoteFever = new DlTexture(@"button_judge_footer_vote_happyhour.png");

    //予想
    public static readonly IVFTexture JudgeForecast = new DlTexture(@"button_judge_footer_forecast.png");

    //聖戦のランキング
    public static readonly IVFTexture JudgeRanking = new DlTexture(@"button_judge_footer_ranking.png");

    //投票コメント
    public static readonly IVFTexture JudgeComment = new DlTexture(@"button_judge_footer_comment.png");
}
