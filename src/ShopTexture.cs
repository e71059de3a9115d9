/*
 * Static textures used by the shop screens, each created once when the class is first used.
 */
using LANNEZO.Core;

public static class ShopTexture
{
    /// <summary>
    /// DlTexture entries take only a file name, while VFTexture entries also name
    /// ResourceDirectory.ShopTexture as their directory.
    /// </summary>
    public static readonly IVFTexture Background = new DlTexture("bg_shop_select.png");
    public static readonly IVFTexture ShopBackground = new DlTexture("bg_shop_window.png");
    public static readonly IVFTexture ScrollShortBackground = new DlTexture("bg_shop_window_scroll_short.png");
    public static readonly IVFTexture Doutyna = new VFTexture("object_shop_bargain_doubtyna.png", ResourceDirectory.ShopTexture);
    public static readonly IVFTexture PossessionBackground = new DlTexture("bg_breakdown_coin.png");
    public static readonly IVFTexture ShopDrumScrollBackground = new DlTexture("bg_storyshop_choice.png");        
    public static readonly IVFTexture PromotionPopupBackground = new DlTexture("bg_promotion_popup.png");
    public static readonly IVFTexture PossessionCoinCaption = new VFTexture("object_shop_select_possession_coin_caption.png", ResourceDirectory.ShopTexture);
    public static readonly IVFTexture TwitterFollow = new VFTexture("button_bargain_follow.png", ResourceDirectory.ShopTexture);
    public static readonly IVFTexture MovieComplete = new VFTexture("object_storyshop_complete_for_movie_70px.png", ResourceDirectory.ShopTexture);
    public static readonly IVFTexture ButtonStorySelect = new VFTexture("button_story_selectstory.png", ResourceDirectory.ShopTexture);
}
