/*
 * Shows a modal popup about one not-yet-gained file, over a screen-sized mask, with its icon,
 * number, rarity, condition text and a close button. State is static. Create stores the DTO in Dto
 * before building, because each child builder reads Dto while CreatePanelBuilder assembles the
 * tree. The close button sets IsPopupMaskPanelDestroy, which the panel's IsDestroy polls.
 * AfterDestroy clears the flag so the next popup is not destroyed at once.
 */
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class EventStorymapUnGainOtokoFilePopup
{
    /// <summary>
    /// The four labels share the comment member as their NameAndDepth.
    /// </summary>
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
    /// Holds the DTO from the latest Create call; all builders read it.
    /// </summary>
    private static OtokoFileDto Dto;
    private static bool IsPopupMaskPanelDestroy = false;

    public static void Create(OtokoFileDto otokoFileDto)
    {
        Dto = otokoFileDto;
        CreatePanelBuilder().Create();
    }

    private static IVFPanelBuilder CreatePanelBuilder()
    {
        var panelBuilder = new VFPanelBuilder();
        panelBuilder.IsDestroy += () => { return IsPopupMaskPanelDestroy; };
        // Clearing the flag after destruction readies it for the next popup.
        panelBuilder.AfterDestroy += () => { IsPopupMaskPanelDestroy = false; };
        panelBuilder.NameAndDepth = PanelDepth.EventStorymapUnGainOtokoFilePopup;
        panelBuilder.Children.Add(CreateCommonMask());
        panelBuilder.Children.Add(CreatePopupBackgroundBuilder());
        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            Position = new VFPosition(0, 0, 0),
            Texture = EventStorymapDetailTexture.UngainOtokofilePopupBackground,
            NameAndDepth = Depth.PopupBackground,
            Children = {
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

    private static VFLabelBuilder CreateUnGainOtokoFileNoLabel()
    {
        return new VFLabelBuilder(){
            NameAndDepth = Depth.comment,
            Message = new VFMessage(Dto.FileNumber.ToString("000")),
            FontSize = 28,
            Width = 100,
            FontColor = Color.black,
            LocalPosition = new VFPosition(86, 37, 0),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent
        };
    }

    private static VFLabelBuilder CreateUnGainOtokoFileRarityLabel()
    {
        var rarityStr = new StringBuilder();
        // One filled star per rarity point, with no hollow ones; rarity 0 or less gives an empty
        // label.
        for(var i=0; i<Dto.Rarity; i++)
        {
           rarityStr.Append("★");
        }
        return new VFLabelBuilder(){
            NameAndDepth = Depth.comment,
            Message = new VFMessage(rarityStr.ToString()),
            FontSize = 22,
            Width = 200,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(160, -3, 0),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent
        };
    }

    private static VFLabelBuilder CreateUnGainOtokoFileGetConditionTitle()
    {
        return new VFLabelBuilder(){
            NameAndDepth = Depth.comment,
            Message = Dto.GetConditionTitle,
            FontSize = 16,
            Width = 265,
            LocalPosition = new VFPosition(39, -95, 0),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            FontColor = SiteSettings.SiteColorMain
        };
    }

    private static VFLabelBuilder CreateUnGainOtokoFileGetConditionCaption()
    {
        return new VFLabelBuilder(){
            NameAndDepth = Depth.comment,
            Message = Dto.GetConditionCaption,
            FontSize = 16,
            Width = 265,
            FontColor = Color.black,
            LocalPosition = new VFPosition(39,-122,0),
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
            Position = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    private static VFButtonBuilder CreateCloseButton()
    {
        var closeButton = new VFButtonBuilder();
        closeButton.NameAndDepth = Depth.CloseButton;
        closeButton.Sprite = PopUpAtlas.ButtonPopupClose;
        closeButton.LocalPosition = new VFPosition(0, -205, 0);
        closeButton.SE = ResourceSE.SE_02;
        closeButton.OnClick += () => { IsPopupMaskPanelDestroy = true; };
        return closeButton;
    }

    private static VFGameObjectBuilder CreateUnGainOtokoFileIcon()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.UngainOtokoFileIcon,
            LocalPosition = new VFPosition(-101, 13, 0),
            Texture = new DlTexture("icon_unacquired_otokofile_rarity_" + Dto.Rarity + ".png")
        };
    }

}
