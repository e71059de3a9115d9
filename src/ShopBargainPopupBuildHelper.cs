/*
 * Builds a single-page popup for an incentive campaign, showing a downloaded app detail image, a
 * title, a subject line in the site colour, a body text, an install button and a close button.
 * Create stores the campaign data and the store callback in static fields and then builds the
 * panel. On install, the button records the campaign id in the session and then calls the store
 * callback either at once, for conversion point ids 1, 7 and 8, or from the completion callback of
 * an IncentiveCampaignActivationDao run.
 */
using UnityEngine;
using System;

using LANNEZO.Core;

public static class ShopBargainPopupBuildHelper
{
    enum Depth
    {
        Mask, Background, CloseButton, InstallButton, DetailTexture, DetailTitle, InsentiveTitle
    }

    /** Resources. */
    static VFTexture DetailTexture;

    /** Data-Objects. */
    static IncentiveCampaignDto Incentivedto;

    /** Events. */
    static Action GotoAppliStoreAction;

    public static void Create(IncentiveCampaignDto dto, Action gotoAppliStore)
    {
        Incentivedto = dto;
        GotoAppliStoreAction = gotoAppliStore;
        CreatePanel().Create();
    }

    private static IVFPanelBuilder CreatePanel()
    {
        var isPanelDestroy = false;
        // The close button sets this captured flag, and IsDestroy returning true lets the panel
        // builder remove the popup.
        Action closeAction = () => { isPanelDestroy = true; };
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StoryMapAlbumDetail,
            IsDestroy = () => isPanelDestroy,
            Children = { CreateMaskBuilder(), CreateBackgroundBuilder(closeAction), }
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder(Action closeAction)
    {
        return new VFGameObjectBuilder
        {
            Texture = ShopTexture.PromotionPopupBackground,
            LocalPosition = new VFPosition(+0, -9, 0),
            NameAndDepth = Depth.Background,
            Animation = new PopupAnimation(),
            Children = {
                CreateAppDetailImageBuilder(Incentivedto.AppliDetailFileName), 
                CreateInstallButtonBuilder(Incentivedto),
                CreateDetailTitleBuilder(Incentivedto.AppliDetailTitle),
                CreateTitleLabel(Incentivedto.Subject), 
                CreateDetailCommentBuilder(Incentivedto.Body), 
                CreateCloseButtonBuilder(closeAction),
            }
        };
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action panelCloseAction)
    {
        var builder = new VFButtonBuilder
        {
            Sprite = PopUpAtlas.ButtonPopupClose,
            SE = ResourceSE.SE_02,
            Position = new VFPosition(0, -378, 0),
            NameAndDepth = Depth.CloseButton,
            OnClick = () => panelCloseAction()
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateInstallButtonBuilder(IncentiveCampaignDto dto)
    {
        var builder = new VFButtonBuilder
        {
            Sprite = ShopAtlas.ButtonBargainPopupInstall,
            LocalPosition = new VFPosition(0, -278, 0),
            SE = ResourceSE.SE_01,
            NameAndDepth = Depth.InstallButton,
            OnClick = () =>
            {
                SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;

                // Only these three ids skip the activation call; any other id delays navigation
                // until the DAO invokes its callback.
                if (dto.IncentiveConversionPointId == 1 || dto.IncentiveConversionPointId == 7 || dto.IncentiveConversionPointId == 8)
                {
                    GotoAppliStoreAction();
                }
                else
                {
                    //ここでコンバージョンポイントを通す
                    var dao = new IncentiveCampaignActivationDao((ret) => GotoAppliStoreAction());
                    dao.Execute();
                }
            },
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateAppDetailImageBuilder(string imageName)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.DetailTexture,
            Texture = new VFTexture("whiteBG.png"),
            Width = 380,
            Height = 350,
            Position = new VFPosition(0, 45, 0),
        };
        builder.AddSetting += gameObject =>
        {
            // The white placeholder shows until the image downloads from the incentive server, and
            // the coroutine runs on the scene controller.
            var bannerImageUrl = String.Format("{0}/{1}", SrcServer.Incentive, imageName);
            var uiTexture = gameObject.GetComponent<UITexture>();

            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(bannerImageUrl, uiTexture));
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateDetailTitleBuilder(string titleText)
    {
        return new VFLabelBuilder
        {
            Position = new VFPosition(43, 267, 0),
            NameAndDepth = Depth.DetailTitle,
            Message = new VFMessage(titleText),
            Font = ResourceFont.MainFont,
            FontSize = 22,
            Width = 300,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private static IVFGameObjectBuilder CreateTitleLabel(string title)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.InsentiveTitle,
            LocalPosition = new VFPosition(0, -165, 0),
            Font = ResourceFont.MainFont,
            FontSize = 20,
            Width = 300,
            Message = new VFMessage("[b]" + title),
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    /// <summary>
    /// The body is held to a centered 250 by 50 box, and ShrinkContent scales long text down to
    /// fit.
    /// </summary>
    private static IVFGameObjectBuilder CreateDetailCommentBuilder(string commentText)
    {
        return new VFLabelBuilder
        {
            LocalPosition = new VFPosition(0, -205, 0),
            NameAndDepth = Depth.DetailTitle,
            Message = new VFMessage(commentText),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Width = 250,
            Height = 50,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    /// <summary>
    /// A full-screen mask sized by ScreenUtil, listed first among the panel's children.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

}
