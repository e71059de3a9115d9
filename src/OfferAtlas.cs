/*
 * Declares the offer atlas and its named sprites, each bound to the one shared atlas instance
 * through the nested Sprite class.
 */
using LANNEZO.Core;


public class OfferAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Static initializers run in textual order, so this must stay above the sprites; if it were
    /// placed below them, each Sprite would receive null.
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new OfferAtlas();
    private const string AtlasName = "OfferAtlas";

    public static readonly IVFSprite CloseButton = new Sprite("button_offer_close");
    public static readonly IVFSprite CheckNowButton = new Sprite("button_checknow");
    public static readonly IVFSprite ShopButton = new Sprite("button_offer_shop");
    public static readonly IVFSprite StorymapButton = new Sprite("button_offer_storymap");
    public static readonly IVFSprite EpisodePopupDoubtyna = new Sprite("object_offer_episode_doubtyna");
    public static readonly IVFSprite OfferItemBrockLine = new Sprite("object_offer_line");

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.OfferAtlas; }
    }

    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name)
        {
        }
    }
}
