/*
 * Opens the album popup: a mask, a background with a close button, and a grid of thumbnails added
 * later. CreatePanel starts an AlbumDao, and its callback lays out the thumbnails under
 * BackgroundGameObject, the object captured when the background is created. That object must
 * therefore exist when the callback runs. Cleared entries open the detail popup, which calls back
 * into AlbumStillSave to save a still.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

public static class StoryMapAlbumBuildHelper
{
    /// <summary>
    /// This is each column's horizontal offset from centre: even indices go to −86 and odd indices
    /// to +86.
    /// </summary>
    const float ThumbnailXOffset = 86;

    /// <summary>
    /// This is the parent for thumbnails, replaced each time a background object is created.
    /// Because it is static, a later popup overwrites it.
    /// </summary>
    static GameObject BackgroundGameObject;
    
    /**
     * Depth
     */
    private enum Depth
    {
        Mask,
        Background,
        CloseButton,
        Thumbnail
    }

    public static void Create()
    {
        CreatePanel().Create();
    }

    /// <summary>
    /// アルバムの静止画を保存する
    /// </summary>
    public static void AlbumStillSave(string downloadFileName)
    {
        StillSaveHelper.Save(new ResourceStill(downloadFileName, SrcServer.Album));
    }

    /// <summary>
    /// 保存完了
    /// </summary>
    private static void AlbumStillSaveCallback()
    {
        PopupBuildHelper.CreateCommonOKPopup(Message.StoryMapAlbumSaveComplete, null, null, PopUpAtlas.CommonMaskBackground);
    }

    private static void AlbumDaoCallback(IList<AlbumStillDto> thumbnailList)
    {
        CreateAlbumThumbnails(thumbnailList);
    }

    private static IVFPanelBuilder CreatePanel()
    {
        // The close action and IsDestroy share this local flag, so each popup has its own flag and
        // closes once its button sets it.
        bool isPanelDestroy = false;
        Action panelCloseAction = delegate
        {
            isPanelDestroy = true;
        };

        VFPanelBuilder builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.StoryMapAlbum,
            
            IsDestroy = () => isPanelDestroy,
            
            Children =
            {
                CreateMaskBuilder(),
                CreateAlbumBackgroundBuilder(panelCloseAction),
            }
        };

        // アルバムの静止画を作成
        AlbumDao albumDao = new AlbumDao(AlbumDaoCallback);
        albumDao.Execute();

        return builder;
    }
    
    private static IVFGameObjectBuilder CreateAlbumBackgroundBuilder(Action panelCloseAction)
    {
        return new VFGameObjectBuilder()
        {
            Sprite = StoryMapAtlas.AlbumBackground,
            LocalPosition = new VFPosition(0, 11, 0),
            NameAndDepth = Depth.Background,
            AddSetting = delegate(GameObject gameObject)
            {
                // アルバムの静止画追加先の取得
                BackgroundGameObject = gameObject;
            },

            Animation = new PopupAnimation(),

            Children =
            {
                CreateAlbumCloseButtonBuilder(panelCloseAction),
            }
        };
    }

    /// <summary>
    /// アルバム画面のCloseボタンBuilderを生成する
    /// </summary>
    /// <returns>アルバム画面のCloseボタンBuilder</returns>
    /// <param name="panelCloseAction">親画面を閉じるアクション</param>
    private static IVFGameObjectBuilder CreateAlbumCloseButtonBuilder(Action panelCloseAction)
    {
        return new VFButtonBuilder()
        {
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new VFPosition(0, -353, 0),
            NameAndDepth = Depth.CloseButton,
            SE = ResourceSE.SE_02,
            AddSetting = delegate(GameObject gameObject)
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = delegate()
            {
                panelCloseAction();
            },
        };
    }

    /// <summary>
    /// アルバムのサムネイルを作成
    /// </summary>
    private static void CreateAlbumThumbnails(IList<AlbumStillDto> thumbnailList)
    {
        // Lays thumbnails out two per row, moving down 180 after each odd index: i 0 at (−86,
        // 173), i 1 at (86, 173), i 2 at (−86, −7). An entry with no IconFileName is skipped but
        // still takes its slot, which leaves a gap.
        float number = 0;
        float height = 173;
        for(int i = 0; i < thumbnailList.Count; i++)
        {
            if (i % 2 == 0)
            {
                number = -ThumbnailXOffset;
            }
            else
            {
                number = ThumbnailXOffset;
            }
            AlbumStillDto dto = thumbnailList[i];

            // Web通信でファイルが来ている時のみ描画する
            if(!string.IsNullOrEmpty(dto.IconFileName))
            {
                IVFGameObjectBuilder builder = CreateAlbumThumbnailBuilder(dto, new VFPosition(number, height, 0));
                builder.Create(BackgroundGameObject);
            }

            // 行の切替
            if (i % 2 == 1)
            {
                height -= 180;
            }
        }
    }

    private static IVFGameObjectBuilder CreateAlbumThumbnailBuilder(AlbumStillDto dto, VFPosition thumbnailPosition)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        // Only cleared entries open the detail popup. Other entries get a click handler that does
        // nothing.
        bool isClickable = false;   // クリア済みはアルバム詳細に移動

        if(dto.ClearFlag)
        {
            isClickable = true;
        }
                
        builder.LocalPosition = thumbnailPosition;
        builder.NameAndDepth = Depth.Thumbnail;
        builder.Texture = new VFTexture("whiteBG.png");
        builder.Width = 125;
        builder.Height = 158;
        // whiteBG.png is a placeholder. Once the object exists, the image at the album server path
        // plus IconFileName is drawn into its UITexture by a coroutine on the scene controller.
        builder.AddSetting += delegate(GameObject gameObject)
        {
            // サムネイルの画像を読み込んで描画
            string thumbUrl = SrcServer.Album + "/" + dto.IconFileName;
            UITexture texture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(thumbUrl, texture));
        };
        builder.OnClick += delegate
        {
            if(isClickable)
            {
                StoryMapAlbumDetailBuildHelper.Create(dto);
            }
        };
        builder.SE = ResourceSE.SE_01;

        return builder;
    }
    
    /// <summary>
    /// マスクを生成する
    /// </summary>
    /// <returns>マスク</returns>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // A sliced mask sprite stretched to ScreenUtil's mask width and height.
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
