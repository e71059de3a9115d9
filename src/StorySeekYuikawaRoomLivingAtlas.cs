/*
 * Declares a story search scene's background with Tv, Curtain, Sofa, Calendar and Magazine as
 * static fields, all bound to the one instance of this atlas.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekYuikawaRoomLivingAtlas
/// </summary>
public class StorySeekYuikawaRoomLivingAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Initialized ahead of the sprite fields, since static initializers run in text order and each
    /// sprite reads this field.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekYuikawaRoomLivingAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_yuikawa_r");
    // Tv
    public static readonly IVFSprite Tv = new Sprite("tv");
    // Curtain
    public static readonly IVFSprite Curtain = new Sprite("curtain");
    // Sofa
    public static readonly IVFSprite Sofa = new Sprite("sofa");
    // Calendar
    public static readonly IVFSprite Calendar = new Sprite("calendar");
    // Magazine
    public static readonly IVFSprite Magazine = new Sprite("magazine");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekYuikawaRoomLivingAtlas";
    protected override string Name { get { return AtlasName; } }
    /// <summary>
    /// Every story search atlas shown returns this directory.
    /// </summary>
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
