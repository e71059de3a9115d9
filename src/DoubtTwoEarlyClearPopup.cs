/*
 * Builds a modal popup that shows an early-clear deadline, a hurdle value and an icon, and that is
 * closed with a button. Create first stores the current Unix time in DoubtTwoMyPagePrefs and then
 * builds the panel. Closing works through a captured flag: the close button clears it, the panel's
 * IsDestroy check then reports true, and AfterDestroy runs the caller's callback. The three public
 * properties must be set before Create, because the label and icon builders read them while the
 * panel is being built.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using static LANNEZO.Core.VFPositionType;

public class DoubtTwoEarlyClearPopup : IMyPagePopup
{
    /// <summary>
    /// Both labels share the Label entry, so the deadline and hurdle labels get the same
    /// NameAndDepth.
    /// </summary>
    enum Depth{Mask,Background,Icon,Label,CloseButton}

    public string EarlyClearDeadline { get; set; }

    public int EarlyClearHurdleMilume { get; set; }

    public IVFTexture EarlyClearDoubtIcon { get; set; }

    public void Create(Action afterClosePopup)
    {
        // The time is saved as the string form of GetUnixTime before the panel exists, so it is
        // recorded even if the popup is never closed.
        DoubtTwoMyPagePrefs.ShowedEarlyClearPopupDateAndTime = TimeUtil.GetUnixTime().ToString();
        CreatePanel(afterClosePopup).Create(null);
    }

    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        // Only the close button changes this flag; the panel reads it through IsDestroy below.
        var isExist = true;
        Action closeEvent = () => { isExist = false; };

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.MyPagePopup;

        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground(closeEvent));

        // Reports true only after closeEvent has set isExist to false.
        builder.IsDestroy += () => !isExist;
        // afterClosePopup is invoked directly with no null check, so Create needs a non-null
        // callback.
        builder.AfterDestroy += () => afterClosePopup();

        return builder;
    }

    private VFGameObjectBuilder CreateMask()
    {
        // The mask is centred and sized to ScreenUtil's mask dimensions.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center, (UISpriteData)null, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }

    private VFGameObjectBuilder CreateBackground(Action close)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = DoubtTwoMyPageTexture.EarlyClearPopup,
            Position = new VFPosition(0, 11, 0),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateDeadlineLabel(),
                CreateCloseButton(close),
                CreateDoubtIconBuilder(),
                CreateHurdleMilumeLabel()
            }
        };
    }

    private VFLabelBuilder CreateDeadlineLabel()
    {
        // "[e3007e][b]" is NGUI colour and bold markup placed in front of the deadline text.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(75, 134, 0),
            Message = new VFMessage("[e3007e][b]" + EarlyClearDeadline),
            Height = 100,
            Width = 210,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center
        };
    }

    private IVFGameObjectBuilder CreateDoubtIconBuilder()
    {
        return new VFGameObjectBuilder() { NameAndDepth = Depth.Icon, Texture = EarlyClearDoubtIcon, Position = new VFPosition(-151, 271, 0) };
    }

    private VFLabelBuilder CreateHurdleMilumeLabel()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(5, -5, 0),
            Message = new VFMessage("[e3007e][b]" + EarlyClearHurdleMilume.ToString()),
            Height = 100,
            Width = 150,
            Font = ResourceFont.MainFont,
            FontSize = 30,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center
        };
    }

    private VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(5, -352, 0);
        builder.SE = ResourceSE.SE_02;

        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        // The click only flips the flag; the panel itself is removed through IsDestroy.
        builder.OnClick += closeEvent;

        return builder;
    }
}
