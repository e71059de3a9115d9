/*
 * Declares the guide sprites used on the story search screen as static fields, all tied to one
 * shared instance of this atlas.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekGuideAtlas
/// </summary>
public class StorySeekGuideAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Must stay above the sprite fields: static initializers run in text order, so any sprite
    /// declared earlier would receive a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekGuideAtlas();

    // Mask
    public static readonly IVFSprite Mask = new Sprite("bg_common_mask_slice");
    // Swipe
    public static readonly IVFSprite Swipe = new Sprite("object_seek_guide_swipe");
    // Tap
    public static readonly IVFSprite Tap = new Sprite("object_seek_guide_tap");
    // Wipe
    public static readonly IVFSprite Wipe = new Sprite("object_seek_guide_wipe");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekGuideAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
