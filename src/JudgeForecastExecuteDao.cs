/*
 * Reads the judge forecast execute response as an integer status. An empty response maps to 1;
 * otherwise forecast_status is returned, defaulting to 0 when absent.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// 審査員予想実行状況取得DAO
/// </summary>
public class JudgeForecastExecuteDao : AbstractVFHttpConnectDicDao<int> {

	/// <summary>
	/// list key
	/// </summary>
	private enum JsonKey {
        forecast_status
	}

	public JudgeForecastExecuteDao(Action<int> callback) : base(callback) {
	}
	
    /// <summary>
    /// CGI名
    /// </summary>
	protected override IVFCgi Cgi {
		get { return WebCgi.JudgeForecastExecute; }
	}

	protected override int GetResult(VFJsonDictionary result) {
		if(result.Count == 0) {
			return 1;
		}else{
			return result.GetInt (JsonKey.forecast_status, 0);
		}
	}
}
