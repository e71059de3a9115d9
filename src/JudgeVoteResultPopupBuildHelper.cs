/*
 * Shows the outcome of a successful vote: the chosen approach's plate, this vote's count, a total
 * amount and four per-approach vote counts. Create stores the returned JudgeVoteExecuteDto in a
 * static field before building, because the background and label builders read it. Closing marks
 * the panel for destruction and then invokes the caller's callback, which lets the vote popup
 * continue its follow-up popups.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class JudgeVoteResultPopupBuildHelper
{
    private enum Depth
    {
        Mask,
        Background,
        ApproachPlate,
        TotalVoteCountLabel,
        VoteCountlabel,
        CloseButton
    }

    /// <summary>
    /// Set by Create and read by every label builder; it holds only the latest result.
    /// </summary>
    private static JudgeVoteExecuteDto VoteExecuteDto;

    public static void Create(JudgeVoteExecuteDto dto, Action callBack)
    {
        VoteExecuteDto = dto;
        CreatePanel(callBack).Create();
    }

    /// <summary>
    /// close first marks the panel as gone for IsDestroy and then runs callBack, which continues
    /// the caller's popup chain.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(Action callBack)
    {
        var isExist = true;
        Action close = delegate
        {
            isExist = false;
            callBack();
        };
        IVFGameObjectBuilder parent = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.MypageEventButtonBalloon,
            Children =
			{
				CreateMaskBuilder(),
				CreateBackgroundBuilder(),
				CreateCloseButtonBuilder(close)
			},
            IsDestroy = () => !isExist
        };
        return parent;
    }

    /// <summary>
    /// The same oversized mask as the vote popup: the base screen size plus 100 in each dimension.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    private static VFGameObjectBuilder CreateBackgroundBuilder()
    {
        var parent = new VFGameObjectBuilder
        {
            Texture = JudgeVoteTexture.VoteResultPopupBackground,
            NameAndDepth = Depth.Background,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Animation = new PopupAnimation()
        };
        // Plan ids 1 to 4 add the matching A to D plate; any other id adds no plate, but the count
        // labels are still added.
        switch (VoteExecuteDto.JudgePlanId)
        {
            case 1:
            parent.Children.Add(CreateVoteResultPopupApproachPlateBuilder(JudgeVoteTexture.VoteResultPopupApproachA));
            break;
            case 2:
            parent.Children.Add(CreateVoteResultPopupApproachPlateBuilder(JudgeVoteTexture.VoteResultPopupApproachB));
            break;
            case 3:
            parent.Children.Add(CreateVoteResultPopupApproachPlateBuilder(JudgeVoteTexture.VoteResultPopupApproachC));
            break;
            case 4:
            parent.Children.Add(CreateVoteResultPopupApproachPlateBuilder(JudgeVoteTexture.VoteResultPopupApproachD));
            break;
            default:
            break;
        }
        parent.Children.Add(CreateTargetVoteCountLabelBuilder());
        parent.Children.Add(CreateTotalVoteCountLabelBuilder());
        // VoteCountList needs at least four entries. Indexes 0 to 3 fill a two-by-two grid, with
        // the left column at x -43, the right at x 92, the upper row at y -43 and the lower at y
        // -79.
        parent.Children.Add(CreateEachVoteCountLabelBuilder(new VFPosition(-43f, -43f, 0f), VoteExecuteDto.VoteCountList[0]));
        parent.Children.Add(CreateEachVoteCountLabelBuilder(new VFPosition(92f, -43f, 0f), VoteExecuteDto.VoteCountList[1]));
        parent.Children.Add(CreateEachVoteCountLabelBuilder(new VFPosition(-43f, -79f, 0f), VoteExecuteDto.VoteCountList[2]));
        parent.Children.Add(CreateEachVoteCountLabelBuilder(new VFPosition(92f, -79f, 0f), VoteExecuteDto.VoteCountList[3]));
        return parent;
    }

    private static VFGameObjectBuilder CreateVoteResultPopupApproachPlateBuilder(IVFTexture texture)
    {
        return new VFGameObjectBuilder
        {
            Texture = texture,
            NameAndDepth = Depth.ApproachPlate,
            LocalPosition = new VFPosition(-90f, 68f, 0f)
        };
    }

    /// <summary>
    /// Shows this vote's ThisTimeVoteCount in bold, right-aligned beside the plate.
    /// </summary>
    private static IVFGameObjectBuilder CreateTargetVoteCountLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.VoteCountlabel,
            LocalPosition = new VFPosition(26f, 72f, 0f),
            Message = StringUtil.AddBoldTags(new VFMessage(VoteExecuteDto.ThisTimeVoteCount.ToString())),
            FontSize = 24,
            Width = 70,
            Height = 40,
            Alignment = NGUIText.Alignment.Right,
            FontColor = SiteSettings.SiteColorMain,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// Shows the DTO's Amount in bold, below the plate area.
    /// </summary>
    private static IVFGameObjectBuilder CreateTotalVoteCountLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.VoteCountlabel,
            LocalPosition = new VFPosition(51f, -5f, 0f),
            Message = StringUtil.AddBoldTags(new VFMessage(VoteExecuteDto.Amount.ToString())),
            FontSize = 24,
            Width = 60,
            Height = 40,
            Alignment = NGUIText.Alignment.Right,
            FontColor = SiteSettings.SiteColorMain,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// The per-approach labels use a smaller font size (18) and use neither bold tags nor the site
    /// main color.
    /// </summary>
    private static IVFGameObjectBuilder CreateEachVoteCountLabelBuilder(VFPosition position, int voteCount)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.VoteCountlabel,
            LocalPosition = position,
            Message = new VFMessage(voteCount.ToString()),
            FontSize = 18,
            Width = 50,
            Height = 40,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    /// <summary>
    /// A tap runs close, which ends this popup and continues the caller's chain.
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action action)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
            LocalPosition = new VFPosition(5f, -162f, 0f),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action
        };
    }
}
