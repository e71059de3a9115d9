using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// コイン購入
/// </summary>
public class CoinShopDao : AbstractVFHttpConnectDicDao<IList<CoinItemDto>> {

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CoinShopDao(Action<IList<CoinItemDto>> callback)
		: base(callback, null) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.CoinShopList; } }

	/// <summary>
	/// result取得
	/// </summary>
	protected override IList<CoinItemDto> GetResult(VFJsonDictionary result) {
		// The coin limit is stored in the session before the list is built.
		SessionManager.Shop.CoinLimit		= result.GetInt(JsonKey.coin_limit);		//ショップの制限
		List<CoinItemDto> coinShopList		= new List<CoinItemDto>();				//データリスト

		//支払い制限金額取得
		VFJsonDictionary paymentLimit = result.GetJsonDic(JsonKey.payment_limit_list);
		//支払一覧で明示されている当月の累計課金額
		int totalPaymentInMonth				= result.GetInt(JsonKey.total_payment_in_month);

		//Key=支払制限タイプ、Value=支払い制限
		Dictionary<int, int> paymentLimitDic = new Dictionary<int, int>();
		foreach (string key in paymentLimit.Keys) {
			paymentLimitDic.Add(Int32.Parse(key), paymentLimit.GetInt(key));
		}

		//支払い制限タイプ取得
		SessionManager.Shop.PaymentLimitType = 3;

		int limitPaymentMonthly = paymentLimitDic[SessionManager.Shop.PaymentLimitType];//支払い制限金額

		//リストへ格納
		VFJsonDictionary itemList = result.GetJsonDic(JsonKey.coin_item_list);
		foreach (string itemKey in itemList.Keys) {
			VFJsonDictionary jsonCoinDic = itemList.GetJsonDic(itemKey);
			if (jsonCoinDic == null) {			//ダメな情報が来ていたら、リストに積まない
				continue;
			}
			coinShopList.Add(CreateCoinShopList(jsonCoinDic, limitPaymentMonthly, totalPaymentInMonth));//データを作る
		}

		return coinShopList;
	}

	/// <summary>
	/// コインリストデータ作成
	/// </summary>
	/// <param name="json">Json辞書</param>
	/// <param name="paymentLimit">支払い制限</param>
	/// <returns>コインショップ</returns>
	private CoinItemDto CreateCoinShopList(VFJsonDictionary json, int paymentLimit, int total_payment_in_month) {
		// Purchasable only if purchase_flag is true and limit − price ≥ the month's total, as for
		// tickets.
		CoinItemDto coinItemDto = new CoinItemDto();
		coinItemDto.ProductId = json.GetString(JsonKey.product_number);	//プロダクトID情報

		//購入可能かどうかの判定
		coinItemDto.IsPurchase =
			json.GetBool(JsonKey.purchase_flag)			//購入可能かどうか
			&& !((paymentLimit - json.GetInt(JsonKey.price)) < total_payment_in_month);

		//アイコン
		if (!string.IsNullOrEmpty(json.GetString(JsonKey.icon))) {
			coinItemDto.Icon = new DlTexture(json.GetString(JsonKey.icon));	//Icon拡張子情報
		}

		coinItemDto.CoinNumber			= json.GetInt(JsonKey.coin_number);		//コイン枚数
		coinItemDto.Price				= json.GetInt(JsonKey.price);			//料金情報
		coinItemDto.CoinRateName		= json.GetString(JsonKey.name);			//名称表記情報
		coinItemDto.Caption				= json.GetString(JsonKey.caption);		//説明文情報
		coinItemDto.AnalyticsToken		= json.GetString(JsonKey.analytics_token);	//AnayticsToken

		return coinItemDto;
	}
	private enum JsonKey {
		total_payment_in_month,												//支払一覧で明示されている当月の累計課金額
		coin_limit,															//ショップの制限
		payment_limit_list,													//支払い制限のリストの辞書
		coin_item_list,														//コインアイテム辞書
		product_number,														//プロダクトID情報
		purchase_flag,														//購入フラグ
		icon,																//アイコン
		coin_number,														//コイン枚数
		name,																//名称表記情報
		price,																//料金情報
		caption,															//説明文情報
		analytics_token,													//AnayticsToken
	}
}
