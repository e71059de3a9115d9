/*
 * Declares the header's sprite set. Each public field is a sprite bound to one shared atlas
 * instance, and that instance gives the base class the atlas name and its local resource
 * directory.
 */
using LANNEZO.Core;

public class HeaderAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "HeaderAtlas";

    /// <summary>
    /// This field must stay above the sprite fields. Static initializers run in textual order, so
    /// each Sprite constructor reads this field after it has been set.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new HeaderAtlas();

    public static readonly IVFSprite HeaderBackground = new Sprite("bg_header_slice");

    public static readonly IVFSprite MenuButton = new Sprite("button_header_menu");

    public static readonly IVFSprite Ticket = new Sprite("object_header_ticket");

    public static readonly IVFSprite Coin = new Sprite("object_header_coin");

    public static readonly IVFSprite GagetOn = new Sprite("object_header_gage_on");

    public static readonly IVFSprite GageOff = new Sprite("object_header_gage_off");

    public static readonly IVFSprite GagetBlue = new Sprite("object_header_gage_blue");

    public static readonly IVFSprite ShopButton = new Sprite("button_header_shop_01");

    public static readonly IVFSprite ValueBase = new Sprite("object_header_value_base_slice");

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.HeaderAtlas; }
    }

    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) {}
    }
}
