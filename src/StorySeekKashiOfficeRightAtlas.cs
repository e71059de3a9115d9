/*
 * Declares the sprites of a story search scene as static fields, created once when the class is
 * first used: a background plus Book, Design, Magazine, Pc and Reciept.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekKashiOfficeRightAtlas
/// </summary>
public class StorySeekKashiOfficeRightAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Set first so the sprites below see it while they initialize.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekKashiOfficeRightAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_kashi_right");
    // Book
    public static readonly IVFSprite Book = new Sprite("book");
    // Design
    public static readonly IVFSprite Design = new Sprite("design");
    // Magazine
    public static readonly IVFSprite Magazine = new Sprite("magazine");
    // Pc
    public static readonly IVFSprite Pc = new Sprite("PC");
    // Reciept
    public static readonly IVFSprite Reciept = new Sprite("reciept");

    class Sprite : VFSprite
    {
        /// <summary>
        /// Each name is handed on exactly as written, so Pc gets "PC" while the other entries are
        /// lower case.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekKashiOfficeRightAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
