/*
 * Builds the judge menu popup that the my page menu button opens. Create stores the matching flag
 * in a static field and then builds the panel, so every builder below reads the value from the
 * most recent call. The panel holds a full-screen mask and a background. The background carries a
 * close button, a character image, and buttons for comments, ranking, matching (only while
 * matching is open) and judge news. The close button flips a flag that the panel's IsDestroy
 * reports.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public static class JudgeMypageMenuPopupBuildHelper
{
    private enum Depth
    {
        Mask,
        Background,
        CommentButton,
        RankingButton,
        MatchingButton,
        JudgeInfo,
        Charm,
        CloseButton,
    }

    /// <summary>
    /// Shared by every builder in this class, so it must be set before CreatePanel runs, which
    /// Create does.
    /// </summary>
    private static bool IsMatchingOpen;

    public static void Create(bool isMatchingOpen)
    {
        IsMatchingOpen = isMatchingOpen;

        CreatePanel().Create();
    }

    private static IVFGameObjectBuilder CreatePanel()
    {
        // Each panel gets its own flag. The close button's action sets it to false, and IsDestroy
        // then returns true.
        bool isExist = true;
        Action close = () => isExist = false;
        return new VFPanelBuilder
               {
                   NameAndDepth = PanelDepth.PopupMask,
                   Children = { CreateMaskBuilder(),
                                CreateBackgroundBuilder(close),
                                },

                   IsDestroy = () => !isExist,
               };
    }

    /// <summary>
    /// A sliced sprite stretched to ScreenUtil's mask width and height.
    /// </summary>
    private static VFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
               {
            NameAndDepth = Depth.Mask,
                   Sprite = PopUpAtlas.CommonMaskBackground,
                   Height = ScreenUtil.MaskHeight,
                   Width = ScreenUtil.MaskWidth,
                   SpriteType = UIBasicSprite.Type.Sliced,
               };
    }

    private static VFGameObjectBuilder CreateBackgroundBuilder(Action close)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder()
                                      {
                                          NameAndDepth = Depth.Background,
                                          Texture = JudgeMypageTexture.MenuBase,
                                          Animation = new PopupAnimation(),
                                          Position = new VFPosition(0f, 25f),
                                      };

        // The close button is added first and receives the panel's close action.
        builder.Children.Add(CreateCloseButton(close));
        builder.Children.Add(CreateCharmKnigtRightBuilder());
        builder.Children.Add(CreateCommentButtonBuilder());
        builder.Children.Add(CreateRankingButtonBuilder());

        // 魔法戦争募集中の場合のみ配置
        if (IsMatchingOpen)
        {
            builder.Children.Add(CreateMatchingButtonBuilder());
        }

        builder.Children.Add(CreateJudgeInfoButtonBuilder());

        return builder;
    }

    private static VFButtonBuilder CreateCommentButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
                                  {
                                      NameAndDepth = Depth.CommentButton,

                                      Texture = JudgeMypageTexture.CommentButton,
                                      SE = ResourceSE.SE_01,
                                      AddSetting = ButtonUtility.PressedScaleUpEffect,

                                      OnClick = () => Scene.JudgeCommentSend.Move()
                                  };
        // The layout depends on matching. When it is open, the four buttons use Position at y 140,
        // 62, -15 and -93. When it is closed, the three remaining buttons use LocalPosition at y
        // 96, -1 and -102.
        if (IsMatchingOpen)
        {
            builder.Position = new VFPosition(2f,140f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(2f,96f);
        }
        return builder;
    }

    private static VFButtonBuilder CreateRankingButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
                                  {
                                      NameAndDepth = Depth.RankingButton,

                                      Texture = JudgeMypageTexture.RankingButton,
                                      SE = ResourceSE.SE_01,
                                      AddSetting = ButtonUtility.PressedScaleUpEffect,

                                      OnClick = () => Scene.VoteRanking.Move()
                                  };

        if (IsMatchingOpen)
        {
            builder.Position = new VFPosition(2f,62f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(2f,-1f);
        }
        return builder;
    }

    private static VFButtonBuilder CreateMatchingButtonBuilder()
    {
        return new VFButtonBuilder
               {
                   NameAndDepth = Depth.MatchingButton,
                   Position = new VFPosition(2f, -15f),
                   Texture = JudgeMypageTexture.MatchingButton,
                   SE = ResourceSE.SE_01,
                   AddSetting = ButtonUtility.PressedScaleUpEffect,
                   OnClick = () => Scene.Matching.Move()
               };
    }

    /// <summary>
    /// Each click creates a fresh JudgeNewsPopup with no close action.
    /// </summary>
    private static VFButtonBuilder CreateJudgeInfoButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder
                                  {
                                      NameAndDepth = Depth.JudgeInfo,

                                      Texture = JudgeMypageTexture.JudgeInfoButton,
                                      SE = ResourceSE.SE_01,
                                      AddSetting = ButtonUtility.PressedScaleUpEffect,

                                      OnClick = () => new JudgeNewsPopup().Create()
                                  };
        if (IsMatchingOpen)
        {
            builder.Position = new VFPosition(2f,-93f);
        }
        else
        {
            builder.LocalPosition = new VFPosition(2f,-102f);
        }
        return builder;
    }

    /// <summary>
    /// Plays SE_02 where the other buttons play SE_01, and its click runs the close action passed
    /// in.
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButton(Action action)
    {
        return new VFButtonBuilder
               {
                   NameAndDepth = Depth.CloseButton,
                   Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
                   LocalPosition = new VFPosition(0f, -279f),
                   AddSetting = ButtonUtility.PressedScaleUpEffect,
                   SE = ResourceSE.SE_02,
                   OnClick = action,
               };
    }
    private static VFGameObjectBuilder CreateCharmKnigtRightBuilder()
    {
        // The constructor delegate sets the widget pivot to Top, so the local position (141, 211)
        // places the top centre of the sprite.
        return new VFGameObjectBuilder(gameObject =>
                {
                    UIWidget widget = gameObject.GetComponent<UIWidget>();
                    widget.pivot = UIWidget.Pivot.Top;
                })
               {
                   NameAndDepth = Depth.Charm,
                   Sprite = PopUpAtlas.ObjectPopupCharmKnigtRight,
                   LocalPosition = new VFPosition(141f, 211f),
                   Animation = new CharmRightAnimation(),
               };
    }
}
