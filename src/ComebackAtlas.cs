/*
 * Declares the comeback sprite atlas. It is named by AtlasName, loaded from the ComebackAtlas
 * resource directory, and exposes its named sprites as static fields.
 */
using LANNEZO.Core;

public class ComebackAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "ComebackAtlas";
    /// <summary>
    /// This must stay above the sprite fields: static initializers run in textual order, so a
    /// sprite declared earlier would be constructed with a null atlas.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new ComebackAtlas();
    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.ComebackAtlas; }
    }

    /// <summary>
    /// Binds each sprite name to this atlas, so the public fields only need the sprite's name in
    /// the atlas.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    public static readonly IVFSprite CloseButton = new Sprite("button_offer_close");
    public static readonly IVFSprite CheckNowButton = new Sprite("button_checknow");
    public static readonly IVFSprite ShopButton = new Sprite("button_offer_shop");
    public static readonly IVFSprite StorymapButton = new Sprite("button_offer_storymap");
    public static readonly IVFSprite EpisodePopupDoubtyna = new Sprite("object_offer_episode_doubtyna");
    public static readonly IVFSprite OfferItemBrockLine = new Sprite("object_offer_line");
}
