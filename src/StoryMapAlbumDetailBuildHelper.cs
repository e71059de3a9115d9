/*
 * Opens the detail popup for one album still: a mask, a background with a close button, and the
 * still itself, which is loaded from the album server after a short delay. Create stores the entry
 * in the static AlbumDto, which the still loader and the save confirmation read later, so opening
 * another detail popup replaces it. The save button is built only when CreateSaveStillButton runs,
 * which it does as the callback passed to the image draw. The button is parented to the background
 * held in DetailBackgroundGameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public static class StoryMapAlbumDetailBuildHelper
{
    static AlbumStillDto AlbumDto;

    /// <summary>
    /// Set when the detail background object is created. Because it is static, a later detail popup
    /// replaces it.
    /// </summary>
    static GameObject DetailBackgroundGameObject;

    /**
     * Depth
     */
    private enum Depth
    {
        Mask,
        Background,
        CloseButton,
        Still,
        StillSaveButton
    }

    public static void Create(AlbumStillDto dto)
    {
        AlbumDto = dto;
        CreatePanel().Create();
    }

    private static IVFPanelBuilder CreatePanel()
    {
        // Each popup gets its own close flag; the close button sets it and IsDestroy returns it.
        bool isPanelDestroy = false;
        Action panelCloseAction = delegate
        {
            isPanelDestroy = true;
        };

        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.StoryMapAlbumDetail,

            IsDestroy = () => isPanelDestroy,

            Children =
            {
                CreateMaskBuilder(),
                CreateAlbumBackgroundBuilder(panelCloseAction),
                CreateAlbumStillBuilder(),
            }
        };
    }

    private static IVFGameObjectBuilder CreateAlbumBackgroundBuilder(Action panelCloseAction)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.Texture = StoryMapTexture.AlbumDetailBackground;
        builder.LocalPosition = new VFPosition(0, 11, 0);
        builder.NameAndDepth = Depth.Background;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            // 保存ボタンの追加先の取得
            DetailBackgroundGameObject = gameObject;
        };
        builder.Animation = new PopupAnimation();
        builder.Children.Add(CreateAlbumCloseButtonBuilder(panelCloseAction));

        return builder;
    }

    /// <summary>
    /// 静止画保存ボタンBuilderを生成する
    /// </summary>
    private static IVFGameObjectBuilder CreateSaveStillButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.Texture = StoryMapTexture.AlbumSaveIllustButton;
        builder.LocalPosition = new VFPosition(0, -285, 0);
        builder.NameAndDepth = Depth.StillSaveButton;
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // The Yes callback reads AlbumDto when it runs, so it saves whichever entry is stored at
        // that moment. The other callbacks are null.
        builder.OnClick += delegate
        {
            PopupBuildHelper.CreateCommonYesNoPopup(Message.StoryMapAlbumSaveConfirm, PopUpAtlas.ButtonPopupYes, PopUpAtlas.ButtonPopupNO, delegate
            {
                StoryMapAlbumBuildHelper.AlbumStillSave(AlbumDto.DownloadFileName);
            }, null, null);
        };

        return builder;
    }

    /// <summary>
    /// アルバム詳細画面のCloseボタンBuilderを生成する
    /// </summary>
    /// <param name="panelCloseAction">親画面を閉じるアクション</param>
    private static IVFGameObjectBuilder CreateAlbumCloseButtonBuilder(Action panelCloseAction)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.LocalPosition = new VFPosition(0, -353, 0);
        builder.NameAndDepth = Depth.CloseButton;
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick = delegate()
        {
            panelCloseAction();
        };

        return builder;
    }

    /// <summary>
    /// アルバムの静止画Builderを生成する
    /// </summary>
    private static IVFGameObjectBuilder CreateAlbumStillBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.LocalPosition = new VFPosition(0, 39, 0);
        builder.NameAndDepth = Depth.Still;
        builder.Texture = new VFTexture("whiteBG.png");
        // Starts at 0×0 with a placeholder texture. The later draw call is given 555 and 333 as
        // width and height.
        builder.Width = 0;
        builder.Height = 0;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            string imageUrl = SrcServer.Album + "/" + AlbumDto.DownloadFileName;
            UITexture texture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(waitDrawImage(imageUrl, texture));
        };

        return builder;
    }

    private static void CreateSaveStillButton()
    {
        // Attaches the save button under the captured background, so that background must have
        // been created first.
        CreateSaveStillButtonBuilder().Create(DetailBackgroundGameObject);
    }

    private static IEnumerator waitDrawImage(string imageUrl, UITexture texture)
    {
        // Waits 0.3 s before starting the download-and-draw coroutine on the scene controller.
        yield return new WaitForSeconds(0.3f);
        // 描画が終わったら保存ボタンを表示する
        VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(imageUrl, texture, CreateSaveStillButton, 555, 333));
    }

    /// <summary>
    /// マスクを生成する
    /// </summary>
    /// <returns>マスク</returns>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),

            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }
}
