/*
 * Builds the popups of the help and settings menu: a sound settings popup with BGM and SE on/off
 * buttons, and three web-view popups for FAQ, how to play and inquiry, while name editing and
 * transfer are handed to other helpers. Each public method assembles a builder tree (panel,
 * full-screen mask, background, close button under the background) and then calls Create. The
 * static IsDestroy flag is cleared by CreatePanel, set by any close button, and read by the
 * panel's destroy delegate, which lets a close click remove the panel. Web-view popups turn the
 * back key off first, and their close button turns it back on.
 */
using LANNEZO.Core;
using LANNEZO.WebView;
using System;

public static class HelpAndSettingBuildHelper
{
    /// <summary>
    /// Values passed as NameAndDepth for the popup's parts, numbered from the mask at 0 up to the
    /// buttons at 8.
    /// </summary>
    private enum Depth
    {
        Mask = 0,
        PopupBackground = 1,
        Text = 2,
        OKButton = 3,
        CloseButton = 4,
        SetButton = 5,
        Charm = 6,
        WebView = 7,
        Button = 8,
    }

    /// <summary>
    /// One flag serves every panel built here: CreatePanel clears it, each close button sets it,
    /// and each panel's IsDestroy delegate reads its current value.
    /// </summary>
    private static bool IsDestroy = false;

    /// <summary>
    /// Position of the large web-view background; CloseButtonPosition is the default used when
    /// CreateCloseButton gets no position.
    /// </summary>
    private static VFPosition PopupPosition = new VFPosition(0f, 13f, 0f);
    private static VFPosition CloseButtonPosition = new VFPosition(5f, -352f, 0f);

    /// <summary>
    /// Size given to every web view, 400 wide by 615 high.
    /// </summary>
    private static float PopupWidth = 400f;
    private static float PopupHeight = 615f;

    public static void CreateNameEditPopup()
    {
        var helper = new NameSettingBuildHelper();
        helper.Create(false);
    }

    public static void CreateBgmSeSettingPopup()
    {
        // The sound popup gives its close button an explicit position instead of the default (5,
        // -352).
        var closeButton = CreateCloseButton(new VFPosition(0f, -112f, 0f));

        var created = CreatePanel(CreateBgmSeSettingBackground(400, 272), closeButton: closeButton);
        created.Create();
    }

    public static void CreateFaqWebViewPopup()
    {
        // The back key is turned off before the web-view popup opens. The popup's close button
        // sets it back to true.
        VFSceneManager.IsBackKeyEnabled = false;

        // The action is added to OnClick before the IsDestroy handler, so the back key is turned
        // on again in the same click that closes the popup.
        var closeButton = CreateCloseButton(action: () => VFSceneManager.IsBackKeyEnabled = true);

        var created = CreatePanel(CreateFaqWebViewBackgroundBuilder(), closeButton: closeButton);
        created.Create();
    }

    public static void CreateHowToPlayWebViewPopup()
    {
        VFSceneManager.IsBackKeyEnabled = false;

        var closeButton = CreateCloseButton(action: () => VFSceneManager.IsBackKeyEnabled = true);

        var created = CreatePanel(CreateHowToPlayWebViewBackgroundBuilder(), closeButton: closeButton);
        created.Create();
    }

    public static void CreateInquiryWebViewPopup()
    {
        VFSceneManager.IsBackKeyEnabled = false;

        var closeButton = CreateCloseButton(action: () => VFSceneManager.IsBackKeyEnabled = true);

        var created = CreatePanel(CreateInquiryWebViewBackgroundBuilder(), closeButton: closeButton);
        created.Create();
    }

    public static void CreateConfirmTransferIdPopup()
    {
        // 引き継ぎ受諾
        TrasferSelectionBuildHelper.Create();
    }

