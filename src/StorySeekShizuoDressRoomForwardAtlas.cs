/*
 * Declares nine sprites of a story search scene as static fields sharing one instance of this
 * atlas. They are two EvidenceBagDetail layers and seven parts, from PartsEvidenceStrap to
 * PartsBook.
 */
using LANNEZO.Core;

/// <summary>
/// StorySeekShizuoDressRoomForwardAtlas
/// </summary>
public class StorySeekShizuoDressRoomForwardAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Must be initialized before the sprite fields; C# runs static initializers in order, so any
    /// sprite declared earlier would get null.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new StorySeekShizuoDressRoomForwardAtlas();

    // EvidenceBagDetailBottom
    public static readonly IVFSprite EvidenceBagDetailBottom = new Sprite("bg_boston");
    // EvidenceBagDetailFront
    public static readonly IVFSprite EvidenceBagDetailFront = new Sprite("boston_front");
    // PartsEvidenceStrap
    public static readonly IVFSprite PartsEvidenceStrap = new Sprite("strap");
    // PartsWallet
    public static readonly IVFSprite PartsWallet = new Sprite("wallet");
    // PartsCamera
    public static readonly IVFSprite PartsCamera = new Sprite("camera");
    // PartsPoach
    public static readonly IVFSprite PartsPoach = new Sprite("poach");
    // PartsSmartphone
    public static readonly IVFSprite PartsSmartphone = new Sprite("smartphone");
    // PartsKey
    public static readonly IVFSprite PartsKey = new Sprite("key");
    // PartsBook
    public static readonly IVFSprite PartsBook = new Sprite("book");

    /// <summary>
    /// This nested type is private, so only this class creates sprites on this atlas, each by name.
    /// </summary>
    class Sprite : VFSprite
    {
        /// <summary>
        /// Bottom and front are separate entries, "bg_boston" and "boston_front", so they are drawn
        /// as two sprites.
        /// </summary>
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    private const string AtlasName = "StorySeekShizuoDressRoomForwardAtlas";
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.StorySeekAtlas; } }
}
