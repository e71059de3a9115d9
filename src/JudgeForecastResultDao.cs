/*
 * Reads the judge forecast result into a ForecastResultDto. It holds whether the forecast
 * succeeded, the perfect rate and perfect user count, and two character id lists: the user's
 * forecast and the actual result.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査員予想結果DAO
/// </summary>
public class JudgeForecastResultDao : AbstractVFHttpConnectDicDao<ForecastResultDto> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
        forecast_result,
        user_forecast,
        forecast_m_chara_id,
        chara_result,
        m_chara_id,
        perfect_get_user_count,
        perfect_get_rate
	}

	public JudgeForecastResultDao(Action<ForecastResultDto> callback) : base(callback) {
	}
	
    /// <summary>
    /// CGI名
    /// </summary>
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeForecastResult; }
	}

	protected override ForecastResultDto GetResult(VFJsonDictionary result) {
		ForecastResultDto ret = new ForecastResultDto();
		ret.IsSuccess = result.GetBool(JsonKey.forecast_result,false);
		ret.PerfectRate = result.GetInt (JsonKey.perfect_get_rate,0);
		ret.PerfectUserCount = result.GetInt (JsonKey.perfect_get_user_count,0);
		ret.UserForecast = new List<int>();
		VFJsonDictionary list = result.GetJsonDic (JsonKey.user_forecast);
		// Each user_forecast entry adds one character id in SortedKeys order. An entry without
		// forecast_m_chara_id adds 0.
		foreach(string key in list.SortedKeys) {
			ret.UserForecast.Add (list.GetJsonDic(key).GetInt(JsonKey.forecast_m_chara_id,0));
		}
		ret.Result = new List<int>();
		// The same variable is reused for chara_result, whose entries hold m_chara_id rather than
		// forecast_m_chara_id.
		list = result.GetJsonDic (JsonKey.chara_result);
		foreach(string key in list.SortedKeys) {
			ret.Result.Add (list.GetJsonDic(key).GetInt(JsonKey.m_chara_id,0));
		}
		return ret;
	}
}
