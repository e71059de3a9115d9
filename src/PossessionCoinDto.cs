/// <summary>
/// 所持コイン情報Dto
/// </summary>
public class PossessionCoinDto
{
	/// <summary> 無料コイン数 </summary>
	public int FreeCoinCount { get; set; }
	/// <summary> 購入済コイン数 </summary>
	public int PayCoinCount { get; set; }
	/// <summary> 次に無料コインが消える日付 </summary>
	public string MostRecentLimitCoinDate { get; set; }
	/// <summary> 次に無料コインが消える個数 </summary>
	public int MostRecentLimitCoinCount { get; set; }
}
