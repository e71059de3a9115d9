/*
 * Declares a story search scene's background with CurtainBox, Iron and Window as static fields,
 * all sharing this atlas's single instance.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekShigaRoomStoreroomAtlas
/// </summary>
public class StorySeekShigaRoomStoreroomAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Placed before the sprite fields so that, with text-order static initialization, none of them
    /// is built with a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekShigaRoomStoreroomAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_shiga_storeroom");
    // CurtainBox
    public static readonly IVFSprite CurtainBox = new Sprite("curtain_box");
    // Iron
    public static readonly IVFSprite Iron = new Sprite("iron");
    // Window
    public static readonly IVFSprite Window = new Sprite("window");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekShigaRoomStoreroomAtlas";
    protected override string Name { get { return AtlasName; } }
    /// <summary>
    /// Shared with the other story search atlases.
    /// </summary>
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
