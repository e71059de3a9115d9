using UnityEngine;

/// <summary>
/// テキストラベル情報
/// </summary>
public class VFTextLabelDto
{
    /// <summary>
    /// コンストラクタ。
    /// </summary>
    public VFTextLabelDto()
    {

    }
    
    /// <summary>
    /// ラベルサイズ。
    /// </summary>
    public Vector2 LabelSize { get; set; }

    /// <summary>
    /// 実際に表示するラベル文字。
    /// </summary>
    public char LabelChar { get; set; }
}
