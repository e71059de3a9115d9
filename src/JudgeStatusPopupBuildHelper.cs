/*
 * Builds the judge status popup from data fetched by JudgeStatusDao. Create stores the fetched
 * result in the static Dto and only then builds the panel, so every builder method can read Dto.
 * The scroll view stacks fixed-position children: card count, vote counts, forecast plates, the
 * comment bar, and up to four comment slots. The number of comments present sets BottomObjectPosY,
 * which the scroll view's creation callback later reads to size the draggable area. A missing
 * forecast or missing comment data is replaced by a placeholder balloon with a message.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class JudgeStatusPopupBuildHelper
{
    /// <summary>
    /// Members take the values 0 to 19 in declaration order, and those values go to NameAndDepth
    /// for each element, so reordering them changes what every element receives.
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBackground,
        ScrollViewParent,
        ScrollArea,
        Background,
        Logo,
        CardCountBg,
        CardCountLabel,
        VoteCountBg,
        VoteCountLabel,
        ForecastTitle,
        ForecastBg,
        NamePlate,
        CommentBar,
        CommentBg,
        ApproachBar,
        CommentFrame,
        ProfileLabel,
        CommentLabel,
        CloseButton,
    }

    /// <summary>
    /// These four constants form a two-by-two grid for the vote labels: A at left/upper, B at
    /// right/upper, C at left/lower and D at right/lower, relative to the vote count background.
    /// </summary>
    private const float LeftVoteCountX = -61;
    private const float RightVoteCountX = 130;
    private const float UpperVoteCountY = 2;
    private const float LowerVoteCountY = -50;
    /// <summary>
    /// This is the fixed top edge of the scrollable content. CreateScrollAreaBuilder subtracts
    /// BottomObjectPosY from it to get the drag area's height.
    /// </summary>
    private const float TopObjectPosY = 360;

    /// <summary>
    /// This holds the latest fetched result. It must be assigned before any builder method below
    /// runs, since they all read it directly.
    /// </summary>
    private static JudgeStatusDto Dto;
    /// <summary>
    /// This is the lowest content Y for the current Dto. CreateScrollViewBuilder writes it and
    /// CreateScrollAreaBuilder reads it, so it is only meaningful after the children have been
    /// added.
    /// </summary>
    private static float BottomObjectPosY;

    public static void Create()
    {
        // The panel is built inside the DAO callback, so Dto is always assigned before
        // CreatePanelBuilder and its helpers read it.
        new JudgeStatusDao(dto => {
            Dto = dto;
            CreatePanelBuilder().Create();
        }).Execute();
    }

    private static IVFPanelBuilder CreatePanelBuilder()
    {
        // This flag is captured by both lambdas below. The close button's action sets it to true,
        // and the panel's IsDestroy handler returns it.
        var isDestroy = false;

        var builder = new VFPanelBuilder();
        builder.IsDestroy += () => isDestroy;
        builder.NameAndDepth = PanelDepth.StatusPopup;

        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(CreatePopupBackgroundBuilder(() => isDestroy = true));

        return builder;
    }

    private static VFGameObjectBuilder CreateCommonMask()
    {
        // This is a full-screen sliced backdrop sized from ScreenUtil's mask dimensions and drawn
        // at the lowest depth.
        return new VFGameObjectBuilder {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition { X = 0, Y = 0, Z = 0 },
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    private static VFButtonBuilder CreateCloseButton(Action close)
    {
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition { X = 0, Y = -389, Z = 0 },
            SE = ResourceSE.SE_02,
        };
        // The supplied close action runs on click, which here flips the panel's isDestroy flag.
        builder.OnClick += close;
        return builder;
    }

    private static IVFGameObjectBuilder CreatePopupBackgroundBuilder(Action close)
    {
        return new VFGameObjectBuilder {
            Position = new VFPosition { X = 0, Y = 37f, Z = 0 },
            Texture = JudgeStatusTexture.BgPopup,
            NameAndDepth = Depth.PopupBackground,
            Children = {
                CreateLogoBuilder(),
                CreateCloseButton(close),
                CreateScrollViewParentBuilder(),
                CreateBackgroundBuilder(),
            },
            Animation = new PopupAnimation(),
        };
    }

    private static IVFGameObjectBuilder CreateLogoBuilder()
    {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 0, Y = 317, Z = 0 },
            Texture = Dto.LogoImage,
            NameAndDepth = Depth.Logo,
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder {
            Texture = JudgeStatusTexture.Background,
            NameAndDepth = Depth.Background,
        };
    }

    private static IVFGameObjectBuilder CreateScrollViewParentBuilder()
    {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 0, Y = -60f, Z = 0 },
            NameAndDepth = Depth.ScrollViewParent,
            Children = { CreateScrollViewBuilder() },
        };
    }

    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        // The callback builds the scroll area into the created scroll view object. It then calls
        // ResetPosition so NGUI recomputes the content bounds with the new area and returns to the
        // start position. The callback reads BottomObjectPosY when it runs; this method sets that
        // field further down.
        var builder = new VFScrollViewBuilder(gameObject => {
            CreateScrollAreaBuilder().Create(gameObject);
            gameObject.GetComponent<UIScrollView>().ResetPosition();
        });
        builder.NameAndDepth = PanelDepth.StatusPopupScrollView;
        // The viewport is 450 by 633. DisableDragIfFits stops dragging when the content fits
        // inside that viewport.
        builder.Width = 450;
        builder.Height = 633;
        builder.DisableDragIfFits = true;
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        builder.Children.Add(CreateOwnCardCountBgBuilder());
        builder.Children.Add(CreateVoteCountBgBuilder());
        builder.Children.Add(CreateForecastBgBuilder());
        builder.Children.Add(CreateForecastTitleBuilder());
        builder.Children.Add(CreateCommentBarBuilder());
        // With no comment info, one placeholder balloon is shown and the content bottom is fixed
        // at -495.
        if (Dto.CommentInfo == null)
        {
            builder.Children.Add(CreateNoCommentBuilder());
            BottomObjectPosY = -495;
        }
        else
        {
            // This counts only the comments that are present. Each present comment takes the next
            // free slot, so if only B and D exist, they occupy slots 0 and 1 while keeping the
            // ApproachB and ApproachD bar textures.
            var commentIndex = 0;
            if (Dto.CommentInfo.CommentA != null)
            {
                builder.Children.Add(CreateApproachBarBuilder(commentIndex, JudgeStatusTexture.ApproachA));
                builder.Children.Add(CreateCommentBgBuilder(commentIndex, Dto.CommentInfo.CommentA));
                commentIndex++;
            }
            if (Dto.CommentInfo.CommentB != null)
            {
                builder.Children.Add(CreateApproachBarBuilder(commentIndex, JudgeStatusTexture.ApproachB));
                builder.Children.Add(CreateCommentBgBuilder(commentIndex, Dto.CommentInfo.CommentB));
                commentIndex++;
            }
            if (Dto.CommentInfo.CommentC != null)
            {
                builder.Children.Add(CreateApproachBarBuilder(commentIndex, JudgeStatusTexture.ApproachC));
                builder.Children.Add(CreateCommentBgBuilder(commentIndex, Dto.CommentInfo.CommentC));
                commentIndex++;
            }
            if (Dto.CommentInfo.CommentD != null)
            {
                builder.Children.Add(CreateApproachBarBuilder(commentIndex, JudgeStatusTexture.ApproachD));
                builder.Children.Add(CreateCommentBgBuilder(commentIndex, Dto.CommentInfo.CommentD));
                commentIndex++;
            }
            // The 145 stride must match the one in CreateApproachBarBuilder and
            // CreateCommentBgBuilder. For example, one comment gives -490, and four comments give
            // -490 - 435 = -925. A non-null CommentInfo with all four comments null leaves the
            // index at 0 and gives -345.
            BottomObjectPosY = -490 - 145 * (commentIndex - 1);
        }
        return builder;
    }

    private static IVFGameObjectBuilder CreateScrollAreaBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ScrollArea;
        builder.Width = 450;
        // The height spans from TopObjectPosY down to BottomObjectPosY. Four comments give 360 -
        // (-925) = 1285, and no comment info gives 360 + 495 = 855.
        builder.Height = (int)(TopObjectPosY - BottomObjectPosY);
        builder.LocalPosition = new VFPosition {
            X = 0,
            Y = (665f - builder.Height) / 2f,
            Z = 0
        };
        // UIDragScrollView forwards drags on this area to the enclosing UIScrollView, so the whole
        // content height can be dragged.
        builder.AddSetting += gameObject => gameObject.AddComponent<UIDragScrollView>();
        return builder;
    }

    private static IVFGameObjectBuilder CreateOwnCardCountBgBuilder()
    {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X= 0, Y = 300, Z = 0 },
            NameAndDepth = Depth.CardCountBg,
            Texture = JudgeStatusTexture.BgOwnCardCount,
            Children = { CreateOwnCardCountLabelBuilder() },
        };
    }

    private static IVFGameObjectBuilder CreateOwnCardCountLabelBuilder()
    {
        // X = 61 shifts the count to the right of the card image inside the background. The card
        // count is converted to text as is.
        return new VFLabelBuilder {
            LocalPosition = new VFPosition { X = 61, Y = 0, Z = 0 },
            NameAndDepth = Depth.CardCountLabel,
            Message = new VFMessage(Dto.OwnCardCount.ToString()),
            FontSize = 18,
            Height = 18,
            Width = 80,
            FontColor = new Color(0.2f, 0.2f, 0.2f),
        };
    }

    private static IVFGameObjectBuilder CreateVoteCountBgBuilder()
    {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 0, Y = 183, Z = 0 },
            NameAndDepth = Depth.VoteCountBg,
            Texture = JudgeStatusTexture.BgVoteCount,
            Children = {
                CreateVoteCountAmountLabelBuilder(),
                CreateVoteCountALabelBuilder(),
                CreateVoteCountBLabelBuilder(),
                CreateVoteCountCLabelBuilder(),
                CreateVoteCountDLabelBuilder(),
            },
        };
    }

    private static IVFGameObjectBuilder CreateVoteCountAmountLabelBuilder()
    {
        // The [b] prefix is NGUI bold markup and is applied only to the total. ShrinkContent
        // scales large totals down to fit the 80-wide label.
        return new VFLabelBuilder {
            LocalPosition = new VFPosition { X = 73, Y = 56, Z = 0 },
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage("[b]" + Dto.VoteCountInfo.VoteCountAmount),
            FontSize = 28,
            Height = 28,
            Width = 80,
            FontColor = SiteSettings.SiteColorMain,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private static IVFGameObjectBuilder CreateVoteCountALabelBuilder()
    {
        // The per-option counts share a 70-wide, right-aligned style. ShrinkContent keeps long
        // numbers inside that width instead of letting them overflow the grid cell.
        return new VFLabelBuilder {
            LocalPosition = new VFPosition { X = LeftVoteCountX, Y = UpperVoteCountY, Z = 0 },
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage(Dto.VoteCountInfo.VoteCountA.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 70,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private static IVFGameObjectBuilder CreateVoteCountBLabelBuilder()
    {
        return new VFLabelBuilder {
            LocalPosition = new VFPosition { X = RightVoteCountX, Y = UpperVoteCountY, Z = 0 },
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage(Dto.VoteCountInfo.VoteCountB.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 70,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private static IVFGameObjectBuilder CreateVoteCountCLabelBuilder()
    {
        return new VFLabelBuilder {
            LocalPosition = new VFPosition { X = LeftVoteCountX, Y = LowerVoteCountY, Z = 0 },
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage(Dto.VoteCountInfo.VoteCountC.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 70,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private static IVFGameObjectBuilder CreateVoteCountDLabelBuilder()
    {
        return new VFLabelBuilder {
            LocalPosition = new VFPosition { X = RightVoteCountX, Y = LowerVoteCountY, Z = 0 },
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage(Dto.VoteCountInfo.VoteCountD.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 70,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private static IVFGameObjectBuilder CreateForecastTitleBuilder()
    {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 0, Y = 68, Z = 0 },
            NameAndDepth = Depth.ForecastTitle,
            Texture = JudgeStatusTexture.ForecastTitle,
        };
    }

    private static IVFGameObjectBuilder CreateForecastBgBuilder()
    {
        var builder = new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 0, Y = -114, Z = 0 },
            NameAndDepth = Depth.ForecastBg,
        };

        // Without forecast data, a plate texture is stretched to 380 by 305 as a sliced sprite.
        // The border sets the edge widths that stay unstretched.
        if (Dto.ForecastInfo == null)
        {
            builder.Texture = JudgeStatusTexture.BgNoForecast;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
            builder.Width = 380;
            builder.Height = 305;
            builder.AddSetting += gameObject => {
                var component = gameObject.GetComponent<UITexture>();
                component.border = new Vector4(19, 25, 21, 20);
            };
        }
        else
        {
            builder.Texture = JudgeStatusTexture.BgForecast;
        }

        // The same null test also chooses the children: either the placeholder or the four
        // forecast plates.
        if (Dto.ForecastInfo == null)
        {
            builder.Children.Add(CreateNoForecastBuilder());
        }
        else
        {
            builder.Children.Add(CreateForecastABuilder());
            builder.Children.Add(CreateForecastBBuilder());
            builder.Children.Add(CreateForecastCBuilder());
            builder.Children.Add(CreateForecastDBuilder());
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateNoForecastBuilder()
    {
        // This reuses the NoComment balloon texture and the CommentBg depth of the no-comment
        // placeholder. The collider is turned off, so the balloon does not take input.
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 0, Y = -2, Z = 0 },
            NameAndDepth = Depth.CommentBg,
            Texture = JudgeStatusTexture.NoComment,
            HasBoxCollider = false,
            Children = { CreateNoForecastLabelBuilder() },
        };
    }

    private static IVFGameObjectBuilder CreateNoForecastLabelBuilder()
    {
        var builder = new VFLabelBuilder {
            LocalPosition = new VFPosition { X = 51, Y = 18, Z = 0 },
            NameAndDepth = Depth.CommentLabel,
            Message = Message.NoForecast,
            FontSize = 20,
            Height = 40,
            Width = 156,
            Alignment = NGUIText.Alignment.Center,
            Effect = UILabel.Effect.Shadow,
            EffectColor = new Color(0, 0, 0, 0.2f),
        };
        // The label's shadow offset is applied to the UILabel component after creation through
        // AddSetting.
        builder.AddSetting += gameObject =>
        {
            var component = gameObject.GetComponent<UILabel>();
            component.effectDistance = new Vector2(2, 2);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateForecastABuilder()
    {
        // The four forecast plates are spaced 68.5 apart: A at 100, B at 31.5, C at -37 and D at
        // -105.5. Their textures come from Dto.ForecastInfo, not from JudgeStatusTexture.
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 45, Y = 100, Z = 0 },
            NameAndDepth = Depth.NamePlate,
            Texture = Dto.ForecastInfo.ApproachA,
            HasBoxCollider = false,
        };
    }

    private static IVFGameObjectBuilder CreateForecastBBuilder()
    {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 45, Y = 31.5f, Z = 0 },
            NameAndDepth = Depth.NamePlate,
            Texture = Dto.ForecastInfo.ApproachB,
            HasBoxCollider = false,
        };
    }

    private static IVFGameObjectBuilder CreateForecastCBuilder()
    {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 45, Y = -37, Z = 0 },
            NameAndDepth = Depth.NamePlate,
            Texture = Dto.ForecastInfo.ApproachC,
            HasBoxCollider = false,
        };
    }

    private static IVFGameObjectBuilder CreateForecastDBuilder()
    {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 45, Y = -105.5f, Z = 0 },
            NameAndDepth = Depth.NamePlate,
            Texture = Dto.ForecastInfo.ApproachD,
            HasBoxCollider = false,
        };
    }

    private static IVFGameObjectBuilder CreateCommentBarBuilder()
    {
        // The comment bar sits at -328, above the first comment slot, whose bar is at -390.
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 0, Y = -328, Z = 0 },
            NameAndDepth = Depth.CommentBar,
            Texture = JudgeStatusTexture.CommentBar,
        };
    }

    private static IVFGameObjectBuilder CreateNoCommentBuilder()
    {
        // This placeholder sits at -433, which lies inside the -495 bottom set for the no-comment
        // case.
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = 0, Y = -433, Z = 0 },
            NameAndDepth = Depth.CommentBg,
            Texture = JudgeStatusTexture.NoComment,
            HasBoxCollider = false,
            Children = { CreateNoCommentLabelBuilder() },
        };
    }

    private static IVFGameObjectBuilder CreateNoCommentLabelBuilder()
    {
        var builder = new VFLabelBuilder {
            LocalPosition = new VFPosition { X = 53, Y = 15, Z = 0 },
            NameAndDepth = Depth.CommentLabel,
            Message = Message.NoComment,
            FontSize = 20,
            Height = 40,
            Width = 200,
            Alignment = NGUIText.Alignment.Center,
            Effect = UILabel.Effect.Shadow,
            EffectColor = new Color(0, 0, 0, 0.2f),
        };
        builder.AddSetting += gameObject =>
        {
            var component = gameObject.GetComponent<UILabel>();
            component.effectDistance = new Vector2(2, 2);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateApproachBarBuilder(int commentIndex, IVFTexture texture)
    {
        // The bar Y steps down by 145 per slot. For example, slot 2 gives -390 - 290 = -680, which
        // is 60 above its comment frame at -740.
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = -13, Y = -390 - commentIndex * 145, Z = 0 },
            NameAndDepth = Depth.ApproachBar,
            Texture = texture,
            Width = 350,
            Height = 28,
        };
    }

    private static IVFGameObjectBuilder CreateCommentBgBuilder(int commentIndex, JudgeStatusCommentDto comment)
    {
        // The frame Y is -450 - 145 × slot, so it stays 60 below its approach bar. The frame
        // sprite comes from the comment itself, and its children show the body text and the
        // age/job line.
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition { X = -5, Y = -450 - commentIndex * 145, Z = 0 },
            NameAndDepth = Depth.CommentFrame,
            Sprite = comment.Background,
            Width = 340,
            Height = 100,
            Children = {
                CreateCommentBodyLabelBuilder(comment.Body),
                CreateProfileLabelBuilder(comment.Age, comment.Job),
            },
        };
    }

    private static IVFGameObjectBuilder CreateCommentBodyLabelBuilder(IVFMessage body)
    {
        var builder = new VFLabelBuilder {
            LocalPosition = new VFPosition { X = 67, Y = 7, Z = 0 },
            NameAndDepth = Depth.CommentLabel,
            Message = body,
            FontSize = 15,
            Height = 30,
            Width = 180,
            Alignment = NGUIText.Alignment.Left,
            Effect = UILabel.Effect.Shadow,
            EffectColor = StringUtil.HexToColor("#AEAEAE"),
        };
        // This gives the body text a 1.8 by 1 shadow offset in the grey effect colour set above.
        builder.AddSetting += gameObject =>
        {
            var component = gameObject.GetComponent<UILabel>();
            component.effectDistance = new Vector2(1.8f, 1);
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateProfileLabelBuilder(int age, string job)
    {
        return new VFLabelBuilder {
            LocalPosition = new VFPosition { X = 62, Y = -25, Z = 0 },
            NameAndDepth = Depth.ProfileLabel,
            Message = new VFMessage(age + "歳　" + job),
            FontSize = 12,
            Height = 12,
            Width = 200,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Right,
        };
    }
}
