/// <summary>
/// 検索演出Dto
/// </summary>
public class SearchEffectDto
{
	/// <summary> 演出ID </summary>
	public int Id { get; set; }
	/// <summary> 演出種別 </summary>
	public SearchEffectType Type { get; set; }
}
