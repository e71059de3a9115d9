/*
 * Builds the small confirmation popups shown after challenge rewards are received, either single
 * or all-at-once. Both variants share the title sprite, are assembled by
 * PopupBuildHelper.CreateCommonClosePopup, and pass a close callback that calls
 * ChallengePopupBuildHelper.ReloadChallengePopup. That refetches the list so counts and badges
 * match the rewards just taken.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class ChallengeRewardReceivePopupBuilder
{
    public static void CreatePopup()
    {
        var builders = new List<IVFGameObjectBuilder>()
        {
            CreateTitleBuilder(),
            CreateBodyBuilder(),
            CreateDetailBuilder(),
        };

        // The lambda runs ReloadChallengePopup on close, so the challenge list is rebuilt only
        // after this popup is dismissed.
        PopupBuildHelper.CreateCommonClosePopup(builders, () => ChallengePopupBuildHelper.ReloadChallengePopup(), PopUpAtlas.CommonMaskBackground);
    }

    /// <summary>
    /// 全て受け取りの場合に出現するポップアップを作成する
    /// </summary>
    public static void CreateAllReceivePopup(int receiveCount)
    {
        // Same layout as CreatePopup, but the body reports how many rewards were taken and the
        // detail text differs.
        var builders = new List<IVFGameObjectBuilder>()
        {
            CreateTitleBuilder(),
            CreateAllReceiveBodyBuilder(receiveCount),
            CreateAllReceiveDetailBuilder(),
        };

        PopupBuildHelper.CreateCommonClosePopup(builders, () => ChallengePopupBuildHelper.ReloadChallengePopup(), PopUpAtlas.CommonMaskBackground);


    }

    private static IVFGameObjectBuilder CreateTitleBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ChallengeDepth.ReceivePopupTitle,
            Sprite = ChallengeAtlas.ReceivePopupTitle,
            LocalPosition = new VFPosition(0, 75, 0),
        };
    }

    private static IVFGameObjectBuilder CreateBodyBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ChallengeDepth.ReceivePopupBody,
            Height = 50,
            Width = 300,
            Message = new VFMessage("A reward has been sent to\nyour Present Box!"),
            Font = ResourceFont.MainFont,
            FontSize = 22,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(-2, -2, 0)
        };
    }

    /// <summary>
    /// Builds the count message with singular or plural wording.
    /// </summary>
    private static IVFGameObjectBuilder CreateAllReceiveBodyBuilder(int receiveCount)
    {
        var labelBuilder = new VFLabelBuilder();
        labelBuilder.NameAndDepth = ChallengeDepth.ReceivePopupBody;
        labelBuilder.Height = 50;
        labelBuilder.Width = 300;
        // Example: 1 gives "1 reward received!" and 3 gives "3 rewards received!". A count of 0
        // also takes the plural branch.
        if (receiveCount == 1)
        {
            labelBuilder.Message = new VFMessage(receiveCount + " reward received!");
        }
        else
        {
            labelBuilder.Message = new VFMessage(receiveCount + " rewards received!");
        }
        labelBuilder.Font = ResourceFont.MainFont;
        labelBuilder.FontSize = 22;
        labelBuilder.FontColor = SiteSettings.SiteColorMain;
        labelBuilder.LocalPosition = new VFPosition(-2, -2, 0);
        return labelBuilder;
    }

    /// <summary>
    /// Both detail labels sit at y -70 under the body text.
    /// </summary>
    private static IVFGameObjectBuilder CreateDetailBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ChallengeDepth.ReceivePopupDetail,
            Height = 50,
            Width = 300,
            Message = new VFMessage("Please check your Present Box"),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            LocalPosition = new VFPosition(-2, -70, 0)
        };
    }

    private static IVFGameObjectBuilder CreateAllReceiveDetailBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ChallengeDepth.ReceivePopupDetail,
            Height = 50,
            Width = 300,
            Message = new VFMessage("*Data will go straight\nto your Liar Files."),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            LocalPosition = new VFPosition(-2, -70, 0)
        };
    }
}
