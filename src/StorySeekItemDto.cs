using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ストリーパズル項目Dto
/// </summary>
public class StorySeekItemDto
{
    /// <summary>
    /// Name and Depth are used when Name is not null; otherwise NameAndDepth applies. Sprite is
    /// used over Texture when both are set.
    /// </summary>
    public StorySeekItemDto()
    {
        // Starts empty so the click handler can read Count directly. SearchEffectList is not set
        // here and must be assigned before an item with EvidenceId above zero is tapped.
        ChildrenOthers = new List<IVFGameObjectBuilder>();
    }

    /// <summary>
    /// スプライト
    /// </summary>
    public IVFSprite Sprite { get; set; }

    /// <summary>
    /// テクスチャ
    /// </summary>
    public IVFTexture Texture { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 深度
    /// </summary>
    public int Depth { get; set; }

    /// <summary>
    /// 名称と深度(名称、深度を個別で設定しないときに利用可能)
    /// </summary>
    public Enum NameAndDepth { get; set; }

    /// <summary>
    /// 相対座標位置
    /// </summary>
    public VFPosition Position { get; set; }

    /// <summary>
    /// 角度
    /// </summary>
    public float Rotation { get; set; }

    /// <summary>
    /// 次の背景Dto
    /// </summary>
    public StorySeekForwardAngleDto NextBackgroundDto { get; set; }

    /// <summary>
    /// 捜査演出リスト
    /// </summary>
    public IList<ISearchEffect> SearchEffectList { get; set; }

    /// <summary>
    /// 証拠ID
    /// </summary>
    public int EvidenceId { get; set; }

    /// <summary>
    /// 取り出し対象か
    /// </summary>
    public bool IsTakeOut { get; set; }

    /// <summary>
    /// ビルダー群
    /// </summary>
    public IList<IVFGameObjectBuilder> ChildrenOthers { get; set; }
}
