/*
 * Requests the shop list and builds one MotedoShopDto from each nested dictionary under
 * motedo_item_list. Entries are added in the order the dictionary's Keys enumerate. The purchase
 * limit goes into SessionManager.Shop rather than into the returned list. The callback therefore
 * gets only the items, and the limit has to be read from the session.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using System;

/// <summary>
/// モテ男ショップＡＰＩ。
/// </summary>
public class MotedoShopDao : AbstractVFHttpConnectDicDao<IList<MotedoShopDto>>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public MotedoShopDao(Action<IList<MotedoShopDto>> callback)
        : base(callback)
    { }

    /// <summary>
    /// URIスキーマ。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.MotedoShopList; }
    }

    /// <summary>
    /// 結果を処理する。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>処理結果</returns>
    protected override IList<MotedoShopDto> GetResult(VFJsonDictionary result)
    {
        List<MotedoShopDto> ret = new List<MotedoShopDto>();

        // モテ男ショップ情報
        VFJsonDictionary shop = result.GetJsonDic(JsonKey.motedo_item_list);
        foreach (String key in shop.Keys)
        {
            VFJsonDictionary dic = shop.GetJsonDic(key);
            // Values under motedo_item_list that do not yield a dictionary are skipped. With 3
            // keys of which 1 is not an object, for example, the list has 2 entries.
            if (dic == null)
            {
                continue;
            }
            ret.Add(this.CreateMotedoList(dic));
        }

        // セッション更新
        SessionManager.Shop.MotedoLimit = result.GetInt(JsonKey.motedo_limit, 0);
        // The limit is stored only after every item is built. It falls back to 0 when motedo_limit
        // is absent, and the returned list may be empty.
        return ret;
    }

    /// <summary>
    /// モテ男ショップ情報作成。
    /// </summary>
    /// <param name="json">Json辞書</param>
    /// <returns>ショップ情報</returns>
    private MotedoShopDto CreateMotedoList(VFJsonDictionary json)
    {
        // Missing fields take defaults: 0, an empty string or false. Icon is always a new
        // DlTexture, built from an empty name when icon_image_file_name is absent.
        var dto = new MotedoShopDto
        {
            MotedoRateId = json.GetInt(JsonKey.m_motedo_rate_id, 0),                   // モテ男コインID
            CoinNumber = json.GetInt(JsonKey.coin_number, 0),                     // コイン枚数
            MotedoNumber = json.GetInt(JsonKey.motedo_number, 0),                 // モテ男枚数
            Name = json.GetString(JsonKey.name, String.Empty),                  // 名前
            Caption = json.GetString(JsonKey.caption, String.Empty),            // 説明文
            Icon = new DlTexture(json.GetString(JsonKey.icon_image_file_name, String.Empty)),           // アイコン画像ファイル
            IsPurchase = json.GetBool(JsonKey.purchase_flag, false)             // 購入済みフラグ
        };
        return dto;
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum JsonKey
    {
        motedo_limit = 0,                // モテ男購入可能上限
        motedo_item_list,                // モテ男アイテム一覧
        m_motedo_rate_id,                // コインID
        coin_number,                     // コイン数
        motedo_number,                   // モテ男コイン数
        name,                            // モテ男コイン名
        caption,                         // 説明文
        icon_image_file_name,            // アイコン画像
        purchase_flag,                   // 購入済みフラグ
    }
}
