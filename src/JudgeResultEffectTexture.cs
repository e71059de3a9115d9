/*
 * Holds one shared, read-only texture reference per image file the judge-result effect scene uses,
 * each created once as a DlTexture from its file name when the class is first accessed;
 * character-specific images come from the DTOs instead.
 */
using LANNEZO.Core;

public class JudgeResultEffectTexture
{
    public static readonly IVFTexture Background = new DlTexture("bg_judge_result.png");
    public static readonly IVFTexture PopupBase = new DlTexture("bg_judge_result_popup_base.png");
    public static readonly IVFTexture RankImage = new DlTexture("object_judge_result_rank_icons.png");
    public static readonly IVFTexture Secret = new DlTexture("object_judge_result_chara_secret.png");
    public static readonly IVFTexture Frame = new DlTexture("object_judge_result_chara_frame.png");
    public static readonly IVFTexture ForecastBg = new DlTexture("bg_judge_result_forecast_base.png");
    public static readonly IVFTexture NextButton = new DlTexture("button_judge_result_next.png");
    public static readonly IVFTexture OKButton = new DlTexture("button_judge_result_ok.png");
}
