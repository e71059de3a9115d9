/*
 * Builds and shows a modal popup made of a full-screen mask and a large background sprite that
 * carries a downloaded campaign image and a close button. Create asks CreatePanelBuilder for a
 * panel builder and builds it at once, with the mask and background builders as its children. A
 * local flag captured by closures links the close button to the panel. Pressing the button runs
 * the optional callback, then clears the flag, and from then on the panel's IsDestroy condition
 * reports true.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

/// <summary>
/// 疑惑選択肢ポップアップ
/// </summary>
public class DoubtSelectPopup : IMyPagePopup 
{
    /// <summary>
    ///     画像
    /// </summary>
    enum Depth
    {
        /// <summary>
        ///     マスク
        /// </summary>
        Mask = 0,
        /// <summary>
        ///     背景（コマンドウィンドウ）
        /// </summary>
        Background = 1,
        /// <summary>
        ///     主人公の背景（キャンペーンイメージ画像）
        /// </summary>
        LeadPopupBackground = 2,
        /// <summary>
        ///     ×ボタン
        /// </summary>
        CloseButton = 3,
    }

    public void Create(Action afterClosePopup = null)
    {
        // afterClosePopup may be null. It is passed down to the close button, which skips it in
        // that case.
        CreatePanelBuilder(afterClosePopup).Create();
    }

    /// <summary>
    /// パネルビルダーを生成
    /// </summary>
    private IVFGameObjectBuilder CreatePanelBuilder(Action afterClosePopup = null)
    {
        // isExist belongs to this method's scope, but both the close lambda and the IsDestroy
        // lambda capture it, so the two share one variable for the popup's lifetime.
        bool isExist = true;

        Action close = () =>
            {
                isExist = false;
            };

        VFPanelBuilder vfPanelBuilder = new VFPanelBuilder();
        vfPanelBuilder.NameAndDepth = PanelDepth.MyPagePopup;

        vfPanelBuilder.Children.Add(this.CreateMask());
        vfPanelBuilder.Children.Add(this.CreateBackground(close, afterClosePopup));

        // Returns true only after close has set isExist to false. Until then the panel reports
        // that it should stay.
        vfPanelBuilder.IsDestroy += () => !isExist;

        return vfPanelBuilder;
    }

    /// <summary>
    /// マスク生成
    /// </summary>
    private VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    /// <summary>
    /// 背景のパネルを生成
    /// </summary>
    private VFGameObjectBuilder CreateBackground(Action close, Action afterClosePopup = null)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0f, 16f, 0f),
            Sprite = PopUpAtlas.BgPopupLarge,
            Animation = new PopupAnimation(),
            Children =
            {
                // キャンペーン背景を生成
                this.CreateCampaignBackground(),

                // ×閉じるボタンを作成
                this.CreateCloseButton(close, afterClosePopup),
            }
        };
    }


    /// <summary>
    /// キャンペーンの背景画像を生成
    /// </summary>
    private VFGameObjectBuilder CreateCampaignBackground()
    {
        VFGameObjectBuilder vfGameObjectBuilder = new VFGameObjectBuilder();

        vfGameObjectBuilder.NameAndDepth = Depth.LeadPopupBackground;
        vfGameObjectBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
        // This texture is set when the object is built. The server image is handled later, by the
        // coroutine started in AddSetting.
        vfGameObjectBuilder.Texture = new VFTexture("TransparencyBG.png");
        vfGameObjectBuilder.AddSetting += (GameObject gameObject) =>
        {
            // The path joins the base from SrcServer.Image with a fixed file name, so every
            // instance of this popup asks for the same picture.
            string filePath = SrcServer.Image + "/bg_doubt_select_popup_base.png";
            UITexture texture = gameObject.GetComponent<UITexture>();
            // The coroutine is started on the scene controller and is given the path and the
            // UITexture component of the object just created.
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(filePath, texture));
        };

        return vfGameObjectBuilder;
    }

    /// <summary>
    /// ×（閉じる）ボタンを生成
    /// </summary>
    private VFButtonBuilder CreateCloseButton(Action close, Action afterClosePopup = null)
    {
        VFButtonBuilder vfButtonBuilder = new VFButtonBuilder();

        vfButtonBuilder.NameAndDepth = Depth.CloseButton;
        vfButtonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
        vfButtonBuilder.LocalPosition = new VFPosition(5f, -367f, 0f);
        vfButtonBuilder.SE = ResourceSE.SE_02;
        vfButtonBuilder.AddSetting += (GameObject gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        vfButtonBuilder.OnClick += () =>
        {
            // The callback runs before close, so it still sees the popup marked as existing. A
            // null callback is skipped and only close runs.
            if (afterClosePopup != null)
            {
                afterClosePopup();
            }
            close();
        };

        return vfButtonBuilder;
    }

}