    /// <summary>
    /// Clears IsDestroy first, so a panel opened after an earlier one was closed does not start out
    /// marked for destruction.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder background, VFLabelBuilder title = null, VFButtonBuilder closeButton = null)
    {
        IsDestroy = false;
        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.PopupControl,
        };
        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(background);
		// The close button becomes a child of the background, not of the panel, so it is built
		// along with the background.
		background.Children.Add(closeButton);
        if(title != null)
        {
            builder.Children.Add(title);
        }
        // The lambda reads the static field each time it is called, not the value it had when the
        // panel was built.
        builder.IsDestroy += () => IsDestroy;
        return builder;
    }


    /// <summary>
    /// Full-screen mask at depth 0, its size taken from ScreenUtil's mask dimensions and drawn as a
    /// sliced sprite.
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = StorySeekGuideAtlas.Mask,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    /// With no colour given, the label uses SiteSettings.SiteColor converted by HexToColor; the
    /// font size defaults to 20, in a 400 by 200 box of up to 4 lines.
    /// </summary>
    private static VFLabelBuilder CreateCommonLabel(VFPosition position, IVFMessage message, UnityEngine.Color? cl = null, int fontSize = 20)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Text,
            LocalPosition = position,
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 4,
            FontColor = cl ?? SiteSettings.SiteColor.HexToColor(),
        };
    }

    /// <summary>
    /// Both arguments are optional: a null position falls back to CloseButtonPosition, and a null
    /// action adds no extra click handler.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(VFPosition position = null, Action action = null)
    {
        var closeButton = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = position ?? CloseButtonPosition,
            SE = ResourceSE.SE_02,
        };
        // The press effect is attached when the button object is set up, not on each click.
        closeButton.AddSetting += (obj) =>
        {
            ButtonUtility.PressedScaleUpEffect(obj);
        };
        if (action != null)
            closeButton.OnClick += action;
        closeButton.OnClick += () => IsDestroy = true;
        return closeButton;
    }

    /// <summary>
    /// Small 400 by 272 popup sprite at (0, 50); a title, when given, is added as its child.
    /// </summary>
    private static VFGameObjectBuilder CreateSmallBackground(VFLabelBuilder title = null)
    {
        var background = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PopupBackground,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0f, 50f, 0f),
            Height = 272,
            Width = 400,
            Animation = new PopupAnimation(),
        };
        if(title != null)
        {
            background.Children.Add(title);
        }
        return background;
    }

    /// <summary>
    /// Uses a texture rather than an atlas sprite as background and holds the four sound buttons
    /// plus the charm at (146.5, 140); the caller passes 400 by 272.
    /// </summary>
    private static VFGameObjectBuilder CreateBgmSeSettingBackground(int width, int height)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PopupBackground,
            Texture = HelpAndSettingTexture.BgBgms,
            Position = new VFPosition(0f, 50f, 0f),
            Height = height,
            Width = width,

            Animation = new PopupAnimation(),
            Children =
            {
                CreateBgmOnButtonBuilder(),
                CreateBgmOffButtonBuilder(),
                CreateSeOnButtonBuilder(),
                CreateSeOffButtonBuilder(),
                CreateRightCharmBuilder(new VFPosition(146.5f, 140f, 0f)),
            }
        };
    }

    /// <summary>
    /// The callback runs on the created object and sets its UIWidget pivot to Top, so the given
    /// position places the charm's top edge.
    /// </summary>
    private static IVFGameObjectBuilder CreateRightCharmBuilder(VFPosition position)
    {
        return new VFGameObjectBuilder((gameObject) =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
            Position = position,
            Animation = new CharmRightAnimation(),
        };
    }

    /// <summary>
    /// bgmFlag is a snapshot kept per button so UpdateSprite can tell when the setting changed.
    /// Example: with BGM on at build, this button shows ValidOnButton and is disabled; after the
    /// Off button sets BgmFlag false, the next UpdateSprite sees true != false, stores false,
    /// returns InvalidOnButton, and IsEnabled now turns true.
    /// </summary>
    private static IVFGameObjectBuilder CreateBgmOnButtonBuilder()
    {
        bool bgmFlag = UserPrefs.BgmFlag;
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.SetButton,
            Sprite = UserPrefs.BgmFlag ? HelpAndSettingAtlas.ValidOnButton : HelpAndSettingAtlas.InvalidOnButton,
            Position = new VFPosition(-56f, 73f, 0f),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.BgmFlag = true;
            },
            IsEnabled = () => !UserPrefs.BgmFlag,
            UpdateSprite = () =>
            {
                // Returning null means the sprite is left as it is while the flag is unchanged.
                if (bgmFlag == UserPrefs.BgmFlag) return null;
                bgmFlag = UserPrefs.BgmFlag;
                return UserPrefs.BgmFlag ? HelpAndSettingAtlas.ValidOnButton : HelpAndSettingAtlas.InvalidOnButton;
            },
			Disabled = UnityEngine.Color.white
        };
        builder.AddSetting += (obj) =>
        {
            ButtonUtility.PressedScaleUpEffect(obj);
        };
        return builder;
    }

    /// <summary>
    /// Mirror of the On button: enabled only while BGM is on, with the sprite pair reversed so
    /// exactly one of the two buttons reads as selected.
    /// </summary>
    private static IVFGameObjectBuilder CreateBgmOffButtonBuilder()
    {
        bool bgmFlag = UserPrefs.BgmFlag;
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.SetButton,
            Sprite = UserPrefs.BgmFlag ? HelpAndSettingAtlas.InvalidOffButton : HelpAndSettingAtlas.ValidOffButton,
            Position = new VFPosition(58f, 73f, 0f),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.BgmFlag = false;
            },
            IsEnabled = () => UserPrefs.BgmFlag,
            UpdateSprite = () =>
            {
                if (bgmFlag == UserPrefs.BgmFlag) return null;
                bgmFlag = UserPrefs.BgmFlag;
                return UserPrefs.BgmFlag ? HelpAndSettingAtlas.InvalidOffButton : HelpAndSettingAtlas.ValidOffButton;
            },
            Disabled = UnityEngine.Color.white
        };
        builder.AddSetting += (obj) =>
        {
            ButtonUtility.PressedScaleUpEffect(obj);
        };
        return builder;
    }

    /// <summary>
    /// Same scheme as the BGM On button, driven by UserPrefs.SeFlag and placed at y = -19 in the
    /// row below.
    /// </summary>
    private static IVFGameObjectBuilder CreateSeOnButtonBuilder()
    {
        bool seFlag = UserPrefs.SeFlag;
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.SetButton,
            Sprite = UserPrefs.SeFlag ? HelpAndSettingAtlas.ValidOnButton : HelpAndSettingAtlas.InvalidOnButton,
            Position = new VFPosition(-56f, -19f, 0f),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.SeFlag = true;
            },
            IsEnabled = () => !UserPrefs.SeFlag,
            UpdateSprite = () =>
            {
                if (seFlag == UserPrefs.SeFlag) return null;
                seFlag = UserPrefs.SeFlag;
                return UserPrefs.SeFlag ? HelpAndSettingAtlas.ValidOnButton : HelpAndSettingAtlas.InvalidOnButton;
            },
            Disabled = UnityEngine.Color.white
        };
        builder.AddSetting += (obj) =>
        {
            ButtonUtility.PressedScaleUpEffect(obj);
        };
        return builder;
    }

    /// <summary>
    /// SE counterpart of the BGM Off button: enabled only while SE is on.
    /// </summary>
    private static IVFGameObjectBuilder CreateSeOffButtonBuilder()
    {
        bool seFlag = UserPrefs.SeFlag;
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.SetButton,
            Sprite = UserPrefs.SeFlag ? HelpAndSettingAtlas.InvalidOffButton : HelpAndSettingAtlas.ValidOffButton,
            Position = new VFPosition(58f, -19f, 0f),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                UserPrefs.SeFlag = false;
            },
            IsEnabled = () => UserPrefs.SeFlag,
            UpdateSprite = () =>
            {
                if (seFlag == UserPrefs.SeFlag) return null;
                seFlag = UserPrefs.SeFlag;
                return UserPrefs.SeFlag ? HelpAndSettingAtlas.InvalidOffButton : HelpAndSettingAtlas.ValidOffButton;
            },
            Disabled = UnityEngine.Color.white
        };
        builder.AddSetting += (obj) =>
        {
            ButtonUtility.PressedScaleUpEffect(obj);
        };
        return builder;
    }

    /// <summary>
    /// The callback goes to the builder's constructor and receives the created background object;
    /// the large popup sprite sits at PopupPosition.
    /// </summary>
    private static VFGameObjectBuilder CommonWebViewPopupSetting(Action<UnityEngine.GameObject> callback)
    {
        return new VFGameObjectBuilder(callback)
        {
            NameAndDepth = Depth.PopupBackground,
            Sprite = PopUpAtlas.BgPopupLarge,
            Position = PopupPosition,
        };
    }

    /// <summary>
    /// The closure keeps the background object from the callback, and the web view is built only
    /// when the popup animation ends, as a child of that object.
    /// </summary>
    private static VFGameObjectBuilder CreateFaqWebViewBackgroundBuilder()
    {
        UnityEngine.GameObject background = null;

        var builder = CommonWebViewPopupSetting((obj) => background = obj);

        builder.Animation = new PopupAnimation();
        builder.OnAnimationEnd = () => CreateFaqWebViewBuilder().Create(background);

        return builder;
    }

    /// <summary>
    /// FAQ web view, 10 units above the background centre, transparent, sized by PopupWidth and
    /// PopupHeight, with WebViewUtility.Retry handling retries.
    /// </summary>
    private static IVFGameObjectBuilder CreateFaqWebViewBuilder()
    {
        var builder = new VFWebViewBuilder()
        {
            Name = "WebView",
            LocalPosition = new VFPosition(0f, 10f, 0f),
            Url = WebCgi.HelpAndFaq.Url,
            IsTransparent = true,
            UrlScheme = SiteSettings.UrlScheme,
            WebViewHeight = PopupHeight,
            WebViewWidth = PopupWidth,
        };
        builder.OnRetry += WebViewUtility.Retry;
        builder.OnReceivedMessage += (webViewOperation, dic, message) =>
        {
        };
        return builder;
    }

    private static VFGameObjectBuilder CreateHowToPlayWebViewBackgroundBuilder()
    {
        UnityEngine.GameObject background = null;

        var builder = CommonWebViewPopupSetting((obj) => background = obj);

        builder.Animation = new PopupAnimation();
        builder.OnAnimationEnd = () => CreateHowToPlayWebViewBuilder().Create(background);

        return builder;
    }

    /// <summary>
    /// Same settings as the FAQ web view except for the how-to-play URL.
    /// </summary>
    private static IVFGameObjectBuilder CreateHowToPlayWebViewBuilder()
    {
        var builder = new VFWebViewBuilder()
        {
            Name = "WebView",
            Url = WebCgi.HowToPlay.Url,
            LocalPosition = new VFPosition(0f, 10f, 0f),
            IsTransparent = true,
            UrlScheme = SiteSettings.UrlScheme,
            WebViewHeight = PopupHeight,
            WebViewWidth = PopupWidth,
        };
        builder.OnRetry += WebViewUtility.Retry;
        builder.OnReceivedMessage += (webViewOperation, dic, message) =>
        {
        };
        return builder;
    }

    private static VFGameObjectBuilder CreateInquiryWebViewBackgroundBuilder()
    {
        UnityEngine.GameObject background = null;

        var builder = CommonWebViewPopupSetting((obj) => background = obj);

        builder.Animation = new PopupAnimation();
        builder.OnAnimationEnd = () => CreateInquiryWebViewBuilder().Create(background);

        return builder;
    }

    /// <summary>
    /// Unlike the other two, this one loads UrlWithParams instead of Url.
    /// </summary>
    private static IVFGameObjectBuilder CreateInquiryWebViewBuilder()
    {
        var builder = new VFWebViewBuilder()
        {
            Name = "WebView",
            Url = WebCgi.Inquire.UrlWithParams,
            LocalPosition = new VFPosition(0f, 10f, 0f),
            IsTransparent = true,
            UrlScheme = SiteSettings.UrlScheme,
            WebViewHeight = PopupHeight,
            WebViewWidth = PopupWidth,
        };
        builder.OnRetry += WebViewUtility.Retry;
        builder.OnReceivedMessage += (webViewOperation, dic, message) =>
        {
        };
        return builder;
    }
}
