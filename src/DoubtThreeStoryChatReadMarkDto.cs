using UnityEngine;

/// <summary>
/// 疑惑のチャットパネルビルダーに渡す情報
/// </summary>
public class DoubtThreeStoryChatReadMarkDto
{
    /// <summary>
    /// 読んだチャット情報
    /// </summary>
    public DoubtThreeStoryChatPostDto ReadingPost { get; set; }

	/// <summary>
	/// 再生中のキャラのwindowGameObject
	/// </summary>
	public GameObject Parent { get; set; }
}
