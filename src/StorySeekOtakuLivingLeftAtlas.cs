/*
 * Declares the sprites of a story search scene as static fields sharing one instance of this
 * atlas: a background with Bookshelf, Handkerchief, Rug, Tv and Window.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekOtakuLivingLeftAtlas
/// </summary>
public class StorySeekOtakuLivingLeftAtlas : AbstractVFResourceAtlas
{
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekOtakuLivingLeftAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_otaku_living_l");
    // Bookshelf
    public static readonly IVFSprite Bookshelf = new Sprite("bookshelf");
    // Handkerchief
    public static readonly IVFSprite Handkerchief = new Sprite("handkerchief");
    // Rug
    public static readonly IVFSprite Rug = new Sprite("rug");
    // Tv
    public static readonly IVFSprite Tv = new Sprite("Tv");
    // Window
    public static readonly IVFSprite Window = new Sprite("window");

    class Sprite : VFSprite
    {
        /// <summary>
        /// Names pass through unchanged, including the capital T in "Tv".
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekOtakuLivingLeftAtlas";
    protected override string Name { get { return AtlasName; } }
    /// <summary>
    /// Every story search atlas shown returns this same directory; Name is what differs.
    /// </summary>
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
