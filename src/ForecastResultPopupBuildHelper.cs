/*
 * Builds and shows a forecast result popup: a mask, then a background holding a perfect-or-miss
 * image, the user's picked character names in a left column, the actual result names in a right
 * column, a perfect-user-count label, a perfect-rate label and a close button. Create stores the
 * DTO in a static field and then builds the whole builder tree at once, and every child builder
 * reads that field while it is being constructed. The close button and the panel share a captured
 * local flag: clicking sets it, and the panel's IsDestroy predicate returns it.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class ForecastResultPopupBuildHelper
{
    /// <summary>
    /// Name rows start at y = 10 and step 70 down, so row index 2 sits at 10 - 140 = -130.
    /// </summary>
    private const float TopPosY = 10f;
    private const float Interval = 70f;
    /// <summary>
    /// The x offsets separate the left column (user picks) from the right column (results).
    /// </summary>
    private const float LeftPosX = -50f;
    private const float RightPosX = 108f;

    /// <summary>
    /// Set by Create and read by the child builders during construction, so it must be assigned
    /// before CreatePanelBuilder runs. A later Create call overwrites it.
    /// </summary>
    private static ForecastResultDto Dto;

    /// <summary>
    /// Values are passed as NameAndDepth to the children; CharaName is shared by both name columns.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        PopupBase,
        Result,
        CharaName,
        PerfectUserCountLabel,
        PerfectRateLabel,
        CloseButton,
    }

    public static void Create(ForecastResultDto dto)
    {
        // Assigned first because every builder below reads Dto while it is built.
        Dto = dto;
        CreatePanelBuilder().Create(null);
    }

    private static IVFGameObjectBuilder CreatePanelBuilder()
    {
        // Captured by two closures: the close action sets it to true, and the panel's IsDestroy
        // predicate returns it.
        var isDestroy = false;

        var panelBuilder = new VFPanelBuilder();
        { 
            panelBuilder.NameAndDepth = PanelDepth.JudgeForecastResultPopup;
            panelBuilder.Children.Add(CreateMaskBuilder());
            panelBuilder.Children.Add(CreateBackgroundBuilder(() => isDestroy = true));
            // Reports true only after the close button's click has run the action handed to the
            // background.
            panelBuilder.IsDestroy += () => isDestroy;
        }

        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder(Action close)
    {
        var background = new VFGameObjectBuilder
        {
            NameAndDepth = ForecastResultPopupBuildHelper.Depth.Background,
            Texture = MatchingTexture.PopupBaseTall,
            LocalPosition = new VFPosition(0f, 37f),
            Animation = new PopupAnimation(),
        };

        background.Children.Add(CreateCloseButtonBuilder(close));
        background.Children.Add(CreateResultImageBuilder());

        // Each picked id gets one name at TopPosY - Interval * i. The two lists are laid out
        // independently, so their lengths may differ.
        for (var i = 0; i < Dto.UserForecast.Count; i++)
        {
            background.Children.Add(CreateForecastCharaNameBuilder(Dto.UserForecast[i], TopPosY - (Interval * i)));
        }
        for (var i = 0; i < Dto.Result.Count; i++)
        {
            background.Children.Add(CreateResultCharaNameBuilder(Dto.Result[i], TopPosY - (Interval * i)));
        }

        background.Children.Add(CreatePopupBaseBuilder());
        background.Children.Add(CreatePerfectUserCountLabelBuilder());
        background.Children.Add(CreatePerfectRateLabelBuilder());

        return background;
    }

    /// <summary>
    /// 中身
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBaseBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBase,
            Texture = MatchingTexture.ForecastResultPopup,
        };
    }

    private static IVFGameObjectBuilder CreateResultImageBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Result,
            Texture = Dto.IsSuccess ? MatchingTexture.ForecastResultPerfect : MatchingTexture.ForecastResultMiss,
            LocalPosition = new VFPosition(0f, 207f),
        };
    }

    private static IVFGameObjectBuilder CreateForecastCharaNameBuilder(int charaId, float positionY)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CharaName,
            Texture = new DlTexture("object_chara_name_straight_" + charaId + ".png"),
            LocalPosition = new VFPosition(LeftPosX, positionY),
        };
    }

    private static IVFGameObjectBuilder CreateResultCharaNameBuilder(int charaId, float positionY)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CharaName,
            Texture = new DlTexture("object_chara_name_straight_" + charaId + ".png"),
            LocalPosition = new VFPosition(RightPosX, positionY)
        };
    }

    private static IVFGameObjectBuilder CreatePerfectUserCountLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.PerfectUserCountLabel,
            Message = new VFMessage(Dto.PerfectUserCount.ToString()),
            FontSize = 24,
            Height = 24,
            Width = 110,
            LocalPosition = new VFPosition(62f, -326f),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ShrinkContent,
            FontColor = SiteSettings.SiteColorMain,   
        };
    }

    private static IVFGameObjectBuilder CreatePerfectRateLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.PerfectRateLabel,
            Message = new VFMessage(Dto.PerfectRate.ToString()),
            FontSize = 24,
            Height = 24,
            Width = 110,
            LocalPosition = new VFPosition(35f, -353f),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ShrinkContent,
            FontColor = SiteSettings.SiteColorMain,
        };
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close)
    {
        var closebutton = new VFButtonBuilder
        {
            NameAndDepth = ForecastResultPopupBuildHelper.Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5, -389),
        };
        closebutton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        closebutton.SE = ResourceSE.SE_02;
        // Runs the action from CreatePanelBuilder, which flips the panel's destroy flag.
        closebutton.OnClick += close;

        return closebutton;
    }
}
