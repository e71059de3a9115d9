/*
 * Holds a story search scene's background with Bottle, EspressoMachine, Dustbox and PanAndKettle
 * as static fields. Each is created once against this atlas's shared instance.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekYuikawaRoomKitchenAtlas
/// </summary>
public class StorySeekYuikawaRoomKitchenAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Kept first so the sprites below never receive a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekYuikawaRoomKitchenAtlas();

    // Background
    public static readonly IVFSprite Background = new Sprite("bg_yuikawa_l");
    // Bottle
    public static readonly IVFSprite Bottle = new Sprite("bottle");
    // EspressoMachine
    public static readonly IVFSprite EspressoMachine = new Sprite("espresso_machine");
    // Dustbox
    public static readonly IVFSprite Dustbox = new Sprite("dustbox");
    // PanAndKettle
    public static readonly IVFSprite PanAndKettle = new Sprite("pan_kettle");

    class Sprite : VFSprite
    {
        /// <summary>
        /// PanAndKettle is built from the single entry "pan_kettle".
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekYuikawaRoomKitchenAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
