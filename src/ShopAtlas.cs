/*
 * Declares one resource atlas of shop UI sprites and exposes each sprite as a static handle that
 * other code can read directly, such as the bargain install popup reading ButtonInstall, the
 * carousel dots and ObjectLine. A single atlas instance is created first, and every sprite field
 * is built through the nested Sprite class, which binds it to that instance. The Name and LocalDir
 * overrides give the abstract base the atlas name and directory. Each string passed to Sprite is
 * the asset lookup key, so the field name can differ from it freely.
 */
using LANNEZO.Core;

public class ShopAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "ShopAtlas";

    /// <summary>
    /// Static initializers run in textual order, so this field must stay above every sprite field;
    /// moved below them, the Sprite constructors would receive a null atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new ShopAtlas();

    /// <summary>
    /// Lets each field below be declared with only an asset name, because the constructor always
    /// supplies the shared ResourceAtlas.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }

    /// <summary>
    /// Returns the constant, so the atlas name never changes at runtime.
    /// </summary>
    protected override string Name { get { return AtlasName; } }
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.ShopAtlas; } }

    public static readonly IVFSprite ShopBackgroundTabPlate = new Sprite("bg_shop_tab");
    public static readonly IVFSprite ShopBackground4TabPlate = new Sprite("bg_shop_4tab");
    public static readonly IVFSprite MaskStoryBottom = new Sprite("mask_story_bottom");
    public static readonly IVFSprite MaskStoryComplete = new Sprite("object_storyshop_complete");
    public static readonly IVFSprite ObjectPopupCharmKnigtRight = new Sprite("object_popup_charm_knight_right");
    public static readonly IVFSprite Frame = new Sprite("object_item_base_slice");
    /// <summary>
    /// Tab buttons come in off/on pairs, one pair each for ticket, coin, motedo, story and bargain,
    /// so a tab swaps between two fields when it is selected.
    /// </summary>
    public static readonly IVFSprite TabTicketOff = new Sprite("button_tab_ticket_off");
    public static readonly IVFSprite TabCoinShopOff = new Sprite("button_tab_coin_off");
    public static readonly IVFSprite TabMotedoShopOff = new Sprite("button_tab_motedo_off");
    public static readonly IVFSprite TabStoryShopOff = new Sprite("button_tab_story_off");
    public static readonly IVFSprite TabBargainOff = new Sprite("button_tab_bargain_off");
    public static readonly IVFSprite TabTicketOn = new Sprite("button_tab_ticket_on");
    public static readonly IVFSprite TabCoinShopOn = new Sprite("button_tab_coin_on");
    public static readonly IVFSprite TabMotedoShopOn = new Sprite("button_tab_motedo_on");
    public static readonly IVFSprite TabStoryShopOn = new Sprite("button_tab_story_on");
    public static readonly IVFSprite TabBargainOn = new Sprite("button_tab_bargain_on");
    /// <summary>
    /// The Tab4 set repeats the tab pairs with "4tab" asset names and has only four pairs, with no
    /// bargain tab.
    /// </summary>
    public static readonly IVFSprite Tab4TicketOff = new Sprite("button_4tab_ticket_off");
    public static readonly IVFSprite Tab4CoinShopOff = new Sprite("button_4tab_coin_off");
    public static readonly IVFSprite Tab4MotedoShopOff = new Sprite("button_4tab_motedo_off");
    public static readonly IVFSprite Tab4StoryShopOff = new Sprite("button_4tab_story_off");
    public static readonly IVFSprite Tab4TicketOn = new Sprite("button_4tab_ticket_on");
    public static readonly IVFSprite Tab4CoinShopOn = new Sprite("button_4tab_coin_on");
    public static readonly IVFSprite Tab4MotedoShopOn = new Sprite("button_4tab_motedo_on");
    public static readonly IVFSprite Tab4StoryShopOn = new Sprite("button_4tab_story_on");
    /// <summary>
    /// Price tag variants; a caller picks one by price type.
    /// </summary>
    public static readonly IVFSprite PriceTagYen = new Sprite("object_pricetag_yen");
    public static readonly IVFSprite PriceTagCoin = new Sprite("object_pricetag_coin");
    public static readonly IVFSprite Change = new Sprite("button_item_exchange");
    public static readonly IVFSprite Buy = new Sprite("button_item_purchase");
    public static readonly IVFSprite ButtonTicketPurchase = new Sprite("button_ticket_purchase");
    public static readonly IVFSprite ButtonCoinPurchase = new Sprite("button_coin_purchase");
    public static readonly IVFSprite ButtonMotedoExchange = new Sprite("button_motedo_exchange");
    public static readonly IVFSprite ButtonStoryExchange = new Sprite("button_story_exchange");
    public static readonly IVFSprite ButtonBargainCorner = new Sprite("button_bargain_corner");
    public static readonly IVFSprite BargainCornerComment = new Sprite("object_shop_bargain_button_comment");
    public static readonly IVFSprite BargainCornerAttention = new Sprite("button_bargain_attention");
    public static readonly IVFSprite ButtonBreakdownItemCoin = new Sprite("buton_breakdown_item_coin");
    /// <summary>
    /// The field name and asset key differ here, and callers use only the field name.
    /// </summary>
    public static readonly IVFSprite ButtonDrumOK = new Sprite("button_storyshop_ok");
    public static readonly IVFSprite ButtonBargainWhatApp = new Sprite("button_bargain_what_app");
    public static readonly IVFSprite ButtonBargainShare = new Sprite("button_bargain_share");
    public static readonly IVFSprite ButtonBargainOpen = new Sprite("button_bargain_open");
    public static readonly IVFSprite ButtonBargainInstall = new Sprite("button_bargain_install");
    public static readonly IVFSprite ButtonBargainPlay = new Sprite("button_bargain_play");
    public static readonly IVFSprite MaskBargainComplete = new Sprite("object_item_bargain_complete");
    public static readonly IVFSprite ButtonBargainPopupInstall = new Sprite("button_promotion_install");
    public static readonly IVFSprite PopupButtonExchange = new Sprite("button_exchange");
    public static readonly IVFSprite PopupButtonGoCoinShop = new Sprite("button_go_coinshop");
    public static readonly IVFSprite PopupButtonGoChapter = new Sprite("button_go_chapter");
    public static readonly IVFSprite PopupButtonGoStoryMap = new Sprite("button_go_storymap");

    /// <summary>
    /// Further off/on pairs for the event and stamina tabs, used the same way as the shop tabs
    /// above.
    /// </summary>
    public static readonly IVFSprite EventMotedoTabMotedoOff = new Sprite("button_event_motedo_off");
    public static readonly IVFSprite EventMotedoTabMotedoOn = new Sprite("button_event_motedo_on");
    public static readonly IVFSprite EventMotedoTabEveMotedoOff = new Sprite("button_event_evemotedo_off");
    public static readonly IVFSprite EventMotedoTabEveMotedoOn = new Sprite("button_event_evemotedo_on");
    public static readonly IVFSprite EventMotedoTabStaminaOff = new Sprite("button_event_stamina_off");
    public static readonly IVFSprite EventMotedoTabStaminaOn = new Sprite("button_event_stamina_on");
    public static readonly IVFSprite MotedoTabOff = new Sprite("button_motedo_off");
    public static readonly IVFSprite MotedoTabOn = new Sprite("button_motedo_on");
    public static readonly IVFSprite StaminaTabOff = new Sprite("button_stamina_off");
    public static readonly IVFSprite StaminaTabOn = new Sprite("button_stamina_on");

    /// <summary>
    /// ShopBargainInstallPopupBuildHelper uses these four: the install button, the gray and pink
    /// carousel dots and the line behind the app icon row.
    /// </summary>
    public static readonly IVFSprite ButtonInstall = new Sprite("button_install");
    public static readonly IVFSprite ObjectCarouselGray = new Sprite("object_carousel_gray");
    public static readonly IVFSprite ObjectCarouselPink = new Sprite("object_carousel_pink");
    public static readonly IVFSprite ObjectLine = new Sprite("object_line");
}
