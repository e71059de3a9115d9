/*
 * Holds the sprites of a story search scene as static fields created once when the class is first
 * used: a background with Tv, Battery and TabletPc.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekShigaRoomLivingAtlas
/// </summary>
public class StorySeekShigaRoomLivingAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Must stay above the sprites, which take it while their initializers run.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekShigaRoomLivingAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_shiga_living");
    // Tv
    public static readonly IVFSprite Tv = new Sprite("tv");
    // Battery
    public static readonly IVFSprite Battery = new Sprite("battery");
    // TabletPc
    public static readonly IVFSprite TabletPc = new Sprite("tablet_pc");

    class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    /// <summary>
    /// Same text as the class name; Name returns it.
    /// </summary>
    private const string AtlasName = "StorySeekShigaRoomLivingAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
