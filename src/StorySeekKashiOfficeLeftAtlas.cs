/*
 * Lists the sprites of one story search scene as static fields: a background plus props such as
 * Dustbox, four holes, Poster and Whiteboard. All of them share a single instance of this atlas.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekKashiOfficeLeftAtlas
/// </summary>
public class StorySeekKashiOfficeLeftAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Declared before the sprites on purpose: static fields initialize in text order, so each
    /// sprite below gets this instance rather than null.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekKashiOfficeLeftAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_kashi_left");
    // Dustbox
    public static readonly IVFSprite Dustbox = new Sprite("dustbox");
    // Hole1
    public static readonly IVFSprite Hole1 = new Sprite("hole_1");
    // Hole2
    public static readonly IVFSprite Hole2 = new Sprite("hole_2");
    // Hole3
    public static readonly IVFSprite Hole3 = new Sprite("hole_3");
    // Hole4
    public static readonly IVFSprite Hole4 = new Sprite("hole_4");
    // Poster
    public static readonly IVFSprite Poster = new Sprite("poster");
    // Whiteboard
    public static readonly IVFSprite Whiteboard = new Sprite("whiteboard");

    /// <summary>
    /// This nested type is private, so sprites for this atlas can only be made here.
    /// </summary>
    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekKashiOfficeLeftAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
