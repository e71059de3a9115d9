/*
 * Shows a popup that holds a character detail image downloaded from the image server, on top of a
 * full-screen mask. Create stores the requested texture in a static field and builds the panel.
 * Each panel gets its own local close flag, which the close button sets through a captured action.
 * During tutorial step TL00, closing the popup also advances the tutorial to its next arrow.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapLovePartCharDetailBuildHelper
{
    /// <summary>
    /// Holds the texture from the last Create call. The detail image reads it when its GameObject
    /// is set up.
    /// </summary>
    private static DlTexture Texture;

    private static UIScrollView ScrollView;

    public static void Create(DlTexture texture)
    {
        Texture = texture;
        CreatePanel().Create();
    }

    private static IVFPanelBuilder CreatePanel()
    {
        // This flag is local to each panel, so closing one popup affects only that panel.
        bool isPanelDestroy = false;
        Action panelCloseAction = () =>
        {
            isPanelDestroy = true;
        };

        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StoryMapAlbum,
            IsDestroy = () => { return isPanelDestroy; },
            Children = { CreateMaskBuilder(), CreateBackgroundBuilder(panelCloseAction) }
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder(Action panelCloseAction)
    {
        var builder = new VFGameObjectBuilder
        {
            Sprite = StoryMapAtlas.CharDetailBackground,
            NameAndDepth = Depth.Background,
            Position = new VFPosition(-2f, 0, 0),
            Children = { CreateCharaDetailBuilder(), CreateCloseButtonBuilder(panelCloseAction) },
            Animation = new PopupAnimation()
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action panelCloseAction)
    {
        var builder = new VFButtonBuilder
        {
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(0, -353, 0),
            NameAndDepth = Depth.CloseButton,
            SE = ResourceSE.SE_02,
            OnClick = () =>
            {
                // During tutorial step TL00, the next tutorial arrow is set before the popup
                // closes.
                if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TL00)
                {
                    StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TL00Arrow1);
                }
                panelCloseAction();
            }
        };
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateCharaDetailBuilder()
    {
        // A 400×620 white texture acts as a placeholder until the downloaded image replaces it.
        var builder = new VFGameObjectBuilder
        {
            Position = new VFPosition(-4, 0, 0 ),
            NameAndDepth = Depth.DetailTexture,
            Texture = new VFTexture("whiteBG.png"),
            Height = 620,
            Width = 400
        };
        builder.AddSetting += gameObject =>
        {
            // The URL is the image server base, a slash, then the file name of the stored texture.
            // The download runs as a coroutine on the scene controller.
            string passName = SrcServer.Image + "/" + Texture.FileName;
            var imageTexture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(passName,imageTexture));
        };

        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Covers the screen with a sliced mask sprite sized from ScreenUtil, under the popup.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }

    private enum Depth
    {
        Mask,
        Background,
        CloseButton,
        DetailTexture,
    }
}
