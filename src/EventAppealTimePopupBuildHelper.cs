/*
 * Builds the event appeal-time popups (explanation, stamina shortage, stamina and coin shortage,
 * stamina recovered, error) from view builders and shows each one by calling Create(null). Four
 * popups share CreatePanel, which puts the mask and background under one panel and hangs every
 * other element under the background. The explanation popup uses CreateExplanationPanel instead,
 * which puts a scrolling content texture on a slim background. In both, the buttons flip a
 * captured flag that the panel's IsDestroy check reads, so the popup is torn down after a button
 * click. Coin and stamina text is formatted when the popup is built, not when it is shown.
 */
using LANNEZO.Core;
using UnityEngine;
using System;

public static class EventAppealTimePopupBuildHelper
{
  public static void CreateEventExplanationPopup()
  {
    CreateExplanationPanel().Create(null);
  }
  public static void CreateEventStaminaShortagePopup()
  {
    // The positive button first resets ExchangeStatus to 0, then runs the stamina recovery
    // request; its callback ignores the result and always calls AfterEventStaminaRecoverProcess.
    // The coin count in the body label is the value at the moment this popup is built.
    CreatePanel(CreateMask(), CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0f, 26f, 0f)), CreateCautionIcon(new VFPosition(0f, 110f, 0f)), CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 121f, 0f)), CreateTitleLabel(new VFPosition(0f, 51f, 0f), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 300, 20), CreateSubtitleLabel(new VFPosition(0f, 30f, 0f), new VFMessage(Message.StaminaShortageBody.Message), 20, 300, 20), CreateBodyLabel(new VFPosition(0f, 4f, 0f), new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18), CreatePositiveButton(AppealTimeAtlas.StaminaRecoverButton, new VFPosition(0f, -49f, 0f), () =>
    {
      SessionManager.AppealTime.ExchangeStatus = 0;
      new StaminaRecoverDao(result => EventAppealTimeHelper.AfterEventStaminaRecoverProcess()).Execute();
    }), CreateCloseButton(new VFPosition(5f, -130f, 0f))).Create(null);
  }
  public static void CreateEventStaminaAndCoinShortagePopup()
  {
    // Same layout as the stamina shortage popup, but the subtitle uses font size 12 and the
    // positive button opens the coin shop instead of recovering stamina.
    CreatePanel(CreateMask(), CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0f, 26f, 0f)), CreateCautionIcon(new VFPosition(0f, 110f, 0f)), CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 121f, 0f)), CreateTitleLabel(new VFPosition(0f, 51f, 0f), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 300, 20), CreateSubtitleLabel(new VFPosition(0f, 30f, 0f), new VFMessage(Message.StaminaAndCoinShortageBody.Message), 20, 300, 12), CreateBodyLabel(new VFPosition(0f, 4f, 0f), new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18), CreatePositiveButton(AppealTimeAtlas.GoCoinShopButton, new VFPosition(0f, -49f, 0f), () => new ShopBuildHelper().CreateCoinShop()), CreateCloseButton(new VFPosition(5f, -130f, 0f))).Create(null);
  }
  public static void CreateEventStaminaRecoveredPopup()
  {
    // Passes null for the caution icon, subtitle and positive button, so only the close button can
    // dismiss it. The other elements sit lower to fill the gap, for example a background at y 0
    // instead of 26 and a charm at 95 instead of 121. The title is not bold.
    CreatePanel(CreateMask(), CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0f, 0f, 0f)), null, CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 95f, 0f)), CreateTitleLabel(new VFPosition(0f, 32f, 0f), new VFMessage(Message.StaminaRecoveredTitle.Message), false, 40, 250, 22), null, CreateBodyLabel(new VFPosition(0f, -16f, 0f), new VFMessage(string.Format(Message.StaminaRecoveredBody.Message, SessionManager.UserStatus.Stamina, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18), null, CreateCloseButton(new VFPosition(5f, -156f, 0f))).Create(null);
  }
  public static void CreateEventErrorPopup()
  {
    // Has no title, subtitle or close button, so the OK button is the only way out; it moves to
    // the Start scene. The background sits at y 156, and its children are offset to match.
    CreatePanel(CreateMask(), CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0f, 156f, 0f)), CreateCautionIcon(new VFPosition(0f, 240f, 0f)), CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 251f, 0f)), null, null, CreateBodyLabel(new VFPosition(0f, 155f, 0f), new VFMessage(Message.AppealInfoLackBody.Message), 55, 300, 18), CreatePositiveButton(PopUpAtlas.ButtonPopupOK, new VFPosition(0f, 80f, 0f), () => Scene.Start.Move()), null).Create(null);
  }
  /// <summary>
  /// A mask and background are required; every later argument is optional and is attached under
  /// background, not the panel, so background must be non-null whenever any of them is given.
  /// </summary>
  private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFGameObjectBuilder cautionIcon = null, VFGameObjectBuilder charm = null, VFLabelBuilder title = null, VFLabelBuilder subtitle = null, VFLabelBuilder label = null, VFButtonBuilder positiveButton = null, VFButtonBuilder closeButton = null)
  {
    // Shared by the destroy closure and the IsDestroy check, so a click on either button marks the
    // whole panel for destruction.
    bool isExist = true;
    Action action = () => isExist = false;
    VFPanelBuilder vfPanelBuilder = new VFPanelBuilder();
    vfPanelBuilder.NameAndDepth = PanelDepth.CommonPopup;
    if(mask != null)
      vfPanelBuilder.Children.Add(mask);
    if(background != null)
      vfPanelBuilder.Children.Add(background);
    if(cautionIcon != null)
      background.Children.Add(cautionIcon);
    if(charm != null)
      background.Children.Add(charm);
    if(title != null)
      background.Children.Add(title);
    if(subtitle != null)
      background.Children.Add(subtitle);
    if(label != null)
      background.Children.Add(label);
    if(positiveButton != null)
    {
      // Added after any action CreatePositiveButton already attached, so on a plain delegate the
      // popup's own action runs first and the popup is then flagged for destruction.
      positiveButton.OnClick += action;
      background.Children.Add(positiveButton);
    }
    if(closeButton != null)
    {
      closeButton.OnClick += action;
      background.Children.Add(closeButton);
    }
    // Returns true only after some button has set isExist to false; with no buttons passed the
    // panel never reports itself destroyed.
    vfPanelBuilder.IsDestroy += () => !isExist;
    return vfPanelBuilder;
  }
  private static VFGameObjectBuilder CreateMask()
  {
    // A sliced sprite stretched to the ScreenUtil mask size and centred, so it covers the screen
    // behind the popup.
    return new VFGameObjectBuilder()
    {
      NameAndDepth = EventAppealTimePopupBuildHelper.Depth.Mask,
      Sprite = PopUpAtlas.CommonMaskBackground,
      SpriteType = UIBasicSprite.Type.Sliced,
      LocalPosition = new VFPosition(VFPositionType.Center, (UISpriteData) null),
      Height = ScreenUtil.MaskHeight,
      Width = ScreenUtil.MaskWidth
    };
  }
  private static VFGameObjectBuilder CreateBackgroundSprite(IVFSprite sprite, VFPosition position)
  {
    return new VFGameObjectBuilder()
    {
      NameAndDepth = EventAppealTimePopupBuildHelper.Depth.Background,
      Sprite = sprite,
      Position = position,
      Animation = new PopupAnimation()
    };
  }
  /// <summary>
  /// Like CreateBackgroundSprite but with the slim base sprite fixed. Only the explanation panel
  /// uses it.
  /// </summary>
  private static VFGameObjectBuilder CreateBackgroundTexture(VFPosition position)
  {
    return new VFGameObjectBuilder()
    {
      NameAndDepth = EventAppealTimePopupBuildHelper.Depth.Background,
      Sprite = PopUpAtlas.BgCommonPopupBaseSlim,
      Position = position,
      Animation = new PopupAnimation()
    };
  }
  private static VFGameObjectBuilder CreateCautionIcon(VFPosition position)
  {
    return new VFGameObjectBuilder()
    {
      NameAndDepth = EventAppealTimePopupBuildHelper.Depth.CautionIcon,
      Sprite = PopUpAtlas.IconCaution,
      Position = position
    };
  }
  private static VFGameObjectBuilder CreateCharmObject(IVFSprite sprite, VFPosition position)
  {
    // The callback sets the widget pivot to Top, so the given position places the charm's top edge
    // rather than its centre.
    return new VFGameObjectBuilder(gameObject =>
    {
      UIWidget component = gameObject.GetComponent<UIWidget>();
      component.pivot = UIWidget.Pivot.Top;
    })
    {
      NameAndDepth = EventAppealTimePopupBuildHelper.Depth.Charm,
      Sprite = sprite,
      Position = position,
      Animation = new CharmRightAnimation()
    };
  }
  /// <summary>
  /// Bold titles are wrapped in bold tags by StringUtil. Titles allow two lines and use the site
  /// colour, the same colour as subtitles.
  /// </summary>
  private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, bool isBold, int height, int width, int fontSize = 28)
  {
    VFLabelBuilder vfLabelBuilder = new VFLabelBuilder();
    vfLabelBuilder.NameAndDepth = EventAppealTimePopupBuildHelper.Depth.Title;
    vfLabelBuilder.Position = position;
    if(isBold)
      vfLabelBuilder.Message = StringUtil.AddBoldTags(message);
    else
      vfLabelBuilder.Message = message;
    vfLabelBuilder.Height = height;
    vfLabelBuilder.Width = width;
    vfLabelBuilder.Font = ResourceFont.MainFont;
    vfLabelBuilder.FontSize = fontSize;
    vfLabelBuilder.MaxLine = 2;
    vfLabelBuilder.Alignment = NGUIText.Alignment.Center;
    vfLabelBuilder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor, null);
    return vfLabelBuilder;
  }
  /// <summary>
  /// Subtitles are limited to one line, unlike titles and body labels, which allow two.
  /// </summary>
  private static VFLabelBuilder CreateSubtitleLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20)
  {
    return new VFLabelBuilder()
    {
      NameAndDepth = EventAppealTimePopupBuildHelper.Depth.Subtitle,
      Position = position,
      Message = message,
      Height = height,
      Width = width,
      Font = ResourceFont.MainFont,
      FontSize = fontSize,
      MaxLine = 1,
      Alignment = NGUIText.Alignment.Center,
      FontColor = StringUtil.HexToColor(SiteSettings.SiteColor, null)
    };
  }
  /// <summary>
  /// Body text is black, while titles and subtitles take the site colour.
  /// </summary>
  private static VFLabelBuilder CreateBodyLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20)
  {
    return new VFLabelBuilder()
    {
      NameAndDepth = EventAppealTimePopupBuildHelper.Depth.Label,
      Position = position,
      Message = message,
      Height = height,
      Width = width,
      Font = ResourceFont.MainFont,
      FontSize = fontSize,
      MaxLine = 2,
      Alignment = NGUIText.Alignment.Center,
      FontColor = Color.black
    };
  }
  /// <summary>
  /// Plays SE_01 on press. The action is optional; CreatePanel later adds the destroy action to the
  /// same OnClick.
  /// </summary>
  private static VFButtonBuilder CreatePositiveButton(IVFSprite sprite, VFPosition position, Action action = null)
  {
    VFButtonBuilder vfButtonBuilder = new VFButtonBuilder();
    vfButtonBuilder.NameAndDepth = EventAppealTimePopupBuildHelper.Depth.PositiveButton;
    vfButtonBuilder.Sprite = sprite;
    vfButtonBuilder.Position = position;
    vfButtonBuilder.SE = ResourceSE.SE_01;
    if(action != null)
      vfButtonBuilder.OnClick += action;
    return vfButtonBuilder;
  }
  /// <summary>
  /// Plays SE_02 and, unlike the positive button, gets the pressed scale-up effect through
  /// AddSetting.
  /// </summary>
  private static VFButtonBuilder CreateCloseButton(VFPosition position, Action action = null)
  {
    VFButtonBuilder vfButtonBuilder = new VFButtonBuilder();
    vfButtonBuilder.NameAndDepth = EventAppealTimePopupBuildHelper.Depth.CloseButton;
    vfButtonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
    vfButtonBuilder.Position = position;
    vfButtonBuilder.SE = ResourceSE.SE_02;
    if(action != null)
      vfButtonBuilder.OnClick += action;
    vfButtonBuilder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
    return vfButtonBuilder;
  }
  /// <summary>
  /// Repeats the flag-and-IsDestroy pattern of CreatePanel, but here only the close button sets the
  /// flag. Its background and charm sit higher and mirror the other popups, with the charm on the
  /// right at x 146.5.
  /// </summary>
  private static IVFGameObjectBuilder CreateExplanationPanel()
  {
    VFGameObjectBuilder mask = EventAppealTimePopupBuildHelper.CreateMask();
    VFGameObjectBuilder backgroundTexture = EventAppealTimePopupBuildHelper.CreateBackgroundTexture(new VFPosition(0f, 26f, 0f));
    VFGameObjectBuilder charmObject = EventAppealTimePopupBuildHelper.CreateCharmObject(AppealTimeAtlas.ObjectPopupCharmBishopRight, new VFPosition(146.5f, 271f, 0f));
    VFButtonBuilder closeButton = EventAppealTimePopupBuildHelper.CreateCloseButton(new VFPosition(5f, -290f, 0f));
    bool isExist = true;
    Action destroyAction = () => isExist = false;
    VFPanelBuilder vfPanelBuilder = new VFPanelBuilder();
    vfPanelBuilder.NameAndDepth = PanelDepth.CommonPopup;
    vfPanelBuilder.Children.Add(mask);
    vfPanelBuilder.Children.Add(backgroundTexture);
    backgroundTexture.Children.Add(charmObject);
    closeButton.OnClick += destroyAction;
    backgroundTexture.Children.Add(closeButton);
    // The scroll view is a child of the background, so it sits inside the popup rather than
    // directly on the panel.
    backgroundTexture.Children.Add(CreateScrollView());
    vfPanelBuilder.IsDestroy += () => !isExist;
    return vfPanelBuilder;
  }
  private static IVFPanelBuilder CreateScrollView()
  {
    int height = 535;
    int width = 328;
    // Split evenly into the top and bottom margins: 930 / 2 = 465 each.
    int totalMargin = 930;
    // The creation callback calls ResetPosition so the view starts at its initial scroll position.
    // Depth is the raw value 112, while Name comes from PanelDepth.ScrollView.
    return new VFScrollViewBuilder(gameobject => gameobject.GetComponent<UIScrollView>().ResetPosition())
    {
      Name = PanelDepth.ScrollView.ToString(),
      Depth = 112,
      Height = height,
      Width = width,
      MarginTop = totalMargin / 2,
      MarginBottom = totalMargin / 2,
      LocalPosition = new VFPosition(0f, 4f, 0f),
      DragEffect = UIScrollView.DragEffect.Momentum,
      Children = {
        EventAppealTimePopupBuildHelper.CreateContent()
      }
    };
  }
  /// <summary>
  /// The scrolling content is a single texture, not laid-out labels.
  /// </summary>
  private static VFGameObjectBuilder CreateContent()
  {
    return new VFGameObjectBuilder()
    {
      NameAndDepth = EventAppealTimePopupBuildHelper.Depth.Content,
      Texture = EventAppealTimeTexture.EventExplanationContent
    };
  }

  /// <summary>
  /// Used through NameAndDepth for every element in this helper. The members take their values from
  /// declaration order, Mask 0 through CloseButton 9.
  /// </summary>
  private enum Depth
  {
    Mask,
    Background,
    CautionIcon,
    Charm,
    Content,
    Title,
    Subtitle,
    Label,
    PositiveButton,
    CloseButton,
  }
}
