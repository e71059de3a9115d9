/*
 * Builds and shows a maintenance popup: a panel with a mask sized to the configured base
 * resolution, and an animated background that holds a title, two message labels, an attention
 * line, an OK button and a character sprite. CreatePopup is the only public entry. It assembles
 * the nested builders through the private factory methods and calls Create once on the root panel.
 * The static MaintenanceEndDate is read while the builders are assembled, so it has to be set
 * before CreatePopup runs. The OK button calls Scene.Init.Move, and no IsDestroy predicate is set
 * on this panel.
 */
using LANNEZO.Core;
using System;
using UnityEngine;

/// <summary>
/// メンテナンスポップアップのビルド処理を行うヘルパークラス
/// </summary>
public static class MaintenancePopUpBuildHelper
{
    /// <summary>
    /// Read only inside CreateMainteLabelTop, which runs during CreatePopup, so changing it
    /// afterwards does not change a popup that has already been built.
    /// </summary>
    public static string MaintenanceEndDate = string.Empty;

    public static void CreatePopup()
    {
        // The whole builder tree is assembled first, then Create is called a single time on the
        // root panel.
        CreatePanel().Create();
    }

    private static IVFGameObjectBuilder CreatePanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.MaintenancePopup,
            Children =
            {
                CreateCommonMask(),
                CreateLargeBackground()
            }
        };
    }

    /// <summary>
    /// 背景マスクのビルダーを作成
    /// </summary>
    /// <returns>背景マスクのビルダー</returns>
    private static VFGameObjectBuilder CreateCommonMask()
    {
        // Width and height come from VFSettingManager.Config base dimensions rather than the live
        // screen size, and no sprite is assigned here.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight,
            Width = VFSettingManager.Config.BaseWidth,
            SpriteType = UISprite.Type.Sliced,
        };
    }

    /// <summary>
    /// 背景のビルダーを作成
    /// </summary>
    /// <returns>背景のビルダー</returns>
    private static VFGameObjectBuilder CreateLargeBackground()
    {
        // Every child builder is created anew on each call, so repeated CreatePopup calls share no
        // builder instances.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupMiddle,
            Animation = new PopupAnimation(),
            Children =
            {
                CreateMainteTitleLabel(),
                CreateMainteLabelTop(),
                CreateMainteLabelBottom(),
                CreateLabelAttention(),
                CreateOKButton(),
                CreateCharmKnigtLeftBuilder()
            }
        };
    }

    /// <summary>
    /// メンテナンスのタイトルのLabelのビルダーを作成
    /// </summary>
    private static VFLabelBuilder CreateMainteTitleLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Title,
            Message = Message.MaintenanceTitle,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Width = 300,
            LocalPosition = new VFPosition(0.0f, 200f, 0.0f)
        };
    }

    /// <summary>
    /// These values are passed as NameAndDepth to the child builders, so reordering the members
    /// changes the value each child receives.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Title,
        LabelTop,
        LabelBottom,
        OKButton,
        ButtonLabel,
        LabelAttention,
        CharmKnigtLeft
    }

    /// <summary>
    /// 上部メテンナンスのLabelのビルダーを作成
    /// </summary>
    /// <returns>上部メンテナンスのLabelのビルダー</returns>
    private static VFLabelBuilder CreateMainteLabelTop()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.LabelTop,
            Message = new VFMessage(Message.MaintenanceTop.Message + "\n\n[b][009999]" + MaintenanceEndDate),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 11,
            LocalPosition = new VFPosition(0.0f, 100f, 0.0f),
            Width = 300,
            Height = 300,
        };
    }

    /// <summary>
    /// 注意文言のLabelのビルダーを作成
    /// </summary>
    /// <returns>注意文言のLabelのビルダー</returns>
    private static VFLabelBuilder CreateLabelAttention()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.LabelAttention,
            Message = Message.MaintenanceAttention,
            Font = ResourceFont.MainFont,
            FontSize = 12,
            MaxLine = 1,
            LocalPosition = new VFPosition(0.0f, 8, 0.0f),
            Width = 300,
            Height = 300,
        };
    }

    /// <summary>
    /// 下部メテンナンスのLabelのビルダーを作成
    /// </summary>
    /// <returns>下部メンテナンスのLabelのビルダー</returns>
    private static VFLabelBuilder CreateMainteLabelBottom()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.LabelBottom,
            Message = Message.MaintenanceBottom,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            MaxLine = 4,
            LocalPosition = new VFPosition(0.0f, -50f, 0.0f),
            Width = 300,
            Height = 300
        };
    }

    /// <summary>
    /// OKのButtonのビルダーを作成
    /// </summary>
    /// <returns>OKのButtonのビルダー</returns>
    private static VFButtonBuilder CreateOKButton()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = PopUpAtlas.ButtonPopupOK,
            Position = new VFPosition(0.0f, -172f, 0.0f),
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                // Adds the shared press scale-up effect to the created button object.
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () =>
            {
                // The only action on this popup: it moves to the Init scene instead of closing the
                // popup.
                Scene.Init.Move();
            }
        };
    }

    /// <summary>
    /// キャラクター作成
    /// </summary>
    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            // Runs after the object exists; setting the pivot to Top makes Position y 210 the
            // sprite's top edge. The variable holds a UIWidget despite its name.
            var uieventlistner = gameObject.GetComponent<UIWidget>();
            uieventlistner.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.CharmKnigtLeft,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 210.0f, 0f),
            Animation = new CharmLeftAnimation()
        };
    }
}
