using LANNEZO.Core;

/// <summary>
/// 結末のDTO
/// </summary>
public class StoryMapDoubtEndDto
{
    /// <summary>
    /// 補完クリア回数id取得
    /// </summary>
    public int EpilogueRateId { get; set; }
    /// <summary>
    /// ストーリーの補完種別取得
    /// </summary>
    public EpilogueType EpilogueType { get; set; }

    /// <summary>
    /// ストーリーIDを取得
    /// </summary>
    public int StoryId { get; set; }

    /// <summary>
    /// サマリー画像を取得
    /// </summary>
    public IVFTexture Summary { get; set; }

    /// <summary>
    /// エンド名を取得
    /// </summary>
    public string EndName { get; set; }

    /// <summary>
    /// ボタン画像を取得
    /// </summary>
    public IVFSprite Button { get; set; }

    /// <summary>
    /// ボタンラベルを取得
    /// </summary>
    public IVFMessage ButtonLabel { get; set; }

    /// <summary>
    /// 閲覧可能かを取得
    /// </summary>
    public bool IsAvailable { get; set; }

    /// <summary>
    /// 閲覧済みかを取得
    /// </summary>
    public bool IsPurchased { get; set; }

    /// <summary>
    /// 値段を取得
    /// </summary>
    public int Price { get; set; }
}
