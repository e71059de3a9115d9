/*
 * Declares seven sprites of a story search scene as static fields sharing one instance of this
 * atlas: a background and Dustbox, Figure, Memo, Pc, Poster and Window.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekOtakuRoomFrontAtlas
/// </summary>
public class StorySeekOtakuRoomFrontAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Initialized before the sprites because static fields run in text order; if it were moved
    /// below them, it would still be null when they are built.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekOtakuRoomFrontAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_otaku_1");
    // Dustbox
    public static readonly IVFSprite Dustbox = new Sprite("dustbox");
    // Figure
    public static readonly IVFSprite Figure = new Sprite("figure");
    // Memo
    public static readonly IVFSprite Memo = new Sprite("memo");
    // Pc
    public static readonly IVFSprite Pc = new Sprite("pc");
    // Poster
    public static readonly IVFSprite Poster = new Sprite("poster");
    // Window
    public static readonly IVFSprite Window = new Sprite("window");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekOtakuRoomFrontAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
