/*
 * Builds the ticket shop list. GetResult stores the shop limit, maps payment_limit_list into a
 * type-to-amount table and picks the monthly limit for PaymentLimitType. It then turns each
 * dictionary in ticket_item_list into a TicketShopDto whose IsPurchase also checks that buying the
 * ticket keeps the month's total within that limit.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// チケット購入
/// </summary>
public class TicketShopDao : AbstractVFHttpConnectDicDao<IList<TicketShopDto>> {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public TicketShopDao(Action<IList<TicketShopDto>> callback)
		: base(callback, null) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.TicketShopList; } }

	/// <summary>
	/// result取得
	/// </summary>
	protected override IList<TicketShopDto> GetResult(VFJsonDictionary result) {
		SessionManager.Shop.TicketLimit		= result.GetInt(JsonKey.ticket_limit);		//ショップの制限
		List<TicketShopDto> ticketShopList	= new List<TicketShopDto>();					//データリスト

		//支払い制限金額取得
		VFJsonDictionary paymentLimit = result.GetJsonDic(JsonKey.payment_limit_list);
		//支払一覧で明示されている当月の累計課金額
		int totalPaymentInMonth				= result.GetInt(JsonKey.total_payment_in_month);

		//Key=支払制限タイプ、Value=支払い制限

		Dictionary<int, int> paymentLimitDic = new Dictionary<int, int>();
		// Keys must be numeric strings: Int32.Parse throws FormatException on any other key, and
		// the lookup below throws KeyNotFoundException if the chosen type has no entry.
		foreach (string key in paymentLimit.Keys) {
			paymentLimitDic.Add(Int32.Parse(key), paymentLimit.GetInt(key));
		}

		//支払い制限タイプ取得
		SessionManager.Shop.PaymentLimitType = 3;

		int limitPaymentMonthly = paymentLimitDic[SessionManager.Shop.PaymentLimitType];//支払い制限金額

		//リストへ格納
		VFJsonDictionary itemList = result.GetJsonDic(JsonKey.ticket_item_list);
		foreach (string itemKey in itemList.Keys) {
			VFJsonDictionary jsonTicketDic = itemList.GetJsonDic(itemKey);
			if (jsonTicketDic == null) {			//ダメな情報が来ていたら、リストに積まない
				continue;
			}
			// Every ticket is checked against the same monthly limit and running total.
			ticketShopList.Add(CreateTicketShopList(jsonTicketDic, limitPaymentMonthly, totalPaymentInMonth));//データを作る
		}

		return ticketShopList;
	}

	/// <summary>
	/// チケットリストデータ作成
	/// </summary>
	/// <param name="json">Json辞書</param>
	/// <param name="paymentLimit">支払い制限</param>
	/// <returns>チケットショップ</returns>
	private TicketShopDto CreateTicketShopList(VFJsonDictionary json, int paymentLimit, int total_payment_in_month) {
		TicketShopDto ticketShopDto = new TicketShopDto();
		// IsPurchase, set next, needs purchase_flag and total plus price no greater than the
		// limit. With limit 10000 and price 3000, a month total of 7000 gives 7000 < 7000, which
		// is false, so the ticket can be bought; a total of 7001 blocks it.
		ticketShopDto.ProductId = json.GetString(JsonKey.product_number);	//プロダクトID情報

		//購入可能かどうかの判定
		ticketShopDto.IsPurchase =
			json.GetBool(JsonKey.purchase_flag)			//購入可能かどうか
			&& !((paymentLimit - json.GetInt(JsonKey.price)) < total_payment_in_month);

		//アイコン
		if (!string.IsNullOrEmpty(json.GetString(JsonKey.icon))) {
			// Icon is set only when its name is non-empty.
			ticketShopDto.Icon = new DlTexture(json.GetString(JsonKey.icon));	//Icon拡張子情報
		}

		// Price is read again here for display; the same value fed the limit check above.
		ticketShopDto.Price				= json.GetInt(JsonKey.price);			//料金情報
		ticketShopDto.TicketRateName	= json.GetString(JsonKey.name);			//名称表記情報
		ticketShopDto.Caption			= json.GetString(JsonKey.caption);		//説明文情報
		ticketShopDto.AnalyticsToken	= json.GetString(JsonKey.analytics_token);	//AnayticsToken

		return ticketShopDto;
	}
	private enum JsonKey {
		total_payment_in_month,												//支払一覧で明示されている当月の累計課金額
		ticket_limit,														//ショップの制限
		payment_limit_list,													//支払い制限のリストの辞書
		ticket_item_list,													//チケットアイテム辞書
		product_number,														//プロダクトID情報
		purchase_flag,														//購入フラグ
		icon,																//アイコン
		item_number,														//アイテム番号
		name,																//名称表記情報
		price,																//料金情報
		caption,															//説明文情報
		analytics_token,													//AnayticsToken
	}
}
