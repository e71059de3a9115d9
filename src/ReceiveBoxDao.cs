/*
 * Fetches the receive-box list, updates the session's stock receivable count as a side effect, and
 * returns one ReceiveBoxDto for each stock entry. GetResult always returns a list, which is empty
 * when stock_list is missing.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 受取箱一覧取得処理の外部から呼び出されるダオです。
/// </summary>
public class ReceiveBoxDao : AbstractVFHttpConnectDicDao<IList<ReceiveBoxDto>>
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバックメソッド</param>
	public ReceiveBoxDao (System.Action<IList<ReceiveBoxDto>> callback)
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
            return WebCgi.ReceiveBoxList;
        }
    }

    /// <summary>
    /// サーバから返却された内容のディクショナリを本クラスの返却内容にあわせて変換します。
    /// </summary>
    /// <param name="result">サーバから返却された内容</param>
    /// <returns>変換した結果</returns>
    protected override IList<ReceiveBoxDto> GetResult(VFJsonDictionary result)
    {
        //短冊重複受け取り可能数の更新
        SessionManager.MyPage.StockReceivableCount = result.GetInt(JsonKey.stock_receivable_count);


        // The session count above is written before the list is parsed, so it changes even when
        // the response has no stock_list.
        IList<ReceiveBoxDto> receiveBoxDtoList = new List<ReceiveBoxDto>();

        VFJsonArray list = result.GetJsonArray(JsonKey.stock_list);

        // A missing stock_list leaves the list empty rather than returning null, unlike the
        // ranking arrays in OtokoZukanRankingDao.
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                VFJsonDictionary stock = list.GetJsonDic(i);

                // Null entries are skipped, so a position in the returned list need not match a
                // position in the server array.
                if (stock == null)
                {
                    continue;
                }

                receiveBoxDtoList.Add(CreateReceiveBoxDto(stock));
            }
        }

		return receiveBoxDtoList;
	}

    private ReceiveBoxDto CreateReceiveBoxDto(VFJsonDictionary json)
    {
        // Display text is wrapped in VFMessage and the icon in DlTexture; ReceiveEndDate is kept
        // as message text, not as a parsed date.
        return new ReceiveBoxDto()
        {
            StockId        = json.GetInt(JsonKey.u_stock_id),
            ItemType       = json.GetInt(JsonKey.item_type),
            Icon           = new DlTexture(json.GetString(JsonKey.icon_image_filename)),
            Body           = new VFMessage(json.GetString(JsonKey.body)),
            Subject        = new VFMessage(json.GetString(JsonKey.subject)),
            ReceiveEndDate = new VFMessage(json.GetString(JsonKey.receive_end_date))
        };
    }

	/// <summary>
	/// JSONキーを定義する列挙型です。
	/// </summary>
	private enum JsonKey
	{
        /// <summary>
        /// 受信リスト
        /// </summary>
        stock_list,

        /// <summary>
        /// 短冊ID
        /// </summary>
        u_stock_id,

        /// <summary>
        /// 短冊の種類
        /// </summary>
        item_type,

        /// <summary>
        /// コイン枚数
        /// </summary>
        coin_count,

        /// <summary>
        /// チケット枚数
        /// </summary>
        ticket_count,

        /// <summary>
        /// 短冊重複受け取り可能数
        /// </summary>
        stock_receivable_count,

        /// <summary>
        /// 題名
        /// </summary>
        subject,

        /// <summary>
        /// 本文
        /// </summary>
        body,

        /// <summary>
        /// アイコン画像
        /// </summary>
        icon_image_filename,

        /// <summary>
        /// 受取可能期日
        /// </summary>
        receive_end_date,

        /// <summary>
        /// 短冊削除ボタン 表示フラグ
        /// </summary>
        del_button_enabled
	}
}
