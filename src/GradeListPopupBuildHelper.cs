/*
 * Builds a scrollable popup of grade rows, each showing a frame, the grade text and a vote count,
 * laid out so that the row at MyGradeIndex is in view. Create copies MyGradeIndex into a static
 * field before building, because CreateScrollViewBuilder reads it to choose between two layouts.
 * It then creates a panel with a mask and an animated background, which holds the close button,
 * the scroll view, a base texture and a header. The close button's action sets a local flag that
 * the panel's IsDestroy check returns.
 */
using UnityEngine;
using LANNEZO.Core;

public static class GradeListPopupBuildHelper {
    private const float MyGradePositionY = 220;
    private const float SpaceY = 60f;

    /// <summary>
    /// Set by Create and read while the scroll view is built; each call to Create overwrites it.
    /// </summary>
    private static int MyGradeIndex;

    public static void Create(GradeListDto gradeList) {
        MyGradeIndex = gradeList.MyGradeIndex;
        var builder = CreatePanelBuilder(gradeList.GradeList);
        builder.Create(null);
    }

    private static IVFGameObjectBuilder CreatePanelBuilder(System.Collections.Generic.IList<GradeDto> gradeList) {
        // Captured by both lambdas: closing sets it, and the added IsDestroy check returns it.
        var isDestroy = false;

        var builder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.StatusPopup,

            Children = {
                CreateMaskBuilder(),
                CreateBackgroundBuilder(gradeList, () => isDestroy = true),
            },
        };

        // Adds the flag check to the existing IsDestroy rather than replacing it.
        builder.IsDestroy = builder.IsDestroy + (() => isDestroy);

        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder(System.Collections.Generic.IList<GradeDto> gradeList, System.Action close) {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(0, 11, 0),
            Animation = new PopupAnimation(),

            Children = {
                CreateCloseButtonBuilder(close),
                CreateScrollViewParentBuilder(gradeList),
                CreatePopupBaseBuilder(),
                CreateHeaderBuilder(),
            },
        };
    }

    private static IVFGameObjectBuilder CreatePopupBaseBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.PopupBase,
            Texture = MatchingTexture.GradeListPopup,
        };
    }

    private static IVFGameObjectBuilder CreateScrollViewParentBuilder(System.Collections.Generic.IList<GradeDto> gradeList) {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition(0, -62, 0),
            NameAndDepth = Depth.ScrollViewParent,

            Children = {
                CreateScrollViewBuilder(gradeList),
            },
        };
    }

    private static IVFGameObjectBuilder CreateScrollViewBuilder(System.Collections.Generic.IList<GradeDto> gradeList) {
        var builder = new VFScrollViewBuilder {
            NameAndDepth = PanelDepth.StatusPopupScrollView,
            Width = 400,
            Height = 488,
            MarginTop = 2000,
            MarginBottom = 2000,
            DragEffect = UIScrollView.DragEffect.None,
            DisableDragIfFits = true,
        };

        // This branch runs when more than nine rows follow MyGradeIndex. With 30 rows the bound is
        // 20, so MyGradeIndex 5 takes it. With 8 rows the bound is -2, so the else branch is used,
        // and an empty list adds no rows there.
        if (MyGradeIndex < gradeList.Count - 1 - 9) {
            var count = 0;

            foreach (var gradeInfo in gradeList) {
                // Rows go in list order, 60 apart, with row MyGradeIndex at y = 220. For
                // MyGradeIndex 5, row 0 is at 520 and row 6 is at 160.
                builder.Children.Add(CreateColliderBuilder(gradeInfo, MyGradePositionY + (SpaceY * (MyGradeIndex - count))));
                count++;
            }
        }
        else {
            // Otherwise the last row is pinned at y = -220 and each earlier row sits 60 higher,
            // with rows added last to first. With 30 rows, row 29 is at -220 and row 0 is at 1520.
            for (var i = gradeList.Count - 1; i >= 0; i--) {
                builder.Children.Add(CreateColliderBuilder(gradeList[i], -220 + (SpaceY * (gradeList.Count - 1 - i))));
            }
        }

        return builder;
    }

    /// <summary>
    /// Each row is a 400x60 transparent holder, and its children are positioned relative to its
    /// center.
    /// </summary>
    private static IVFGameObjectBuilder CreateColliderBuilder(GradeDto grade, float positionY) {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Tranparent,
            Height = 60,
            Width = 400,
            LocalPosition = new VFPosition(0, positionY, 0),

            Children = {
                CreateGradeFrameBuilder(),
                CreateGradeLabelBuilder(grade.Grade),
                CreateVoteCountLabelBuilder(grade.VoteCount),
            },
        };
    }

    private static IVFGameObjectBuilder CreateGradeFrameBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.GradeFrame,
            Texture = MatchingTexture.GradeFrame,
            HasBoxCollider = false,
        };
    }

    private static IVFGameObjectBuilder CreateGradeLabelBuilder(IVFMessage message) {
        return new VFLabelBuilder {
            NameAndDepth = Depth.GradeLabel,
            Message = message,
            Width = 271,
            Height = 61,
            FontSize = 14,
            LocalPosition = new VFPosition(-46, -2, 0),
        };
    }

    private static IVFGameObjectBuilder CreateHeaderBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Header,
            Texture = MatchingTexture.GradeListHeader,
            LocalPosition = new VFPosition(-10f, 254 , 0),
        };
    }

    /// <summary>
    /// ShrinkContent scales long counts down to fit the 36x20 box instead of letting them spill
    /// past it.
    /// </summary>
    private static IVFGameObjectBuilder CreateVoteCountLabelBuilder(int voteCount) {
        return new VFLabelBuilder {
            NameAndDepth = Depth.VoteCountLabel,
            Message = new VFMessage(voteCount.ToString()),
            Width = 36,
            Height = 20,
            LocalPosition = new VFPosition(107, -9.5f, 0),
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder(System.Action close) {
        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new VFPosition(5, -352, 0),
            SE = ResourceSE.SE_02,
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += close;

        return builder;
    }

    /// <summary>
    /// Each member is passed as NameAndDepth for one element built in this class.
    /// </summary>
    private enum Depth {
        Mask,
        Background,
        ScrollViewParent,
        PopupBase,
        Header,
        Tranparent,
        GradeFrame,
        GradeLabel,
        VoteCountLabel,
        CloseButton,
    }
}
