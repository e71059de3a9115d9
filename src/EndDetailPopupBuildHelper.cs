/*
 * Builds the ending-detail popup for one AchievementDto: a full-screen mask panel that holds a
 * popup panel with the detail texture, a close button and eight number labels. The labels give the
 * S, A, B and C rank hurdles for Motedo and for Milume. Create builds the tree and calls Create on
 * it in one step. Closing works through a flag captured in CreateMaskPanelBuilder: the close
 * button's click sets it, and the panel's IsDestroy callback returns it. Label positions come from
 * a four-column, two-row grid whose rows move up by 7 units while the story's season is
 * DoubtThree.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class EndDetailPopupBuildHelper
{
    /// <summary>
    /// Column X positions of the rank labels, from S on the left to C on the right; the Motedo and
    /// the Milume label of a rank share its column.
    /// </summary>
    private const float SRankPositionX = -136;
    private const float ARankPositionX = -44;
    private const float BRankPositionX = 52;
    private const float CRankPositionX = 145;
    /// <summary>
    /// Row Y positions. The DoubtThree values sit 7 units higher than the default ones (184 against
    /// 177, 131 against 124), so the two rows stay 53 apart in both layouts.
    /// </summary>
    private const float MotedoPositionY = 177;
    private const float MilumePositionY = 124;
    private const float DoubtThreeMotedoPositionY = 184;
    private const float DoubtThreeMilumePositionY = 131;
    /// <summary>
    /// Values given to NameAndDepth of the popup's game objects.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        Detail,
        Label,
        Button
    }
    public static void Create(AchievementDto dto)
    {
        CreateMaskPanelBuilder(dto).Create();
    }

    private static IVFPanelBuilder CreateMaskPanelBuilder(AchievementDto dto)
    {
        // Local to this call, so each popup gets its own flag; the close lambda and the IsDestroy
        // callback both capture this same variable.
        bool isDestroy = false;

        Action close = () => {
            isDestroy = true;
        };

        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.PopupMask;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreatePanelBuilder(close, dto));
        // Reports false until the close button is clicked and true after that, because nothing
        // resets the flag.
        builder.IsDestroy += ( () => isDestroy );
        return builder;
    }

    /// <summary>
    /// Sliced sprite stretched to ScreenUtil's mask size, placed under the popup panel in the mask
    /// panel.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth
        };
    }

    private static IVFPanelBuilder CreatePanelBuilder(Action close, AchievementDto dto)
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.CommonPopup,
            Children =
                {
                    CreatePopupBackgroundBuilder(close, dto)
                }
        };
    }

    /// <summary>
    /// The hurdle ints are passed by value and turned into label text here, so later changes to
    /// dto's hurdle fields do not reach labels already built.
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder(Action close, AchievementDto dto)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.BgPopupLarge,
            Animation = new PopupAnimation(),
            Children =
                {
                    CreateEndDetailBuilder(dto.EndDetail),
                    CreateCloseButtonBuilder(close),
                    CreateSRankMotedoBuilder(dto.SRankHurdleMotedo),
                    CreateARankMotedoBuilder(dto.ARankHurdleMotedo),
                    CreateBRankMotedoBuilder(dto.BRankHurdleMotedo),
                    CreateCRankMotedoBuilder(dto.CRankHurdleMotedo),
                    CreateSRankMilumeBuilder(dto.SRankHurdleMilume),
                    CreateARankMilumeBuilder(dto.ARankHurdleMilume),
                    CreateBRankMilumeBuilder(dto.BRankHurdleMilume),
                    CreateCRankMilumeBuilder(dto.CRankHurdleMilume),
                }
        };
    }

    /// <summary>
    /// Shows dto.EndDetail as a plain texture child of the popup background.
    /// </summary>
    private static IVFGameObjectBuilder CreateEndDetailBuilder(IVFTexture texture)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Detail,
            Texture = texture
        };
    }

    /// <summary>
    /// Only sets the shared close flag; the popup goes away once IsDestroy reports true. Sits at
    /// (0, -360), plays SE_02 and scales up while pressed.
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action close)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.Position = new VFPosition(0, -360, 0);
        builder.OnClick += close;
        builder.SE = ResourceSE.SE_02;
        builder.AddSetting += delegate (GameObject gameObject)
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        return builder;
    }

    // ハードル必要モテ度設定
    private static IVFGameObjectBuilder CreateSRankMotedoBuilder(int motedo)
    {
        // Each of the eight label builders makes the same 16-point, 25 by 50 label showing the
        // number as text; only the column constant and the row differ. SeasonId is read when the
        // builder is made: the S-rank Motedo label lands at (-136, 184) for DoubtThree and at
        // (-136, 177) otherwise.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(motedo.ToString()),
            FontSize = 16,
            Position = SessionManager.Story.SeasonId == SeasonId.DoubtThree ? new VFPosition(SRankPositionX, DoubtThreeMotedoPositionY, 0) : new VFPosition(SRankPositionX, MotedoPositionY, 0),
            Height = 25,
            Width = 50
        };
    }
    private static IVFGameObjectBuilder CreateARankMotedoBuilder(int motedo)
    {
        // Column -44, with the same row rule as the S-rank label.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(motedo.ToString()),
            FontSize = 16,
            Position = SessionManager.Story.SeasonId == SeasonId.DoubtThree ? new VFPosition(ARankPositionX, DoubtThreeMotedoPositionY, 0) : new VFPosition(ARankPositionX, MotedoPositionY, 0),
            Height = 25,
            Width = 50
        };
    }
    private static IVFGameObjectBuilder CreateBRankMotedoBuilder(int motedo)
    {
        // Column 52, with the same row rule.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(motedo.ToString()),
            FontSize = 16,
            Position = SessionManager.Story.SeasonId == SeasonId.DoubtThree ? new VFPosition(BRankPositionX, DoubtThreeMotedoPositionY, 0) : new VFPosition(BRankPositionX, MotedoPositionY, 0),
            Height = 25,
            Width = 50
        };
    }
    private static IVFGameObjectBuilder CreateCRankMotedoBuilder(int motedo)
    {
        // Column 145, the rightmost.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(motedo.ToString()),
            FontSize = 16,
            Position = SessionManager.Story.SeasonId == SeasonId.DoubtThree ? new VFPosition(CRankPositionX, DoubtThreeMotedoPositionY, 0) : new VFPosition(CRankPositionX, MotedoPositionY, 0),
            Height = 25,
            Width = 50
        };
    }
    // ハードル必要ミルメ度設定
    private static IVFGameObjectBuilder CreateSRankMilumeBuilder(int milume)
    {
        // Milume row: (-136, 131) for DoubtThree and (-136, 124) otherwise, 53 below the Motedo
        // label of the same rank.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(milume.ToString()),
            FontSize = 16,
            Position = SessionManager.Story.SeasonId == SeasonId.DoubtThree ? new VFPosition(SRankPositionX, DoubtThreeMilumePositionY, 0) : new VFPosition(SRankPositionX, MilumePositionY, 0),
            Height = 25,
            Width = 50
        };
    }
    private static IVFGameObjectBuilder CreateARankMilumeBuilder(int milume)
    {
        // Column -44 on the Milume row.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(milume.ToString()),
            FontSize = 16,
            Position = SessionManager.Story.SeasonId == SeasonId.DoubtThree ? new VFPosition(ARankPositionX, DoubtThreeMilumePositionY, 0) : new VFPosition(ARankPositionX, MilumePositionY, 0),
            Height = 25,
            Width = 50
        };
    }
    private static IVFGameObjectBuilder CreateBRankMilumeBuilder(int milume)
    {
        // Column 52 on the Milume row.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(milume.ToString()),
            FontSize = 16,
            Position = SessionManager.Story.SeasonId == SeasonId.DoubtThree ? new VFPosition(BRankPositionX, DoubtThreeMilumePositionY, 0) : new VFPosition(BRankPositionX, MilumePositionY, 0),
            Height = 25,
            Width = 50
        };
    }
    private static IVFGameObjectBuilder CreateCRankMilumeBuilder(int milume)
    {
        // Column 145 on the Milume row.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(milume.ToString()),
            FontSize = 16,
            Position = SessionManager.Story.SeasonId == SeasonId.DoubtThree ? new VFPosition(CRankPositionX, DoubtThreeMilumePositionY, 0) : new VFPosition(CRankPositionX, MilumePositionY, 0),
            Height = 25,
            Width = 50
        };
    }
}
