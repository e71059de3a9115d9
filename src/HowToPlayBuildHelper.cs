/*
 * Shows a modal how-to-play popup: a mask, plus a popup base that animates in and then receives a
 * web view loading the how-to-play page. Create disables the back key and clears IsDestroy. The
 * close button sets IsDestroy, which the panel polls to remove itself, and AfterDestroy clears the
 * flag so the popup can be opened again.
 */
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.WebView;

public class HowToPlayBuildHelper
{
    private enum Depth
    {
        Mask,
        Base,
        CloseButton,
    }

    /// <summary>
    /// These sizes go to the web view, not to the base sprite.
    /// </summary>
    private static float PopupWidth = 400;
    private static float PopupHeight = 615;
    
    private static bool IsDestroy { get; set; }

    public static void Create()
    {
        VFSceneManager.IsBackKeyEnabled = false;

        IsDestroy = false;

        CreateHowToPlayPanel().Create();
    }

    private static IVFPanelBuilder CreateHowToPlayPanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.HowToPlay;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateBaseBuilder());
        builder.IsDestroy += delegate { return IsDestroy; };
        builder.AfterDestroy += delegate { IsDestroy = false; };
        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight - (int)ScreenUtil.DisplayBottom,
            Width = ScreenUtil.MaskWidth,
            LocalPosition = new VFPosition(VFPositionType.Center),
        };
    }

    private static VFGameObjectBuilder CreateBaseBuilder()
    {
        // Filled by the builder's constructor callback once the base object exists, so
        // OnAnimationEnd can attach the web view to it. The web view is therefore created only
        // after the popup animation finishes.
        GameObject background = null;
        return new VFGameObjectBuilder((gameObject) => background = gameObject)
        {
            NameAndDepth = Depth.Base,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(0, 11),
            Children =
                {
                    CreateCloseButtonBuilder(),
                },
            Animation = new PopupAnimation(),
            OnAnimationEnd = delegate
                                 {
                                     CreateFaqWebViewBuilder().Create(background);
                                 },
        };
    }

    private static IVFGameObjectBuilder CreateFaqWebViewBuilder()
    {
        return new VFWebViewBuilder
        {
            Name = "WebView",
            LocalPosition = new VFPosition(0, 10),
            Url = WebCgi.StoryHowToPlay.Url,
            IsTransparent = true,
            UrlScheme = SiteSettings.UrlScheme,
            WebViewHeight = PopupHeight,
            WebViewWidth = PopupWidth,
            OnRetry = WebViewUtility.Retry,
        };
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -352);
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += delegate(GameObject gameObject)
                              {
                                  ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
                              };
        builder.OnClick = delegate
                          {
                              // Sets the flag the panel polls for removal, then restores the back
                              // key disabled by Create and the footer buttons.
                              IsDestroy = true;
                              VFSceneManager.IsBackKeyEnabled = true;
                              FooterBuildHelper.RevertFooterButtonsState();
                          };
        return builder;
    }
}
