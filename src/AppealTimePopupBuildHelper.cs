/*
 * Builds the appeal-time modal popups with the view-framework builders. Each public method makes
 * the parts it needs through the private factory methods, passes them by position to CreatePanel,
 * and calls Create on the result. CreatePanel puts the mask and background on a panel and nests
 * every other part under the background. It also hooks the positive and close buttons to a shared
 * flag that the panel's IsDestroy check reads, so a click on either button marks the popup as
 * gone. Button actions given by the callers are subscribed before that flag-clearing delegate.
 */
using System;
using UnityEngine;
using LANNEZO.Core;



/// <summary>
/// UVF = UnityViewFramework
/// アピールタイム用ポップアップ
/// </summary>
public static class AppealTimePopupBuildHelper
{
    /// <summary>
    /// Members get the values 0 to 8 in declaration order, and each factory hands one to
    /// NameAndDepth, so inserting or reordering members changes the value every later part
    /// receives.
    /// </summary>
    private enum Depth{
        Mask,
        Background,
        CautionIcon,
        Charm,
        Title,
        Subtitle,
        Label,
        PositiveButton,
        CloseButton,
    }

    /// <summary>
    /// Shows the explanation popup: a background image loaded from the image server, a right-hand
    /// bishop charm and a close button only. The positional nulls leave out the caution icon, all
    /// labels, the positive button and the after-destroy callback.
    /// </summary>
    public static void CreateExplanationPopup() {
        CreatePanel(
            CreateMask(),
            CreateBackgroundTexture(new VFPosition(0f, 26f, 0f)),
            null,
            CreateCharmObject(
                AppealTimeAtlas.ObjectPopupCharmBishopRight,
                new VFPosition(146.5f, 271f, 0f)
            ),
            null,
            null,
            null,
            null,
            null,
            CreateCloseButton(
                new VFPosition(5f, -290f, 0f),
                delegate {
                    // During the TD12 tutorial step, closing the explanation moves the tutorial on
                    // to its TD12Arrow2 stage; at any other registration step the close only
                    // dismisses the popup.
                    if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12){
                        MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2);
                    }
                }
            )
        ).Create();
    }



    /// <summary>
    /// Shown when stamina runs out. The body label formats the user's coin count through
    /// StringUtil.FormatNumber into the NowCoin message, and the positive button asks the server to
    /// recover stamina.
    /// </summary>
    public static void CreateStaminaShortagePopup() {
        CreatePanel(
            CreateMask(),
            CreateBackgroundSprite(
                PopUpAtlas.BgPopupSmall,
                new VFPosition(0f, 26f, 0f)
            ),
            CreateCautionIcon(
                new VFPosition(0f, 110f, 0f)
            ),
            CreateCharmObject(
                PopUpAtlas.ObjectPopupCharmKnigtLeft,
                new VFPosition(-146.5f, 121f, 0f)
            ),
            CreateTitleLabel(
                new VFPosition(0f, 51f, 0f),
                new VFMessage(Message.StaminaShortageTitle.Message),
                true,
                40, 300, 20
            ),
            CreateSubtitleLabel(
                new VFPosition(0f, 30f, 0f),
                new VFMessage(Message.StaminaShortageBody.Message),
                20, 300, 20
            ),
            CreateBodyLabel(
                new VFPosition(0f, 4, 0f),
                new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
                40, 300, 18
            ),
            CreatePositiveButton(
                AppealTimeAtlas.StaminaRecoverButton,
                new VFPosition(0f, -49f, 0f),
                delegate {
                    SessionManager.AppealTime.ExchangeStatus = 0;

                    // The DAO reports through a bool. On success AppealTimeHelper finishes the
                    // recovery; on failure a connection-error OK popup is shown whose OK returns
                    // to the Start scene.
                    StaminaRecoverDao staminaRecoverDao = new StaminaRecoverDao(
                        delegate(bool result) {
                            if (result) {
                                AppealTimeHelper.AfterStaminaRecoverProcess();
                            } else {
                                PopupBuildHelper.CreateCommonOKPopup(
                                    Message.ConnectErrorAndBackToTop,
                                    null,
                                    delegate {
                                        Scene.Start.Move();
                                    },
                                    PopUpAtlas.CommonMaskBackground
                                );
                            }
                        }
                    );

                    // This only starts the request, and the result arrives later through the
                    // callback above. The same click also runs the delegate CreatePanel adds to
                    // this button, so the popup is dismissed whatever the result.
                    staminaRecoverDao.Execute();
                }
            ),
            null,
            CreateCloseButton(
                new VFPosition(5f, -130f, 0f)
            )
        ).Create();
    }



    /// <summary>
    /// Same layout as the stamina shortage popup, but with the combined stamina-and-coin message in
    /// a 12-point subtitle and a positive button that opens the coin shop instead of recovering
    /// stamina.
    /// </summary>
    public static void CreateStaminaAndCoinShortagePopup() {
        CreatePanel(
            CreateMask(),
            CreateBackgroundSprite(
                PopUpAtlas.BgPopupSmall,
                new VFPosition(0f, 26f, 0f)
            ),
            CreateCautionIcon(
                new VFPosition(0f, 110f, 0f)
            ),
            CreateCharmObject(
                PopUpAtlas.ObjectPopupCharmKnigtLeft,
                new VFPosition(-146.5f, 121f, 0f)
            ),
            CreateTitleLabel(
                new VFPosition(0f, 51f, 0f),
                new VFMessage(Message.StaminaShortageTitle.Message),
                true,
                40, 300, 20
            ),
            CreateSubtitleLabel(
                new VFPosition(0f, 30f, 0f),
                new VFMessage(Message.StaminaAndCoinShortageBody.Message),
                20,
                300,
                12
            ),
            CreateBodyLabel(
                new VFPosition(0f, 4, 0f),
                new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
                40,
                300,
                18
            ),
            CreatePositiveButton(
                AppealTimeAtlas.GoCoinShopButton,
                new VFPosition(0f, -49f, 0f),
                delegate{
                    // A new ShopBuildHelper is made on each click to open the coin shop, and this
                    // popup is dismissed by the same click.
                    ShopBuildHelper shopBuildHelper = new ShopBuildHelper();
                    shopBuildHelper.CreateCoinShop(false);
                }
            ),
            null,
            CreateCloseButton(
                new VFPosition(5f, -130f, 0f)
            )
        ).Create();
    }



    /// <summary>
    /// Confirms a recovery: the body formats the current stamina and the formatted coin count into
    /// StaminaRecoveredBody. There is no caution icon, subtitle or positive button. The background
    /// sits at 0 instead of 26, and the charm (95 vs 121) and close button (-156 vs -130) are moved
    /// down by the same 26 units.
    /// </summary>
    public static void CreateStaminaRecoveredPopup() {
        CreatePanel(
            CreateMask(),
            CreateBackgroundSprite(
                PopUpAtlas.BgPopupSmall,
                new VFPosition(0f, 0f, 0f)
            ),
            null,
            CreateCharmObject(
                PopUpAtlas.ObjectPopupCharmKnigtLeft,
                new VFPosition(-146.5f, 95f, 0f)
            ),
            CreateTitleLabel(
                new VFPosition(0, 32, 0),
                new VFMessage(Message.StaminaRecoveredTitle.Message),
                false,
                40, 250, 22
            ),
            null,
            CreateBodyLabel(
                new VFPosition(0, -16, 0),
                new VFMessage(string.Format(Message.StaminaRecoveredBody.Message, SessionManager.UserStatus.Stamina, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
                40, 300, 18
            ),
            null,
            null,
            CreateCloseButton(
                new VFPosition(5, -156f, 0)
            )
        ).Create();
    }



    /// <summary>
    /// Shows the missing-appeal-information error. It has no close button, so its OK button, which
    /// also moves to the Start scene, is the only way out. All parts are placed higher, with the
    /// background at 156.
    /// </summary>
    public static void CreateErrorPopup() {
        CreatePanel(
            CreateMask(),
            CreateBackgroundSprite(
                PopUpAtlas.BgPopupSmall,
                new VFPosition(0f, 156f, 0f)
            ),
            CreateCautionIcon(
                new VFPosition(0f, 240f, 0f)
            ),
            CreateCharmObject(
                PopUpAtlas.ObjectPopupCharmKnigtLeft,
                new VFPosition(-146.5f, 251f, 0f)
            ),
            null,
            null,
            CreateBodyLabel(
                new VFPosition(0f, 155f, 0f),
                new VFMessage(Message.AppealInfoLackBody.Message),
                55, 300, 18
            ),
            CreatePositiveButton(
                PopUpAtlas.ButtonPopupOK,
                new VFPosition(0f, 80f, 0f),
                delegate{
                    Scene.Start.Move();
                }
            ),
            null,
            null
        ).Create();
    }



    /// <summary>
    /// Assembles the popup panel. Mask and background go straight onto the panel, while the caution
    /// icon, charm, labels and buttons become children of the background, so background must be
    /// non-null whenever any of them is passed. Null parts are skipped.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(
        VFGameObjectBuilder mask,
        VFGameObjectBuilder background,
        VFGameObjectBuilder cautionIcon = null,
        VFGameObjectBuilder charm = null,
        VFLabelBuilder title = null,
        VFLabelBuilder subtitle = null,
        VFLabelBuilder label = null,
        VFButtonBuilder positiveButton = null,
        Action callback = null,
        VFButtonBuilder closeButton = null
    ) {
        // Captured by the delegates below: a click on a wired button sets it false, and the
        // IsDestroy predicate turns that into true for the panel.
        bool isExist = true;

        Action destoryTargetPopup = delegate {
            isExist = false;
        };

        VFPanelBuilder panel = new VFPanelBuilder();
        // The panel takes its name and depth from PanelDepth.CommonPopup, while the parts inside
        // use the Depth values.
        panel.NameAndDepth = PanelDepth.CommonPopup;

        if (mask != null) {
            panel.Children.Add(mask);
        }

        if (background != null) {
            panel.Children.Add(background);
        }

        if (cautionIcon != null) {
            background.Children.Add(cautionIcon);
        }

        if (charm != null) {
            background.Children.Add(charm);
        }

        if (title != null) {
            background.Children.Add(title);
        }

        if (subtitle != null) {
            background.Children.Add(subtitle);
        }

        if (label != null) {
            background.Children.Add(label);
        }

        if (positiveButton != null) {
            // Subscribed after any action the factory already added, so the click both runs the
            // caller's action and marks the popup for removal.
            positiveButton.OnClick += destoryTargetPopup;
            background.Children.Add(positiveButton);
        }

        // Runs after the panel is destroyed, not on a click; unlike the button delegates it is
        // attached to the panel itself.
        if (callback != null) {
            panel.AfterDestroy += callback;
        }

        if (closeButton != null) {
            closeButton.OnClick += destoryTargetPopup;
            background.Children.Add(closeButton);
        }

        // Evaluated when the panel asks, so it reflects the flag at that moment: false until a
        // positive or close button has been clicked. A popup with neither button never reports
        // itself destroyed through this check.
        panel.IsDestroy += delegate {
            return (! isExist);
        };

        return panel;
    }



    /// <summary>
    /// Full-screen dimming layer: a sliced sprite, centred and sized to ScreenUtil's mask
    /// dimensions. It is a direct child of the panel and has no animation, unlike the background.
    /// </summary>
    private static VFGameObjectBuilder CreateMask() {
        return new VFGameObjectBuilder(){
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }



    /// <summary>
    /// Background from an atlas sprite with the popup animation; CreatePanel later adds the other
    /// parts as its children.
    /// </summary>
    private static VFGameObjectBuilder CreateBackgroundSprite(IVFSprite sprite, VFPosition position) {
        return new VFGameObjectBuilder(){
            NameAndDepth = Depth.Background,
            Sprite = sprite,
            Position = position,
            Animation = new PopupAnimation(),
        };
    }



    /// <summary>
    /// Background for the explanation popup. The builder starts with a bundled transparent texture,
    /// and once the GameObject exists, AddSetting replaces it with an image downloaded from the
    /// image server.
    /// </summary>
    private static VFGameObjectBuilder CreateBackgroundTexture(VFPosition position) {
        VFGameObjectBuilder gameObjectBuilder = new VFGameObjectBuilder(){
            NameAndDepth = Depth.Background,
            Texture = new VFTexture("TransparencyBG.png"),
            AddSetting = delegate(GameObject gameObject) {
                // For example, with SrcServer.Image set to a base path B, the request goes to
                // B/bg_appealtime_popup_explain.png.
                string url = string.Format("{0}/bg_appealtime_popup_explain.png", SrcServer.Image);
                UITexture uiTexture = gameObject.GetComponent<UITexture>();
                // Coroutines need a MonoBehaviour, so the download runs on the scene controller,
                // drawing into this object's UITexture.
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(url, uiTexture));
            },
            Position = position,
            Animation = new PopupAnimation(),
        };

        return gameObjectBuilder;
    }



    private static VFGameObjectBuilder CreateCautionIcon(VFPosition position) {
        return new VFGameObjectBuilder(){
            NameAndDepth = Depth.CautionIcon,
            Sprite = PopUpAtlas.IconCaution,
            Position = position,
        };
    }



    /// <summary>
    /// Charm ornament whose constructor action sets the widget pivot to Top, so the given position
    /// marks the sprite's top centre rather than its middle. CharmRightAnimation is used for both
    /// the left and right charm sprites.
    /// </summary>
    private static VFGameObjectBuilder CreateCharmObject(IVFSprite sprite, VFPosition position) {
        return new VFGameObjectBuilder((gameObject) => {
                UIWidget uiWidget = gameObject.GetComponent<UIWidget>();
                uiWidget.pivot = UIWidget.Pivot.Top;
            }
        ){
            NameAndDepth = Depth.Charm,
            Sprite = sprite,
            Position = position,
            Animation = new CharmRightAnimation(),
        };
    }



    /// <summary>
    /// Title text in the site colour, centred, at most two lines; each caller here overrides the
    /// fontSize default of 28.
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, bool isBold, int height, int width, int fontSize = 28) {
        VFLabelBuilder label = new VFLabelBuilder();
        label.NameAndDepth = Depth.Title;
        label.Position = position;
        // Bold is applied by wrapping the message in bold tags through StringUtil, not through a
        // font setting.
        if (isBold) {
            label.Message = StringUtil.AddBoldTags(message);
        }
        else {
            label.Message = message;
        }

        label.Height = height;
        label.Width = width;
        label.Font = ResourceFont.MainFont;
        label.FontSize = fontSize;
        label.MaxLine = 2;
        label.Alignment = NGUIText.Alignment.Center;
        label.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        return label;
    }



    /// <summary>
    /// Single-line subtitle in the site colour; the shortage popups pass sizes of 20 and 12.
    /// </summary>
    private static VFLabelBuilder CreateSubtitleLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20) {
        return new VFLabelBuilder(){
            NameAndDepth = Depth.Subtitle,
            Position = position,
            Message = message,
            Height = height,
            Width = width,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
        };
    }



    /// <summary>
    /// Body text in black, centred, up to two lines; used for the coin count, the recovery summary
    /// and the error message.
    /// </summary>
    private static VFLabelBuilder CreateBodyLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20) {
        return new VFLabelBuilder(){
            NameAndDepth = Depth.Label,
            Position = position,
            Message = message,
            Height = height,
            Width = width,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 2,
            Alignment = NGUIText.Alignment.Center,
            FontColor = Color.black,
        };
    }



    /// <summary>
    /// Positive button with sound effect SE_01. The optional action is subscribed here, ahead of
    /// the dismissal delegate CreatePanel adds.
    /// </summary>
    private static VFButtonBuilder CreatePositiveButton(IVFSprite sprite, VFPosition position, Action action = null) {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.PositiveButton;
        button.Sprite = sprite;
        button.Position = position;
        button.SE = ResourceSE.SE_01;

        if (action != null) {
            button.OnClick += action;
        }

        return button;
    }



    /// <summary>
    /// Close button with the shared close sprite and sound effect SE_02. The optional action is
    /// subscribed ahead of CreatePanel's dismissal delegate.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(VFPosition position, Action action = null) {
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.CloseButton;
        button.Sprite = PopUpAtlas.ButtonPopupClose;
        button.Position = position;
        button.SE = ResourceSE.SE_02;

        // Adds the pressed scale-up effect once the button's GameObject is built; the positive
        // button does not get this effect.
        button.AddSetting += delegate(GameObject gameObject) {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        if (action != null) {
            button.OnClick += action;
        }

        return button;
    }
}
