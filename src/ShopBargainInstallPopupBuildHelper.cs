/*
 * Builds a modal popup that lets a user page through an incentive campaign's install images in a
 * horizontal scroll view, with a row of dots marking the current page, the advertised app's icon
 * and name, an install button and a close button. Create stores the campaign data and both
 * callbacks in static fields and then builds the panel, and the builder closures read those fields
 * later, so a second Create overwrites them for any popup still open. When the scroll view centers
 * a child, AfterDragFlickBanner parses its index from the child's name into CurrentBanner, and
 * each dot's UpdateSprite compares against it to switch between pink and gray. Images and the icon
 * load asynchronously over a white placeholder.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using LANNEZO.Core;

public static class ShopBargainInstallPopupBuildHelper
{
    enum Depth
    {
        Mask, Background, CloseButton, InstallButton, InstallAppliLine, InstallAppliIcon, InstallAppliName, InstallImages,
        CarouseImageBase, CarouseImage
    }

    enum Status
    {
        Right, Center, Left
    }

    enum GuideColor
    {
        Pink, Gray
    }

    /** Resources. */
    static VFTexture InstallTexture;

    /** Data-Objects. */
    static IncentiveCampaignDto Incentivedto;

    /** Events. */
    static Action GotoAppliStoreAction;
    static Action MovieCompleteAction;

    /// <summary>
    /// Index, in list order, of the install image currently centered in the scroll view; the
    /// carousel dots read it.
    /// </summary>
    private static int CurrentBanner;

    /// <summary>
    /// Shared Y for the scroll view and every image, so images stay aligned with the view.
    /// </summary>
    private static float ImagePositionY = 62;

    /// <summary>
    /// Both fields are assigned only when the scroll view's AddSetting runs.
    /// </summary>
    private static GameObject ScrollObject;
    private static UICenterOnChild CenterOnChild;

    public static void Create(IncentiveCampaignDto dto, Action gotoAppliStore, Action movieComplete)
    {
        // Reset so that a new popup highlights its first dot, not the page centered in an earlier
        // popup.
        CurrentBanner = 0;
        Incentivedto = dto;
        GotoAppliStoreAction = gotoAppliStore;
        MovieCompleteAction = movieComplete;
        CreatePanel().Create();
    }

    private static IVFPanelBuilder CreatePanel()
    {
        // The close action sets this captured flag and IsDestroy reports it to the panel builder.
        var isPanelDestroy = false;
        Action closeAction = () => { isPanelDestroy = true; };
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.ShopBargainInstallPopup,
            IsDestroy = () => isPanelDestroy,
            Children = { CreateMaskBuilder(), CreateBackgroundBuilder(closeAction), }
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder(Action closeAction)
    {
        return new VFGameObjectBuilder
        {
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(+0, -0, 0),
            NameAndDepth = Depth.Background,
            Animation = new PopupAnimation(),
            Children = {
                CreateHorizontalScrollBuilder(),
                CreateInstallButtonBuilder(),
                CreateCarouselImagesBaseBuilder(),
                CreateAppliIconLineBuilder(),
                CreateAppliIconBuilder(),
                CreateAppliNameBuilder(),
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
            OnClick = () =>
            {
                // The panel is marked for destruction before the movie-complete callback runs;
                // MovieCompleteAction must be non-null, or invoking it throws.
                panelCloseAction();
                MovieCompleteAction();
            },
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateInstallButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            Sprite = ShopAtlas.ButtonInstall,
            LocalPosition = new VFPosition(0, -278, 0),
            SE = ResourceSE.SE_01,
            NameAndDepth = Depth.InstallButton,
            OnClick = () =>
            {
                // The campaign id is written to the session before the callback runs, so it is
                // already set while GotoAppliStoreAction executes.
                SessionManager.Shop.CampaignId = Incentivedto.IncentiveCampaignId;
                GotoAppliStoreAction();
            },
        };
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        return builder;
    }

    private static IVFPanelBuilder CreateHorizontalScrollBuilder()
    {
        var builder = new VFScrollViewBuilder();

        builder.NameAndDepth = (PanelDepth.ShopBargainInstallScroll);
        // The 400 by 440 view shows one 330 by 440 image at a time; images are spaced 350 apart.
        builder.Height = 440;
        builder.Position = new VFPosition(0, ImagePositionY, 0);
        builder.LocalPosition = new VFPosition(0, ImagePositionY, 0);
        builder.Width = 400;
        builder.Movement = UIScrollView.Movement.Horizontal;
        // With a single 330-wide image in the 400-wide view, the content fits and dragging is
        // disabled.
        builder.DisableDragIfFits = true;
        builder.DragEffect = UIScrollView.DragEffect.MomentumAndSpring;
        builder.AddSetting += gameObject => {

            ScrollObject = gameObject;
            CenterOnChild = gameObject.AddComponent<UICenterOnChild>();
            // Each time a child is centered after a drag or flick, onCenter hands that child's
            // GameObject to AfterDragFlickBanner.
            CenterOnChild.onCenter = AfterDragFlickBanner;
        };

        float positionX = 0;
        int index = 0;

        foreach (IncentiveCampaignInstallDto dto in Incentivedto.InstallImageList)
        {
            // X comes from SortNumber, not list order: SortNumber 1 gives 0, 2 gives 350 and 3
            // gives 700. The index, by contrast, follows list order and becomes the name suffix,
            // so dot order matches on-screen order only when the list is in SortNumber order.
            positionX = (dto.SortNumber - 1) * 350;

            builder.Children.Add(CreateInstallImagesBuilder(dto.InstallImages, new VFPosition(positionX, ImagePositionY, 0), index));
            index++;
        }
        return builder;
    }

    private static void AfterDragFlickBanner(GameObject gameObject)
    {
        // For example, "InstallImages2" with "InstallImages" removed leaves "2", so CurrentBanner
        // becomes 2. int.Parse throws on any other suffix, so the only children the scroll view
        // may center are ones named by CreateInstallImagesBuilder.
        CurrentBanner = int.Parse(gameObject.name.Replace(Depth.InstallImages.ToString(), string.Empty));
    }

    private static IVFGameObjectBuilder CreateInstallImagesBuilder(string imageName, VFPosition position, int index)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.InstallImages,
            Name = Depth.InstallImages.ToString() + index.ToString(),
            Texture = new VFTexture("whiteBG.png"),
            Width = 330,
            Height = 440,
            Position = position,
        };
        builder.AddSetting += gameObject =>
        {
            // The white placeholder stays visible until the download from the incentive server
            // completes. The coroutine runs on the scene controller because a static class has no
            // MonoBehaviour of its own.
            var bannerImageUrl = String.Format("{0}/{1}", SrcServer.Incentive, imageName);
            var uiTexture = gameObject.GetComponent<UITexture>();

            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(bannerImageUrl, uiTexture));
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateCarouselImagesBaseBuilder()
    {
        // The base is 16 units wide per image and shifts 1 unit right per image; for 3 images it
        // is 48 wide at X 3, with its left pivot keeping the left edge fixed.
        int count = Incentivedto.InstallImageList.Count;
        int denominator = 16;
        int totalWidth = denominator * count;

        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CarouseImageBase,
            Width = totalWidth,
            Height = 22,
            Position = new VFPosition(1 * count, -173, 0),
        };
        builder.AddSetting += gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Left;
        };

        // The first dot lands at -25, then -10, 5 and so on, 15 apart; each dot is 10 wide,
        // leaving a 5-unit gap.
        float positionX = -40;
        for (int index = 0; index < count; index++)
        {
            positionX = positionX + 15;

            builder.Children.Add(CreateCarouselImagesBuilder(new VFPosition(positionX, -173, 0), index));
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateCarouselImagesBuilder(VFPosition position, int index)
    {
        // Per-dot captured state that starts as Gray to match the initial sprite. UpdateSprite
        // returns a sprite only when the dot must change and null otherwise.
        var nowcolor = GuideColor.Gray;

        var builder = new VFGameObjectBuilder
        {
            Sprite = ShopAtlas.ObjectCarouselGray,
            NameAndDepth = Depth.CarouseImage,
            Name = Depth.CarouseImageBase.ToString() + index.ToString(),
            Width = 10,
            Height = 10,
            Position = position,
        };
        builder.AddSetting += gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Left;
        };

        builder.UpdateSprite += () =>
        {
            // When CurrentBanner moves from 0 to 1, dot 0 returns the gray sprite, dot 1 returns
            // the pink one and every other dot returns null. On the first evaluation after Create,
            // dot 0 turns pink.
            if (CurrentBanner == index)
            {
                if (nowcolor == GuideColor.Pink)
                {
                    return null;
                }

                nowcolor = GuideColor.Pink;
                return ShopAtlas.ObjectCarouselPink;
            }
            else
            {
                if (nowcolor == GuideColor.Gray)
                {
                    return null;
                }

                nowcolor = GuideColor.Gray;
                return ShopAtlas.ObjectCarouselGray;
            }
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateAppliIconLineBuilder()
    {
        return new VFGameObjectBuilder
        {
            Sprite = ShopAtlas.ObjectLine,
            NameAndDepth = Depth.InstallAppliLine,
            Width = 323,
            Height = 60,
            Position = new VFPosition(-2, -215, 0),
        };
    }

    /// <summary>
    /// The icon sits at the left of the row at Y -215, on the same line as the line sprite and the
    /// name label; it downloads the same way as the banners.
    /// </summary>
    private static IVFGameObjectBuilder CreateAppliIconBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.InstallAppliIcon,
            Texture = new VFTexture("whiteBG.png"),
            Width = 50,
            Height = 50,
            Position = new VFPosition(-122, -215, 0),
        };
        builder.AddSetting += gameObject =>
        {
            var imageUrl = String.Format("{0}/{1}", SrcServer.Incentive, Incentivedto.InstallAppliIcon);
            var uiTexture = gameObject.GetComponent<UITexture>();

            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(imageUrl, uiTexture));
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateAppliNameBuilder()
    {
        // The left-aligned name starts right of the icon, and ShrinkContent keeps long names
        // within 300 units.
        return new VFLabelBuilder
        {
            Position = new VFPosition(64, -215, 0),
            NameAndDepth = Depth.InstallAppliName,
            Message = new VFMessage(Incentivedto.InstallAppliName),
            Font = ResourceFont.MainFont,
            FontSize = 22,
            Width = 300,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    /// <summary>
    /// Sized to the screen by ScreenUtil so that it covers everything behind the popup.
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

/// <summary>
/// After half a second, disables the UIScrollView on ScrollObject; ScrollObject must already be set
/// by the scroll view's AddSetting, or this throws.
/// </summary>
private static IEnumerator LockScrollView()
{
    yield return new WaitForSeconds(0.5f);    
    ScrollObject.GetComponent<UIScrollView>().enabled = false;
}

}
