/*
 * Declares a story search scene's background with Poster, Pamphlet, Bed and Panel as static
 * fields. Each is created once with this atlas's shared instance.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekOtakuRoomRightAtlas
/// </summary>
public class StorySeekOtakuRoomRightAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Kept above the sprites: C# runs static initializers in order, and each sprite reads this
    /// field.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekOtakuRoomRightAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_otaku_2");
    // Poster
    public static readonly IVFSprite Poster = new Sprite("poster");
    // Pamphlet
    public static readonly IVFSprite Pamphlet = new Sprite("pamphlet");
    // Bed
    public static readonly IVFSprite Bed = new Sprite("bed");
    // Panel
    public static readonly IVFSprite Panel = new Sprite("panel");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekOtakuRoomRightAtlas";
    protected override string Name { get { return AtlasName; } }
    /// <summary>
    /// Points at the directory shared by all the story search atlases here.
    /// </summary>
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
