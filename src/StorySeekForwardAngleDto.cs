/*
 * Carries one forward view of the story search screen: what to draw, its name, depth, position and
 * rotation, and the items and other builders placed under it.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ストーリー探し視点奥行別のDTO
/// </summary>
public class StorySeekForwardAngleDto
{
    public IVFSprite Sprite { get; set; }
    public IVFTexture Texture { get; set; }
    public string Name { get; set; }

    public int Depth { get; set; }
    public Enum NameAndDepth { get; set; }

    public VFPosition Position { get; set; }
    public float Rotation { get; set; }

    /// <summary>
    /// 配下のアイテム
    /// </summary>
    public IList<StorySeekItemDto> ChildrenItems { get; set; }

    /// <summary>
    /// 配下のその他
    /// </summary>
    public IList<IVFGameObjectBuilder> ChildrenOthers { get; set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StorySeekForwardAngleDto()
    {
        // Both lists start empty so children can be added straight away; the public setters still
        // allow replacing them.
        ChildrenItems = new List<StorySeekItemDto>();
        ChildrenOthers = new List<IVFGameObjectBuilder>();
    }
}
