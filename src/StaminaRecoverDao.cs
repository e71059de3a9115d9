/*
 * Calls WebCgi.StaminaRecover and stores exchange_status (0 when absent) in
 * SessionManager.AppealTime.ExchangeStatus. It returns true whenever a response is parsed.
 */
using System;
using LANNEZO.Core;

public class StaminaRecoverDao : AbstractVFHttpConnectDicDao<bool>
{
	private enum JsonKey
	{ 
		exchange_status
	}
	
	public StaminaRecoverDao(Action<bool> callback) : base(callback, null)
	{
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.StaminaRecover; }
	}
	
	protected override bool GetResult(VFJsonDictionary result)
	{
		SessionManager.AppealTime.ExchangeStatus = result.GetInt(JsonKey.exchange_status, 0);
		return true;
	}
}
