/*
 * Gathers the sprites of one story search room as static fields: a background and props from Photo
 * to DocumentBox. Every one is tied to the single atlas instance held at the top.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekKuronoRoomAtlas
/// </summary>
public class StorySeekKuronoRoomAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Static initializers run top to bottom; keeping this above the sprites means none of them is
    /// handed a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekKuronoRoomAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_kurono");
    // Photo
    public static readonly IVFSprite Photo = new Sprite("photo");
    // MyGraduation
    public static readonly IVFSprite MyGraduation = new Sprite("my_graduation");
    // Sofa
    public static readonly IVFSprite Sofa = new Sprite("sofa");
    // Sundries
    public static readonly IVFSprite Sundries = new Sprite("sundries");
    // PotPlant
    public static readonly IVFSprite PotPlant = new Sprite("pot_plant");
    // DocumentBox
    public static readonly IVFSprite DocumentBox = new Sprite("document_box");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekKuronoRoomAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
