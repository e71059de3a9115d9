/*
 * Carries one base view of the story search screen: what to draw, its name and depth, rotation,
 * two atlases, and the items and other builders placed under it.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 「ストーリー探し」画面に表示する基底視点別DTO
/// </summary>
public class StorySeekHomeAngleDto
{
    public IVFSprite Sprite { get; set; }
    public IVFTexture Texture { get; set; }
    public string Name { get; set; }
    public int Depth { get; set; }
    public Enum NameAndDepth { get; set; }

    public IVFResourceAtlas HomeAtlas { get; private set; }
    public IVFResourceAtlas ForwardAtlas { get; set; }

    public float Rotation { get; set; }

    public IList<StorySeekItemDto> ChildrenItems { get; set; }

    public IList<IVFGameObjectBuilder> ChildrenOthers { get; set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="sprite"></param>
    public StorySeekHomeAngleDto(IVFSprite sprite = null)
    {
        ChildrenItems = new List<StorySeekItemDto>();
        ChildrenOthers = new List<IVFGameObjectBuilder>();

        // The lists are made before this check, so they exist even without a sprite. With no
        // sprite, Sprite and HomeAtlas stay null, and HomeAtlas can't be set later because its
        // setter is private.
        if (sprite == null)
            return;

        Sprite = sprite;
        HomeAtlas = sprite.Atlas;
    }
}
