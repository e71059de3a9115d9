/*
 * Builds and shows a popup that displays a caller-supplied texture over a full-screen mask, with a
 * close button. Create builds the panel tree and creates it at once. The panel's destroy check
 * reads a local flag that only the close button's click handler sets, so the popup stays until
 * that button is clicked. The background holds the texture and the button as children, so both are
 * placed relative to it.
 */
using System;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// イベントリザルトランクビルド
/// </summary>
public static class EventEndRankBuildHelper
{

    // ==========================================================================
    //  パブリック呼び出しメソッド
    // ==========================================================================

    /// <summary>
    /// 画面を表示
    /// </summary>
    public static void Create(IVFTexture texture)
    {

        CreatePanelBuilder(texture).Create();
    }

    // ==========================================================================
    //  メソッド
    // ==========================================================================

    /// <summary>
    /// ランクパネルビルダーを作成
    /// </summary>
    /// <param name="texture">ランク画像.</param>
    private static IVFGameObjectBuilder CreatePanelBuilder(IVFTexture texture)
    {
        // Captured by both lambdas below, it is the only link between the button click and the
        // panel's destroy check.
        bool isExist = false;
        Action close = () => {
            isExist = true;
        };

        VFPanelBuilder panelBuilder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.CommonPopup,
            Children = {
                CreateMask(),
                CreateBackground(close, texture),
            },
        };
        panelBuilder.IsDestroy += () => {
            return isExist;
        };

        return panelBuilder;
    }

    /// <summary>
    /// グレーアウトのビルダーを作成
    /// </summary>
    private static VFGameObjectBuilder CreateMask()
    {
        VFGameObjectBuilder maskBuilder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
        return maskBuilder;
    }

    /// <summary>
    /// ポップアップウィンドウを作成
    /// </summary>
    private static VFGameObjectBuilder CreateBackground(Action close, IVFTexture texture)
    {
        VFGameObjectBuilder backBuilder = new VFGameObjectBuilder();
        backBuilder.Sprite = PopUpAtlas.BgPopupLarge;
        backBuilder.NameAndDepth = Depth.Background;
        backBuilder.LocalPosition = new VFPosition(0, 16, 0);
        backBuilder.Animation = new PopupAnimation();
        // The image is added before the close button, and both positions are offsets from this
        // background, which itself sits 16 units above centre.
        backBuilder.Children.Add(CreateRankBackground(texture));
        backBuilder.Children.Add(CreateCloseButton(close));
        return backBuilder;
    }


    /// <summary>
    /// ランク画像を作成
    /// </summary>
    private static VFGameObjectBuilder CreateRankBackground(IVFTexture texture)
    {
        VFGameObjectBuilder backBuilder = new VFGameObjectBuilder();
        backBuilder.NameAndDepth = Depth.EventRank;
        backBuilder.LocalPosition = new VFPosition(0, 0, 0);
        backBuilder.Animation = new PopupAnimation();
        backBuilder.HasBoxCollider = false;
        backBuilder.Texture = texture;
        backBuilder.Width = 405;
        backBuilder.Height = 620;
        return backBuilder;
    }

    /// <summary>
    /// 閉じるボタンを作成
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(Action close)
    {

        VFButtonBuilder buttonBuilder = new VFButtonBuilder();
        buttonBuilder.NameAndDepth = Depth.CloseButton;
        buttonBuilder.Sprite = PopUpAtlas.ButtonPopupClose;
        buttonBuilder.LocalPosition = new VFPosition(5, -367, 0);
        buttonBuilder.SE = ResourceSE.SE_02;
        // Runs on the created button object to add the press scale effect; the click sound and the
        // close action are set separately.
        buttonBuilder.AddSetting += (gameObject) => {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Clicking sets the flag from CreatePanelBuilder, which makes the panel's IsDestroy report
        // true.
        buttonBuilder.OnClick += close;
        return buttonBuilder;
    }

    /// <summary>
    /// Member order fixes the ordinals (Mask 0, Background 1, EventRank 2, CloseButton 3), and
    /// these are what the builders receive as NameAndDepth.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        EventRank,
        CloseButton,
    }
}
