using LANNEZO.Core;

/// <summary>
/// 短冊一括受取のためのダオです。
/// </summary>
public class ReceiveBoxWholeReceiveDao : AbstractVFHttpConnectDicDao<ReceiveBoxWholeReceiveDto>
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバックメソッド</param>
	public ReceiveBoxWholeReceiveDao (System.Action<ReceiveBoxWholeReceiveDto> callback)
		: base (callback)
	{
	}

    /// <summary>
    /// 接続先CGIを表す列挙型を返します。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get
        {
            return WebCgi.ReceiveBoxWholeReceive;
        }
    }

    /// <summary>
    /// サーバから返却された内容のディクショナリを本クラスの返却内容にあわせて変換します。
    /// </summary>
    /// <param name="result">サーバから返却された内容</param>
    /// <returns>変換した結果</returns>
    protected override ReceiveBoxWholeReceiveDto GetResult(VFJsonDictionary result)
    {
        // Besides building the DTO, this method overwrites the session's coin, ticket and stamina
        // values. Parsing the reply therefore changes global user state.
        ReceiveBoxWholeReceiveDto receiveBoxWholeReceiveDto = new ReceiveBoxWholeReceiveDto();

        // The value is cast to StatusCode without a range check. A number with no defined member
        // still casts, and it fails any comparison against the named codes.
        receiveBoxWholeReceiveDto.StockStatus = (ReceiveBoxWholeReceiveDto.StatusCode)result.GetInt (JsonKey.stock_status);
        receiveBoxWholeReceiveDto.ReceivedCoin = result.GetInt(JsonKey.received_coin);
        // The session coin count is replaced by the server's total, not incremented by
        // received_coin, so the two values are never added locally.
        SessionManager.UserStatus.CoinCount = result.GetInt(JsonKey.total_coin);
        receiveBoxWholeReceiveDto.ReceivedTicket = result.GetInt(JsonKey.received_ticket);
        SessionManager.UserStatus.TicketCount = result.GetInt(JsonKey.total_ticket);
        receiveBoxWholeReceiveDto.ReceivedStamina = result.GetInt(JsonKey.received_stamina);
        // Stamina is taken from the stamina total, by the same total-replaces-local rule as the
        // tickets above.
        SessionManager.UserStatus.Stamina = result.GetInt(JsonKey.stamina);
        // FreeStamina is overwritten in the same step, so both stamina values reflect this one
        // reply.
        SessionManager.UserStatus.FreeStamina = result.GetInt(JsonKey.free_stamina);
        receiveBoxWholeReceiveDto.ReceivedAppealItem = result.GetInt(JsonKey.received_event_appeal_time_item);

        return receiveBoxWholeReceiveDto;
	}

	/// <summary>
	/// JSONキーを定義する列挙型です。
	/// </summary>
	private enum JsonKey
	{
        /// <summary>
        /// 受取結果
        /// </summary>
        stock_status,

        /// <summary>
        /// コイン受取枚数
        /// </summary>
        received_coin,

        /// <summary>
        /// 合計コイン枚数
        /// </summary>
        total_coin,

        /// <summary>
        /// チケット受取枚数
        /// </summary>
        received_ticket,

        /// <summary>
        /// 合計チケット枚数
        /// </summary>
        total_ticket,

        /// <summary>
        /// スタミナ受取 枚数
        /// </summary>
        received_stamina,

        /// <summary>
        /// min合計
        /// </summary>
        stamina,

        /// <summary>
        /// min回復分
        /// </summary>
        recover_stamina,

        /// <summary>
        /// 無料スタミナ
        /// </summary>
        free_stamina,
        
        ///<summary>
        ///アピールタイム短縮アイテム
        ///</summary>
        received_event_appeal_time_item
	}
}
