/*
 * Builds and shows a popup with one number for each of four ranks on top of a rank image, over a
 * full-screen mask with a close button. CreatePanelBuilder wires a local flag into the panel's
 * destroy check, and only the close button sets that flag, so the popup stays until the button is
 * clicked. CreateBackground adds the rank image and the button, then one label per recognised
 * dictionary entry. The image is chosen from the current story season.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// イベントリザルトランクポップアップビルド
/// </summary>
public static class EventEndRankPopupBuildHelper
{

    // ==========================================================================
    //  パブリック呼び出しメソッド
    // ==========================================================================

    /// <summary>
    /// 画面を表示
    /// </summary>
    public static void Create(IDictionary<AchievementRank, int> dic)
    {
        CreatePanelBuilder(dic).Create();
    }

    // ==========================================================================
    //  メソッド
    // ==========================================================================

    /// <summary>
    /// ランクパネルビルダーを作成
    /// </summary>
    /// <param name="dic">ランクごとの達成値.</param>
    private static IVFGameObjectBuilder CreatePanelBuilder(IDictionary<AchievementRank, int> dic)
    {
        // Shared by the close action and IsDestroy; it stays false until the button is clicked.
        bool isExist = false;
        Action close = () => {
            isExist = true;
        };

        VFPanelBuilder panelBuilder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.CommonPopup,
            Children = {
                CreateMask(),
                CreateBackground(close, dic),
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
    private static VFGameObjectBuilder CreateBackground(Action close, IDictionary<AchievementRank, int> dic)
    {
        VFGameObjectBuilder backBuilder = new VFGameObjectBuilder();
        backBuilder.Sprite = PopUpAtlas.BgPopupLarge;
        backBuilder.NameAndDepth = Depth.Background;
        backBuilder.LocalPosition = new VFPosition(0, 16, 0);
        backBuilder.Animation = new PopupAnimation();
        backBuilder.Children.Add(CreateRankBackground());
        backBuilder.Children.Add(CreateCloseButton(close));

        // The dictionary's enumeration order sets the order in which labels are added, and a rank
        // absent from the dictionary simply gets no label.
        foreach (KeyValuePair<AchievementRank, int> achivement in dic)
        {
            // Each rank has a fixed height: S 85, A -14, B -120, C -222, all at x -80. For example
            // {S: 500, C: 50} gives two labels: 500 at y 85 in the main site colour and 50 at y
            // -222.
            switch (achivement.Key)
            {
                case AchievementRank.S:
                    backBuilder.Children.Add(CreateHurdleLabelBuilder(achivement.Value, SiteSettings.SiteColorMain, 85));
                    break;
                case AchievementRank.A:
                    backBuilder.Children.Add(CreateHurdleLabelBuilder(achivement.Value, "#474747".HexToColor(), -14));
                    break;
                case AchievementRank.B:
                    backBuilder.Children.Add(CreateHurdleLabelBuilder(achivement.Value, "#474747".HexToColor(), -120));
                    break;
                case AchievementRank.C:
                    backBuilder.Children.Add(CreateHurdleLabelBuilder(achivement.Value, "#474747".HexToColor(), -222));
                    break;
                // Any other rank value is skipped without a label.
                default:
                    break;
            }
        }

        return backBuilder;
    }


    /// <summary>
    /// ランク画像を作成
    /// </summary>
    private static VFGameObjectBuilder CreateRankBackground()
    {
        VFGameObjectBuilder backBuilder = new VFGameObjectBuilder();
        backBuilder.NameAndDepth = Depth.EventRank;
        backBuilder.LocalPosition = new VFPosition(0, 0, 0);
        backBuilder.Animation = new PopupAnimation();
        backBuilder.HasBoxCollider = false;
        // The Sequel season uses its own base texture, and every other season uses the default
        // one. The season is read when the builder is made, which Create does right before
        // creating it.
        if(SessionManager.Story.SeasonId == SeasonId.Sequel){
            backBuilder.Texture = EventRankTexture.PopupBaseSequel;
        }
        else{
            backBuilder.Texture = EventRankTexture.PopupBase;
        }
        return backBuilder;
    }

    private static IVFGameObjectBuilder CreateHurdleLabelBuilder(int hurdle, Color fontColor, float posY)
    {
        // The number is prefixed with bold markup, so 1200 becomes "[b]1200", centred in a 50 by
        // 40 box at the given height.
        VFLabelBuilder labelBuilder = new VFLabelBuilder {
            NameAndDepth = Depth.Label,
            Message = new VFMessage("[b]" + hurdle),
            Width = 50,
            Height = 40,
            FontSize = 40,
            FontColor = fontColor,
            Alignment = NGUIText.Alignment.Center,
            Position = new VFPosition(-80, posY, 0),
        };
        return labelBuilder;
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
        // Passed as a method group; it receives the created button object just as the lambda form
        // does.
        buttonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        buttonBuilder.OnClick += close;
        return buttonBuilder;
    }

    /// <summary>
    /// These ordinals differ from the rank-only popup: CloseButton is 2 and EventRank 3, with Label
    /// 4 above both.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        CloseButton,
        EventRank,
        Label,
    }
}
