using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// Reads the judge forecast response into a JudgeForecastDto with cost and use settings, an
/// optional deadline shown as date and hour text, forecast slots and popup choices in sorted key
/// order, and the thumbnail and rarity of the perfect-prediction character. Forecast slots and
/// popup choices share the JudgeForecastCharaDto type. They are filled from different keys, by
/// CreateForecastDto and CreatePopupChoiceDto respectively.
/// </summary>
public class JudgeForecastDao : AbstractVFHttpConnectDicDao<JudgeForecastDto> {
	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
        forecast_list,
        image_file_name,
        forecast_m_chara_id,
        forecast_chara_nameplate_file_name,
        popup_choice_list,
        m_chara_id,
        chara_nameplate_file_name,
        use_type,
        need_judge_card_amount,
        need_coin_amount,
        forecast_perfect_chara_file_thumbnail_image_filename,
        forecast_perfect_chara_file_rarity,
        forecast_end_date,
        result_announcement_date_text,
        forecast_term_end_flag,
        judge_forecast_info_url
	}

	public JudgeForecastDao(Action<JudgeForecastDto> callback) : base(callback) {
	}
	
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeForecast; }
	}

	protected override JudgeForecastDto GetResult(VFJsonDictionary result) {
		JudgeForecastDto ret = new JudgeForecastDto();
		ret.ForecastTermEndFlag = result.GetBool(JsonKey.forecast_term_end_flag, false);
		ret.UseType = result.GetInt(JsonKey.use_type, 0);
		ret.NeedJudgeCardAmount = result.GetInt(JsonKey.need_judge_card_amount, 0);
		ret.NeedCoinAmount = result.GetInt(JsonKey.need_coin_amount, 0);
		// The deadline text is set only when forecast_end_date parses to a future time. A failed
		// TryParse leaves DateTime.MinValue, which fails the comparison, so the limit messages
		// stay unset, just as they do for past times.
		if (!string.IsNullOrEmpty(result.GetString(JsonKey.forecast_end_date, string.Empty))) {
			DateTime dt = DateTime.MinValue;
			DateTime.TryParse(result.GetString(JsonKey.forecast_end_date, string.Empty),out dt);
			if (DateTime.Compare(dt, DateTime.Now) > 0) {
				// M/d prints month and day without zero padding, and H prints the 24-hour hour
				// followed by 時まで. The [b] prefix passes through as literal text.
				ret.ForecastLimitDate = new VFMessage(dt.ToString("[b]M/d"));
				ret.ForecastLimitTime = new VFMessage(dt.ToString("[b]H時まで"));

			}
		}
		List<JudgeForecastCharaDto> list = new List<JudgeForecastCharaDto>();
		VFJsonDictionary jsonList = result.GetJsonDic(JsonKey.forecast_list);
		// SortedKeys fixes the slot order whatever order the keys have in the JSON.
		foreach(string key in jsonList.SortedKeys) {
			list.Add(this.CreateForecastDto(jsonList.GetJsonDic(key)));
		}
		ret.ForecastList = list;
		// Appends .png unless the name already contains it: "x" becomes "x.png", "x.png" stays as
		// it is, and an absent name becomes ".png".
		ret.ForecastPerfectCharaFileThumbnail = new DlTexture(result.GetString(JsonKey.forecast_perfect_chara_file_thumbnail_image_filename,string.Empty).Contains(".png") ? result.GetString(JsonKey.forecast_perfect_chara_file_thumbnail_image_filename, string.Empty) : result.GetString(JsonKey.forecast_perfect_chara_file_thumbnail_image_filename,string.Empty)+".png");
		ret.ForecastPerfectCharaFileRarity = result.GetInt(JsonKey.forecast_perfect_chara_file_rarity, 0);
		ret.ResultAnnouncementDateText = result.GetString(JsonKey.result_announcement_date_text, string.Empty);
		List<JudgeForecastCharaDto> popupChoiceList = new List<JudgeForecastCharaDto>();
		VFJsonDictionary popupChoiceJson = result.GetJsonDic(JsonKey.popup_choice_list);
		foreach(string key in popupChoiceJson.SortedKeys) {
			popupChoiceList.Add(this.CreatePopupChoiceDto(popupChoiceJson.GetJsonDic(key)));
		}
		ret.PopupChoiceList = popupChoiceList;
		ret.JudgeForecastInfoUrl = result.GetString(JsonKey.judge_forecast_info_url, string.Empty);
		return ret;
	}

    /// <summary>
    /// Forecast slots read image_file_name into PlanPlateFileName, along with forecast_m_chara_id
    /// and forecast_chara_nameplate_file_name.
    /// </summary>
    private JudgeForecastCharaDto CreateForecastDto(VFJsonDictionary forecast) {
        JudgeForecastCharaDto ret = new JudgeForecastCharaDto {
			PlanPlateFileName = forecast.GetString(JsonKey.image_file_name, string.Empty),
			CharaId = forecast.GetInt(JsonKey.forecast_m_chara_id, 0),
			CharaNameplateFileName = forecast.GetString(JsonKey.forecast_chara_nameplate_file_name,string.Empty),
		};

        return ret;
	}

	/// <summary>
	/// Popup choices read m_chara_id and chara_nameplate_file_name only, so PlanPlateFileName is
	/// left unset.
	/// </summary>
	private JudgeForecastCharaDto CreatePopupChoiceDto(VFJsonDictionary forecast) {
		JudgeForecastCharaDto ret = new JudgeForecastCharaDto {
			CharaId = forecast.GetInt(JsonKey.m_chara_id, 0),
			CharaNameplateFileName = forecast.GetString(JsonKey.chara_nameplate_file_name, string.Empty),
		};
		
		return ret;
	}
}
