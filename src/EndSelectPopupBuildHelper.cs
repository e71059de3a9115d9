/*
 * Builds a confirmation popup: a screen mask, a small background with a message, a fixed attention
 * line, an OK button, a reselect button and a decorative charm sprite. Create puts it together and
 * builds it in one step. Both buttons clear a flag that the panel's IsDestroy callback reads, so
 * either button closes the popup. Only OK also runs the caller's onClick, and because onClick is
 * subscribed first in CreateOKButton, it runs before the close handler.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class EndSelectPopupBuildHelper
{
    private enum Depth
    {
        Mask,
        Background,
        Label,
        Charm,
        OKButton,
        NGButton
    }

    public static void Create(IVFMessage message, Action onClick)
    {
        // Arguments are evaluated left to right, so both buttons are fully set up before
        // CreatePanel adds the close handlers to them.
        CreatePanel(
            CreateMask(),
            CreateBackground(),
            CreateMainLabel(message),
            CreateOKButton(onClick),
            CreateNGButton()).Create();
    }

    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, IVFGameObjectBuilder mainLabel, VFButtonBuilder okButton, VFButtonBuilder ngButton)
    {
        // Each popup gets its own flag; IsDestroy returns its negation, so it stays false until
        // one of the buttons is pressed.
        bool isExist = true;
        Action close = () =>
        {
            isExist = false;
        };

        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommonPopup;
        builder.Children.Add(mask);
        builder.Children.Add(background);
        // Labels, buttons and charm are attached to background rather than to the panel; only the
        // mask and the background are direct children of the panel.
        background.Children.Add(mainLabel);
        background.Children.Add(CreateSubLabel());
        okButton.OnClick += close;
        background.Children.Add(okButton);
        ngButton.OnClick += close;
        background.Children.Add(ngButton);
        background.Children.Add(CreateCharmKnigtLeftBuilder());
        builder.IsDestroy += (() => !isExist);
        return builder;
    }

    private static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = VFSettingManager.Config.BaseHeight + 100, // サイズは半透明背景分大きくする。
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    private static VFGameObjectBuilder CreateBackground()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Sprite = PopUpAtlas.BgPopupSmall;
        builder.LocalPosition = new VFPosition(0, 50, 0);
        builder.Height = 272;
        // 500 wide during season DoubtThree and 400 otherwise; the labels inside stay 400 wide
        // either way.
        builder.Width = SessionManager.Story.SeasonId == SeasonId.DoubtThree ? 500 : 400;
        builder.Animation = new PopupAnimation();
        return builder;
    }

    private static VFLabelBuilder CreateMainLabel(IVFMessage message)
    {
        // Up to four lines of 22-point text, coloured by parsing SiteSettings.SiteColor as hex.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(0, 50, 0),
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 4,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    private static VFLabelBuilder CreateSubLabel()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            LocalPosition = new VFPosition(0, 5, 0),
            Message = Message.EndSelectAttention,
            Height = 14,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = 14,
            Alignment = NGUIText.Alignment.Center
        };
    }

    private static VFButtonBuilder CreateOKButton(Action onClick)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.OKButton;
        builder.Sprite = PopUpAtlas.ButtonPopupYes;
        // OK sits left of centre at x -69 and the reselect button right of it at x 74, both at y
        // -50 and 130 by 52.
        builder.LocalPosition = new VFPosition(-69, -50, 0);
        builder.Width = 130;
        builder.Height = 52;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += onClick;
        return builder;
    }

    /// <summary>
    /// Has no click handler of its own; CreatePanel adds only close to it, so it just dismisses the
    /// popup.
    /// </summary>
    private static VFButtonBuilder CreateNGButton()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.NGButton;
        builder.Sprite = PopUpAtlas.ButtonReselect;
        builder.LocalPosition = new VFPosition(74, -50, 0);
        builder.Width = 130;
        builder.Height = 52;
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }

    private static VFGameObjectBuilder CreateCharmKnigtLeftBuilder()
    {
        return new VFGameObjectBuilder(
            AnchorRight)
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 140, 0),
            Animation = new CharmLeftAnimation()
        };
    }

    /// <summary>
    /// Passed to the charm builder's constructor; sets the widget pivot to Top, so the charm's
    /// position (-146.5, 140) refers to its top edge.
    /// </summary>
    private static void AnchorRight(GameObject gameObject)
    {
        UIWidget widget = gameObject.GetComponent<UIWidget>();
        widget.pivot = UIWidget.Pivot.Top;
    }
}
