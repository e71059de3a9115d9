/*
 * Shows a small popup with three fixed text lines and a close button over a full-screen mask.
 * Create builds the panel at once. The class has no instance state and records nothing in
 * preferences. Closing clears a flag captured by the close lambda, the panel's IsDestroy condition
 * reads that flag, and the caller's callback runs from AfterDestroy.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

/// <summary>
/// 恋愛編タイトル画面の唯川至解放のポップアップ
/// </summary>
public static class LovePartYuikawaReleasePopupBuildHelper
{
    //画像
    private enum Depth
    {
        /// <summary>
        /// All three text labels share the Label value and are kept apart only by their vertical
        /// positions.
        /// </summary>
        Mask = 0,
        Background = 1,
        Label = 2,
        CheckButton = 3,
        CloseButton = 4,
    }

    /// <summary>
    /// ポップアップ表示
    /// </summary>
    public static void Create(System.Action afterClosePopup)
    {
        CreatePanel(afterClosePopup).Create();
    }

    /// <summary>
    /// パネルを生成
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(System.Action afterClosePopup)
    {
        // The flag is local to each call, so every popup opened through Create gets its own flag.
        bool isExist = true;

        System.Action close = () =>
        {
            isExist = false;
        };

        VFPanelBuilder vfPanelBuilder = new VFPanelBuilder();
        vfPanelBuilder.NameAndDepth = PanelDepth.MyPagePopup;

        vfPanelBuilder.Children.Add(CreateMask());
        vfPanelBuilder.Children.Add(CreateBackground(close));

        vfPanelBuilder.IsDestroy += () => !isExist;
        // afterClosePopup is called only once the panel has been destroyed.
        vfPanelBuilder.AfterDestroy += () => afterClosePopup();

        return vfPanelBuilder;
    }

    /// <summary>
    /// マスク生成
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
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
    private static VFGameObjectBuilder CreateBackground(System.Action close)
    {
        // The background uses the small popup sprite from MyPageAtlas, placed 36 units up.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = MyPageAtlas.MyPageSmallPopupBackground,
            Position = new VFPosition(2f, 36f, 0f),
            Animation = new PopupAnimation(),
            Children =
            {
                // 恋愛編タイトル ポップアップ解放案内(1/2) テキストラベルを生成
                CreateLoveSeasonNameLabel(),

                // 恋愛編エピソード名 テキストラベルを生成
                CreateEpisodeTypeNameLabel(),

                // 唯川至解放 ご案内文 テキストラベルを生成
                CreateReleaseMessageLabel(),

                // ×閉じるボタンを作成
                CreateCloseButton(close),
            }
        };
    }
    
    /// <summary>
    /// 恋愛編タイトル ポップアップ解放案内(1/2) テキストラベルを生成
    /// </summary>
    private static VFLabelBuilder CreateLoveSeasonNameLabel()
    {
        // The three labels step down by 25 units each, at y 63, 38 and 13. All are 250 wide, one
        // line high and drawn in the site color from SiteSettings.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(0f, 63f, 0f),
            Message = new VFMessage("恋愛編　唯川至", "Lovers Route  Itaru Yuikawa"),
            Height = 80,
            Width = 250,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
        };
    }

    /// <summary>
    /// 恋愛編エピソード名 テキストラベルを生成
    /// </summary>
    private static VFLabelBuilder CreateEpisodeTypeNameLabel()
    {
        // Same layout as the label above but 25 units lower, with its own fixed text pair.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(0f, 38f, 0f),
            Message = new VFMessage("恋愛編　志賀颯太郎", "Lovers Route  Sotaro Shiga"),
            Height = 80,
            Width = 250,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
        };
    }

    /// <summary>
    /// 唯川至解放 ご案内文 テキストラベルを生成
    /// </summary>
    private static VFLabelBuilder CreateReleaseMessageLabel()
    {
        // Uses the shared Message.Release text rather than a literal pair.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(0f, 13f, 0f),
            Message = Message.Release,
            Height = 80,
            Width = 250,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
        };
    }

    /// <summary>
    /// ×（閉じる）ボタンを生成
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(System.Action closeEvent)
    {
        VFButtonBuilder vfButtonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5f, -134f, 0f),
            SE = ResourceSE.SE_02,
        };

        // The effect method is added as a method group, so it receives the built button object
        // directly.
        vfButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // A tap only runs the close lambda. The caller's callback waits for AfterDestroy.
        vfButtonBuilder.OnClick += closeEvent;

        return vfButtonBuilder;
    }
}
