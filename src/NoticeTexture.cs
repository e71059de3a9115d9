using LANNEZO.Core;

/// <summary>
/// お知らせテクスチャーアセット
/// </summary>
public class NoticeTexture
{
	/// <summary>
	/// お知らせバー
	/// </summary>
	public static readonly IVFTexture NoticeBar = CreateTexture("bar_notice");

	/// <summary>
	/// テクスチャ生成
	/// </summary>
	private static IVFTexture CreateTexture(string name)
	{
		// The texture is looked up by name under the notice texture directory.
		return new VFTexture(name, ResourceDirectory.NoticeTexture);
	}
}
