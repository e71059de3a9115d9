/*
 * Fetches the player's coin holdings and maps four fields into a PossessionCoinDto: free coins,
 * paid coins, and the count and date of the coins that expire soonest. Both indicator overrides
 * return false. GetResult has no empty-response check and always returns a DTO.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// 保有コイン取得処理の外部から呼び出されるダオです。
/// </summary>
public class PossessionCoinDao : AbstractVFHttpConnectDicDao<PossessionCoinDto>
{
    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバックメソッド</param>
    public PossessionCoinDao (Action<PossessionCoinDto> callback)
		: base (callback)
	{
	}

    #endregion

	/// <summary>
	/// インジケータを表示しないように継承
	/// </summary>
	protected override bool IsShowIndicator 
	{
		get 
		{
			return false;
		}
	}

	/// <summary>
	/// インジケータを消さないように継承
	/// </summary>
	protected override bool IsHideIndicator
	{
		get 
		{
			return false;
		}
		
	}
	/// <summary>
	/// 接続先CGIを表す列挙型を返します。
	/// </summary>
	protected override IVFCgi Cgi
	{
		get
		{
			return WebCgi.PossessionCoin;
		}
	}

	/// <summary>
	/// サーバから返却された内容のディクショナリを本クラスの返却内容にあわせて変換します。
	/// </summary>
	/// <param name="result">サーバから返却された内容</param>
	/// <returns>変換した結果</returns>
    protected override PossessionCoinDto GetResult(VFJsonDictionary result)
	{
        // GetResult only delegates, so a field the server omits is left to whatever the GetInt and
        // GetString calls return for a missing key.
        PossessionCoinDto possessionCoinDto = CreatePossessionCoinDto (result);

        return possessionCoinDto;
	}

    /// <summary>
    /// PayCoinCount is read from the charge_coin_count key, and the expiry date is kept as the
    /// server's raw string without being parsed.
    /// </summary>
    private PossessionCoinDto CreatePossessionCoinDto (VFJsonDictionary json)
    {
        return new PossessionCoinDto
        {
            FreeCoinCount               = json.GetInt   (JsonKey.free_coin_count),
            PayCoinCount                = json.GetInt   (JsonKey.charge_coin_count),
            MostRecentLimitCoinCount    = json.GetInt   (JsonKey.most_recent_limit_coin_count),
            MostRecentLimitCoinDate     = json.GetString(JsonKey.most_recent_limit_coin_date)
        };
    }

    /// <summary>
    /// JSONキーを定義する列挙型です。
    /// </summary>
    private enum JsonKey
	{
        // 無料保有コイン
        free_coin_count,

        // 課金コイン保有
        charge_coin_count,

        //リミットコイン期日
        most_recent_limit_coin_date,
        
        //リミットコインの枚数
        most_recent_limit_coin_count


	}
}
