/*
 * Holds the sprites of a story search scene as static fields tied to this atlas: a background,
 * IdleCostume, WardrobeClose and WardrobeOpen.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekOtakuRoomLeftAtlas
/// </summary>
public class StorySeekOtakuRoomLeftAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Listed first so the sprite initializers below receive it.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekOtakuRoomLeftAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_otaku_4");
    // IdleCostume
    public static readonly IVFSprite IdleCostume = new Sprite("idle_costume");
    // WardrobeClose
    public static readonly IVFSprite WardrobeClose = new Sprite("wardrobe_close");
    // WardrobeOpen
    public static readonly IVFSprite WardrobeOpen = new Sprite("wardrobe_open");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    /// <summary>
    /// Name returns this constant, which matches the class name.
    /// </summary>
    private const string AtlasName = "StorySeekOtakuRoomLeftAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
