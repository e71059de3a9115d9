/*
 * Calls WebCgi.StaminaExchange and returns the exchange_status field cast to
 * StaminaExchangeDto.StatusCode; a missing field yields (StatusCode)0.
 */
using System;
using LANNEZO.Core;

public class StaminaExchangeDao : AbstractVFHttpConnectDicDao<StaminaExchangeDto>
{
	private enum JsonKey
	{ 
		exchange_status
	}
	
	public StaminaExchangeDao(Action<StaminaExchangeDto> callback) : base(callback, null)
	{
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.StaminaExchange; }
	}
	
	protected override StaminaExchangeDto GetResult(VFJsonDictionary result)
	{
		return new StaminaExchangeDto(){
			Status = (StaminaExchangeDto.StatusCode)result.GetInt(JsonKey.exchange_status, 0)
		};
	}
}
