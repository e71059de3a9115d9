/*
 * Builds one popup panel with a mask, a small animated background, the caller's message, a fixed
 * sub-message, a Yes button, a Reselect button and a left-side charm. Create builds every child
 * first and passes them to CreatePanel, which nests the labels, buttons and charm inside the
 * background. CreatePanel also adds a close action to both buttons. The panel's IsDestroy
 * predicate reports true once either button has been pressed, and only the Yes button runs the
 * caller's onClick.
 */
using System;
using UnityEngine;

///
/// キャラ選択確認ポップアップ作成.
///
public static class EventStorySelectionCharaAttentionBuildHelper
{
    ///
    /// 深さ。
    ///
    private enum Depth
    {
        /// <summary>
        /// The declaration order differs from the other attention helper: Label comes before Charm,
        /// and OKButton before NGButton, so the same names map to different numbers here.
        /// </summary>
        Mask,
        Background,
        Label,
        Charm,
        OKButton,
        NGButton,
    }

    /// <summary>
    /// ポップアップを作成します.
    /// </summary>
    /// <param name="message">説明文.</param>
    /// <param name="onClick">はいボタン押下時のコールバック.</param>
    public static void Create(LANNEZO.Core.IVFMessage message, Action onClick)
    {
        // Arguments are evaluated left to right, so every child builder exists before CreatePanel
        // attaches the sub label, the charm and the close handlers.
        CreatePanel(
            CreateMask(),
            CreateBackground(),
            CreateMainLabel(message),
            CreateOKButton(onClick),
            CreateNGButton()).Create();
    }

    /// <summary>
    /// パネルを作ります。
    /// </summary>
    /// <param name="mask">マスク.</param>
    /// <param name="background">背景.</param>
    /// <param name="mainLabel">メインラベル.</param>
    /// <param name="okButton">OKボタン.</param>
    /// <param name="ngButton">NGボタン.</param>
    /// <returns>パネルのビルダー.</returns>
    private static LANNEZO.Core.IVFGameObjectBuilder CreatePanel(
        LANNEZO.Core.VFGameObjectBuilder mask,
        LANNEZO.Core.VFGameObjectBuilder background,
        LANNEZO.Core.IVFGameObjectBuilder mainLabel,
        LANNEZO.Core.VFButtonBuilder okButton,
        LANNEZO.Core.VFButtonBuilder ngButton)
    {
        // This flag is captured by close and by IsDestroy, which gives each panel built by this
        // method its own independent state.
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };

        LANNEZO.Core.VFPanelBuilder builder = new LANNEZO.Core.VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        // Only the mask and the background are direct children of the panel; every other child is
        // attached under the background.
        builder.Children.Add(mask);
        builder.Children.Add(background);

        background.Children.Add(mainLabel);
        background.Children.Add(CreateSubLabel());
        // close is appended after the onClick added in CreateOKButton, so the caller's handler
        // runs before the panel is marked closed.
        okButton.OnClick += close;
        background.Children.Add(okButton);
        // The Reselect button has no other handler, so clicking it only closes the panel.
        ngButton.OnClick += close;
        background.Children.Add(ngButton);
        background.Children.Add(CreateCharmKnigtLeftBuilder());

        // Returns true once either button has run close.
        builder.IsDestroy += () => { return !isExist; };

        return builder;
    }

    /// <summary>
    /// マスクを作ります。
    /// </summary>
    /// <returns>マスクのビルダー.</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateMask()
    {
        // The mask is sized 100 units larger than the configured base width and height.
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = EventStorySelectionCharaAttentionBuildHelper.Depth.Mask,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = LANNEZO.Core.VFSettingManager.Config.BaseHeight + 100,
            Width = LANNEZO.Core.VFSettingManager.Config.BaseWidth + 100,
        };
    }

    /// <summary>
    /// 背景を作ります。
    /// </summary>
    /// <returns>背景のビルダー.</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateBackground()
    {
        // The background is 400 by 272 at y 50, and its PopupAnimation also applies to the
        // children nested under it.
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = EventStorySelectionCharaAttentionBuildHelper.Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 50, 0),
            Height = 272,
            Width = 400,
            Animation = new PopupAnimation(),
        };
    }

    /// <summary>
    /// メインラベルを作ります。
    /// </summary>
    /// <param name="message">説明文.</param>
    /// <returns>ラベルのビルダー.</returns>
    private static LANNEZO.Core.VFLabelBuilder CreateMainLabel(LANNEZO.Core.IVFMessage message)
    {
        // The main label is 400 by 200 at y 50 within the background, capped at 4 lines, and its
        // colour comes from converting the site's hex colour string.
        return new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = EventStorySelectionCharaAttentionBuildHelper.Depth.Label,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 50, 0),
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 4,
            FontColor = SiteSettings.SiteColor.HexToColor()
        };
    }

    /// <summary>
    /// サブラベルを作ります。
    /// </summary>
    /// <returns>label</returns>
    private static LANNEZO.Core.VFLabelBuilder CreateSubLabel()
    {
        // The sub label always shows Message.EndSelectAttention in 14-point text centred at y 5,
        // regardless of the caller's input.
        return new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = EventStorySelectionCharaAttentionBuildHelper.Depth.Label,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 5, 0),
            Message = Message.EndSelectAttention,
            Height = 14, Width = 400, Font = ResourceFont.MainFont,
            FontSize = 14, Alignment = NGUIText.Alignment.Center,
        };
    }

    /// <summary>
    /// OKボタンを作ります。
    /// </summary>
    /// <param name="onClick">押下時のコールバック.</param>
    /// <returns>ボタンのビルダー.</returns>
    private static LANNEZO.Core.VFButtonBuilder CreateOKButton(Action onClick)
    {
        // The Yes button is 130 by 52 at x -69, y -50, mirroring the Reselect button at x 74.
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = EventStorySelectionCharaAttentionBuildHelper.Depth.OKButton;
        builder.Sprite = PopUpAtlas.ButtonPopupYes;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-69, -50, 0);
        builder.Width = 130;
        builder.Height = 52;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += onClick;
        return builder;
    }

    /// <summary>
    /// NGボタンを作ります。
    /// </summary>
    /// <returns>ボタンのビルダー.</returns>
    private static LANNEZO.Core.VFButtonBuilder CreateNGButton()
    {
        LANNEZO.Core.VFButtonBuilder builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = EventStorySelectionCharaAttentionBuildHelper.Depth.NGButton;
        builder.Sprite = PopUpAtlas.ButtonReselect;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(74, -50, 0);
        builder.Width = 130;
        builder.Height = 52;
        // The Reselect button plays SE_02 while the Yes button plays SE_01, and no click handler
        // is added here; CreatePanel adds close later.
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    /// <summary>
    /// 左側のチャームを作ります。
    /// </summary>
    /// <returns>チャームのビルダー.</returns>
    private static LANNEZO.Core.VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        // Sets the pivot to Top like the charm in the other helper, but uses a left-side sprite,
        // CharmLeftAnimation and a mirrored x of -146.5 at y 140.
        return new LANNEZO.Core.VFGameObjectBuilder(
            gameObject =>
                {
                    UIWidget widget = gameObject.GetComponent<UIWidget>();
                    widget.pivot = UIWidget.Pivot.Top;
                })
        {
            NameAndDepth = EventStorySelectionCharaAttentionBuildHelper.Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new LANNEZO.Core.VFPosition(-146.5f, 140, 0),
            Animation = new CharmLeftAnimation()
        };
    }
}
