using UnityEngine;

/// <summary>
/// ストーリーチャット既読マーカの部品用Dtoファイル
/// </summary>
public class StoryChatReadMarkDto
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StoryChatReadMarkDto()
    {
    }

    /// <summary>
    /// 既読対象の投稿データ
    /// </summary>
    public StoryChatPostDto ReadingPost { get; set; }

    /// <summary>
    /// ストーリーチャットの既読マーカの親
    /// </summary>
    public GameObject Parent { get; set; }
}
