/*
 * Declares sprite handles for the "PopUp" atlas. Each public static field wraps one sprite name
 * bound to a single shared atlas instance. The atlas's name and local directory come from
 * overriding the base class's abstract properties.
 */
using LANNEZO.Core;

public class PopUpAtlas : AbstractVFResourceAtlas {
  private const string AtlasName = "PopUp";

  /// <summary>
  /// Static field initializers run in textual order, so this must stay above the sprite fields.
  /// Moved below them, it would still be null when they pass it to the base constructor.
  /// </summary>
  private static readonly IVFResourceAtlas ResourceAtlas = new PopUpAtlas();
  public static readonly IVFSprite Back = new Sprite("back");
  public static readonly IVFSprite BgPopupSmall = new Sprite("bg_popup_small");
  public static readonly IVFSprite BgPopupMiddle = new Sprite("bg_popup_middle");
  public static readonly IVFSprite BgPopupLarge = new Sprite("bg_popup_large");
  public static readonly IVFSprite ButtonPopupClose = new Sprite("button_popup_close");
  public static readonly IVFSprite ButtonPopupContinue = new Sprite("button_popup_continue");
  public static readonly IVFSprite ButtonPopupMypage = new Sprite("button_popup_mypage");
  public static readonly IVFSprite ButtonPopupNO = new Sprite("button_popup_no");
  public static readonly IVFSprite ButtonPopupYes = new Sprite("button_popup_yes");
  public static readonly IVFSprite ButtonPopupOK = new Sprite("button_popup_ok");
  public static readonly IVFSprite ButtonReselect = new Sprite("button_achievement_endselect_popup_reselect");
  public static readonly IVFSprite ObjectPopupCharmKnigtLeft = new Sprite("object_popup_charm_knight_left");
  public static readonly IVFSprite ObjectPopupCharmKnigtRight = new Sprite("object_popup_charm_knight_right");
  public static readonly IVFSprite CommonMaskBackground = new Sprite("bg_common_mask_slice");
  public static readonly IVFSprite IconCaution = new Sprite("icon_caution");
  public static readonly IVFSprite ObjectPopupCharmBishopRight = new Sprite("object_popup_charm_bishop_right");
  public static readonly IVFSprite BgCommonPopupBaseSlim = new Sprite("bg_common_popup_base_slim");
  public static readonly IVFSprite BgPopupMiddlePlain = new Sprite("bg_popup_middle_plain");
  public static readonly IVFSprite BgTutorial = new Sprite("bg_tutorial_frame_slice");
  public static readonly IVFSprite BgTutorialMask = new Sprite("bg_tutorial_mask_slice");
  public static readonly IVFSprite ButtonEventAppealtimeTutorialOk = new Sprite("button_event_appealtime_tutorial_ok");
  public static readonly IVFSprite NoPlayPopupLabelBase = new Sprite("object_noplay_label_base");
  public static readonly IVFSprite NoPlayInquiryButton = new Sprite("button_noplay_inquiry");
  public static readonly IVFSprite PolicyAgreeSmallButton = new Sprite("button_popup_policy_agree_small");
  public static readonly IVFSprite PolicyDisagreeSmallButton = new Sprite("button_popup_policy_disagree_small");
  public static readonly IVFSprite PolicyReadButton = new Sprite("button_popup_policy_read");
  public static readonly IVFSprite PolicyAgreeButton = new Sprite("button_popup_policy_agree");
  public static readonly IVFSprite PolicyDisagreeButton = new Sprite("button_popup_policy_disagree");
  /// <summary>
  /// The policy popup recolors this line with the site's main color.
  /// </summary>
  public static readonly IVFSprite PolicyLine = new Sprite("object_belongings_popup_line_red_sliced");
  /// <summary>
  /// Used as the sliced backdrop of both policy scroll areas.
  /// </summary>
  public static readonly IVFSprite PolicyScrollAreaBackGround = new Sprite ("bg_cardlist_slice");
  public static readonly IVFSprite CheckBoxBackground = new Sprite ("icon_check_box");
  public static readonly IVFSprite CheckBoxCheck = new Sprite ("icon_check"); 
  public static readonly IVFSprite BgTransferPromotionPopup = new Sprite("bg_transfer_promotion_popup");
  public static readonly IVFSprite TransferPromotionButtonYes = new Sprite("button_transfer_promotion_yes");
  public static readonly IVFSprite TransferPromotionButtonNo = new Sprite("button_transfer_promotion_no");

  /// <summary>
  /// Binds every sprite to ResourceAtlas, so each field passes only a name. Being private, only
  /// this class can create these sprites.
  /// </summary>
  private class Sprite : VFSprite {
    public Sprite(string name) : base(ResourceAtlas, name) {}
  }
  /// <summary>
  /// Returns the fixed atlas name used to identify this atlas.
  /// </summary>
  protected override string Name {
    get {
      return AtlasName;
    }
  }

  protected override IVFLocalDirectory LocalDir {
    get {
      return ResourceDirectory.PopUpAtlas;
    }
  }
}
