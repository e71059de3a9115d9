/*
 * Declares the downloadable textures used by the judge status popup, each a static DlTexture
 * created from a file name during the class's static initialization.
 */
using LANNEZO.Core;

public class JudgeStatusTexture
{
    public static readonly IVFTexture BgPopup = new DlTexture("bg_webview_tall_popup.png");
    public static readonly IVFTexture Background = new DlTexture("bg_judge_common_popup.png");
    public static readonly IVFTexture BgOwnCardCount = new DlTexture("object_judge_status_card.png");
    public static readonly IVFTexture BgVoteCount = new DlTexture("object_judge_common_count_base.png");
    public static readonly IVFTexture ForecastTitle = new DlTexture("object_judge_status_your_forecast.png");
    public static readonly IVFTexture BgForecast = new DlTexture("object_judge_forecast_nameplate_base.png");
    public static readonly IVFTexture BgNoForecast = new DlTexture("object_judge_status_nameplate_base.png");
    public static readonly IVFTexture CommentBar = new DlTexture("bar_judge_send_comment.png");
    /// <summary>
    /// ApproachA to ApproachD mark the comment slots in the popup's scroll view, whereas the
    /// forecast plates take their textures from the DTO.
    /// </summary>
    public static readonly IVFTexture ApproachA = new DlTexture("bar_judge_approach_a.png");
    public static readonly IVFTexture ApproachB = new DlTexture("bar_judge_approach_b.png");
    public static readonly IVFTexture ApproachC = new DlTexture("bar_judge_approach_c.png");
    public static readonly IVFTexture ApproachD = new DlTexture("bar_judge_approach_d.png");
    /// <summary>
    /// NoComment serves as the balloon for both the no-comment placeholder and the no-forecast
    /// placeholder.
    /// </summary>
    public static readonly IVFTexture NoComment = new DlTexture("object_judge_status_balloon_doubtyna.png");
}
