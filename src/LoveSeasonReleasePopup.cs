/*
 * Builds a popup announcing a released love season episode type. The popup is a panel holding a
 * full-screen mask and an animated background, and the background carries the name label, the
 * release label and two buttons. Create builds the panel straight away. The close button clears a
 * flag that the panel's IsDestroy predicate reads, and the caller's afterClosePopup runs from the
 * panel's AfterDestroy hook. The check button instead points the story map session at the love
 * season and moves to the story map scene.
 */
using System;
using UnityEngine;
using LANNEZO.Core;


public class LoveSeasonReleasePopup : IMyPagePopup
{
    public int ReleasedLoveSeasonEpisodeTypeId { get; set; }

    /// <summary>
    /// Read when the name label is built, so it must be set before Create is called.
    /// </summary>
    public string ReleasedLoveSeasonEpisodeTypeName { get; set; }

    public void Create(Action afterClosePopup)
    {
        CreatePanel(afterClosePopup).Create(null);
    }

    private IVFGameObjectBuilder CreatePanel(Action afterClosePopup)
    {
        // Captured per CreatePanel call, so each popup has its own flag; close sets it false,
        // which makes the IsDestroy predicate below return true.
        bool isExist = true;
        Action close = () => isExist = false;

        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.MyPagePopup,
            Children =
            {
                CreateMask(),
                CreateBackground(close)
            }
        };
        panel.IsDestroy += () => !isExist;
        panel.AfterDestroy += () => afterClosePopup();
        return panel;
    }

    private VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }

    private VFGameObjectBuilder CreateBackground(Action close)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = MyPageAtlas.MyPageSmallPopupBackground,
            Position = new VFPosition(2, 36),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateLoveSeasonNameLabel(),
                CreateReleaseMessageLabel(),
                CreateCheckButton(),
                CreateCloseButton(close)
            }
        };
    }

    private VFLabelBuilder CreateLoveSeasonNameLabel()
    {
        // The episode type name is inserted into the format string Message.LoveSeason.Message;
        // ResizeFreely with MaxLine 1 lets the label size itself to one line of text rather than
        // the 100-wide box.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(-2, 85),
            Overflow = UILabel.Overflow.ResizeFreely,
            Message = new VFMessage(string.Format(Message.LoveSeason.Message, ReleasedLoveSeasonEpisodeTypeName)),
            Height = 80,
            Width = 100,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
            FontColor = SiteSettings.SiteColor.HexToColor()
        };
    }

    private VFLabelBuilder CreateReleaseMessageLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Position = new VFPosition(0, 60),
            Message = Message.Release,
            Height = 80,
            Width = 250,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
            FontColor = SiteSettings.SiteColor.HexToColor()
        };
    }

    private VFButtonBuilder CreateCheckButton()
    {
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.CheckButton,
            Sprite = MyPageAtlas.CheckASAPButton,
            Position = new VFPosition(-4, 0),
            SE = ResourceSE.SE_02
        };
        button.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        button.OnClick += () =>
        {
            // ストーリーマップに遷移
            SessionManager.StoryMap.SeasonId = SeasonId.LovePart; // 次回のストーリマップは、LoveSeasonのストーリーマップで開始
            // The season is written to the story map session before Move, so the story map scene
            // can read LovePart when it opens; this button does not call close.
            Scene.StoryMap.Move();
        };
        return button;
    }

    private VFButtonBuilder CreateCloseButton(Action closeEvent)
    {
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(-2, -116),
            SE = ResourceSE.SE_02
        };
        button.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        // This is the only button that runs the close action created in CreatePanel.
        button.OnClick += closeEvent;
        return button;
    }

    /// <summary>
    /// The declared order gives Mask 0 through CloseButton 4, the depth values passed as
    /// NameAndDepth for the children.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Label,
        CheckButton,
        CloseButton
    }
}
