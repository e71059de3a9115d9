/// <summary>
/// Holds the downloadable textures for the judge forecast screen as static readonly fields. Each
/// field is a DlTexture that the class's static initializer creates once from a file name, and
/// every reader shares that one instance. The forecast and change buttons each come as an on and
/// off pair. The other fields are a background, an explain button, name plate images, text images,
/// a result date base, a popup base and a term-end cover.
/// </summary>
public class JudgeForecastTexture
{
	public static readonly LANNEZO.Core.IVFTexture Background = new DlTexture("bg_judge_forecast.png");

	public static readonly LANNEZO.Core.IVFTexture ExplainButton = new DlTexture("button_judge_forecast_explain.png");

	public static readonly LANNEZO.Core.IVFTexture NamePlateBase = new DlTexture("object_judge_forecast_nameplate_base.png");

	public static readonly LANNEZO.Core.IVFTexture NamePlateDefault = new DlTexture("button_judge_forecast_nameplate_select.png");

	public static readonly LANNEZO.Core.IVFTexture ForecastButtonOn = new DlTexture("button_judge_forecast_forecast_on.png");

	public static readonly LANNEZO.Core.IVFTexture ForecastButtonOff = new DlTexture("button_judge_forecast_forecast_off.png");

	public static readonly LANNEZO.Core.IVFTexture ChangeButtonOn = new DlTexture("button_judge_forecast_change_on.png");

	public static readonly LANNEZO.Core.IVFTexture ChangeButtonOff = new DlTexture("button_judge_forecast_change_off.png");

	public static readonly LANNEZO.Core.IVFTexture YourForecastText = new DlTexture("object_judge_forecast_text_your_forecast.png");

	public static readonly LANNEZO.Core.IVFTexture ForecastCharaText = new DlTexture("object_judge_forecast_text_forecast_chara.png");

	public static readonly LANNEZO.Core.IVFTexture NeedJudgeCardText = new DlTexture("object_judge_forecast_need_card_coin.png");

	public static readonly LANNEZO.Core.IVFTexture ResultAnnounceDateBase = new DlTexture("object_judge_forecast_result_announce_date.png");

	public static readonly LANNEZO.Core.IVFTexture ForecastPopupBase = new DlTexture("bg_judge_forecast_popup.png");

	public static readonly LANNEZO.Core.IVFTexture ForecastTermEndCover = new DlTexture("object_judge_forecast_term_end_unforecast.png");
}
