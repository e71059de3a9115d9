/*
 * Builds and shows a modal popup for an otoko file the player has not yet gained: a full-screen
 * mask, and over it a background holding a rarity icon, the file number, a star rarity row, a
 * get-condition title and caption, and a close button. Create stores the DTO in a static field
 * before building, because every child builder reads that field instead of taking a parameter.
 * Closing works through a second static flag: the close button sets it, the panel's IsDestroy
 * delegate returns it, and AfterDestroy clears it again.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class SequelEventStorymapUnGainOtokoFilePopup
{
    //　並び順は下の方から順番
    private enum Depth
    {
        Mask,
        PopupBackground,
        CloseButton,
        RankIcon,
        UngainOtokoFileIcon,
        StoryIcon,
        comment
    }
    /// <summary>
    /// Shared by all child builders and overwritten on each Create call, so only one popup's data
    /// is held at a time.
    /// </summary>
    static OtokoFileDto Dto = null;
    /// <summary>
    /// Set true only by the close button and reset to false after the panel is destroyed.
    /// </summary>
    static bool IsPopupMaskPanelDestroy = false;

    public static void Create(OtokoFileDto otokoFileDto)
    {
        // Must be assigned before building; with a null DTO the first child builder to read a
        // property of Dto throws a NullReferenceException.
        Dto = otokoFileDto;
        CreatePanelBuilder().Create();
    }

    private static IVFPanelBuilder CreatePanelBuilder()
    {
        var builder = new VFPanelBuilder();
        // The panel reads this flag through the delegate, so the close button never needs a
        // reference to the panel.
        builder.IsDestroy += () => IsPopupMaskPanelDestroy;
        // Without this reset the flag would stay true, and the next popup could report itself
        // ready to destroy as soon as it opens.
        builder.AfterDestroy += () => IsPopupMaskPanelDestroy = false;
        builder.NameAndDepth = PanelDepth.EventStorymapUnGainOtokoFilePopup;
        // The mask is a sibling of the background rather than its child, and covers the screen
        // using ScreenUtil's mask size.
        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(CreatePopupBackgroundBuilder());
        return builder;
    }

    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        return new VFGameObjectBuilder
        {
            Position = new VFPosition(0f, 0f, 0f),
            Texture = EventStorymapDetailTexture.UngainOtokofilePopupBackground,
            NameAndDepth = SequelEventStorymapUnGainOtokoFilePopup.Depth.PopupBackground,
            Children =
            {
                CreateUnGainOtokoFileIcon(),
                CreateUnGainOtokoFileNoLabel(),
                CreateUnGainOtokoFileRarityLabel(),
                CreateUnGainOtokoFileGetConditionTitle(),
                CreateUnGainOtokoFileGetConditionCaption(),
                CreateCloseButton()

            },
            Animation = new PopupAnimation()
        };
    }
    /// <summary>
    /// The number is zero-padded to at least three digits, so 7 shows as "007" while 1234 stays
    /// "1234".
    /// </summary>
    private static VFLabelBuilder CreateUnGainOtokoFileNoLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.comment,
            Message = new VFMessage(Dto.FileNumber.ToString("000")),
            FontSize = 28,
            Width = 100,
            FontColor = Color.black,
            LocalPosition = new VFPosition(86f, 37f, 0f),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent
        };
    }
    private static VFLabelBuilder CreateUnGainOtokoFileRarityLabel()
    {
        var rarity = new StringBuilder();
        // One star is appended per rarity point, so Rarity 3 gives "★★★"; a zero or negative
        // rarity leaves the label empty.
        for (int i = 0; i < Dto.Rarity; i++)
        {
            rarity.Append("★");
        }
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.comment,
            Message = new VFMessage(rarity.ToString()),
            FontSize = 22,
            Width = 200,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(160f, -3f, 0f),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent
        };
    }
    private static VFLabelBuilder CreateUnGainOtokoFileGetConditionTitle()
    {
        // Unlike the number and rarity labels, title and caption take Dto's message objects as
        // they are, with no formatting here.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.comment,
            Message = Dto.GetConditionTitle,
            FontSize = 16,
            Width = 265,
            LocalPosition = new VFPosition(39f, -95f, 0f),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            FontColor = SiteSettings.SiteColorMain
        };
    }
    private static VFLabelBuilder CreateUnGainOtokoFileGetConditionCaption()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.comment,
            Message = Dto.GetConditionCaption,
            FontSize = 16,
            Width = 265,
            FontColor = Color.black,
            LocalPosition = new VFPosition(39f, -122f, 0f),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent
        };
    }
    private static VFGameObjectBuilder CreateCommonMask()
    {
        return new VFGameObjectBuilder
        {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0f, 0f, 0f),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }
    /// <summary>
    /// The click only sets the shared flag; the panel itself is torn down through the IsDestroy
    /// delegate registered in CreatePanelBuilder.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new VFPosition(0f, -205f, 0f),
            SE = ResourceSE.SE_02,
            OnClick = () => IsPopupMaskPanelDestroy = true
        };
    }
    private static VFGameObjectBuilder CreateUnGainOtokoFileIcon()
    {
        // The rarity number selects the downloaded icon, so Rarity 4 loads
        // "icon_unacquired_otokofile_rarity_4.png".
        var rarity = Dto.Rarity.ToString();

        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.UngainOtokoFileIcon,
            LocalPosition = new VFPosition(-101f, 13f, 0f),
            Texture = new DlTexture("icon_unacquired_otokofile_rarity_" + rarity + ".png")
        };
    }
}
