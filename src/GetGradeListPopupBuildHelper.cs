/*
 * Builds a popup that shows a grid of character icons from a list of GetGradeDto, two per row, and
 * opens the grade list popup for the icon that is tapped. Create assembles a tree of builders and
 * then creates it with no parent. The tree is a panel holding a screen mask and an animated
 * background; the background holds the close button, a base texture, a header and a scroll view.
 * The close button's action sets a local flag that the panel's IsDestroy check reads. The static
 * Bottom is written while the scroll view builder is assembled, and the scroll view's callback
 * reads it to size its transparent drag area.
 */
using UnityEngine;
using LANNEZO.Core;

public static class GetGradeListPopupBuildHelper {
    private const float Top = 250;
    private const float SpaceY = 195;

    /// <summary>
    /// The Y offset of the last icon row below the first, set by CreateScrollViewBuilder for each
    /// list. It is static, so each build overwrites the value that the scroll area later reads.
    /// </summary>
    private static float Bottom;

    public static void Create(System.Collections.Generic.IList<GetGradeDto> gradeList) {
        var builder = CreatePanelBuilder(gradeList);
        builder.Create(null);
    }

    private static IVFGameObjectBuilder CreatePanelBuilder(System.Collections.Generic.IList<GetGradeDto> gradeList) {
        // Captured by both lambdas below: the close button's action sets it, and the added
        // IsDestroy check returns it.
        var isDestroy = false;

        var builder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.CommonPopup,

            Children = {
                CreateMaskBuilder(),
                CreateBackgroundBuilder(gradeList, () => isDestroy = true),
            },
        };

        // Appends the flag check to whatever IsDestroy already holds, rather than replacing it.
        builder.IsDestroy = builder.IsDestroy + (() => isDestroy);

        return builder;
    }

    private static IVFGameObjectBuilder CreateMaskBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder(System.Collections.Generic.IList<GetGradeDto> gradeList, System.Action close) {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(0, 11, 0),
            Animation = new PopupAnimation(),

            Children = {
                CreateCloseButtonBuilder(close),
                CreatePopupBaseBuilder(),
                CreateHeaderBuilder(),
                CreateScrollViewParentBuilder(gradeList),
            },
        };
    }

    private static IVFGameObjectBuilder CreatePopupBaseBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.PopupBase,
            Texture = MatchingTexture.GradeListPopup,
        };
    }

    private static IVFGameObjectBuilder CreateHeaderBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Header,
            Texture = MatchingTexture.GetGradeListHeader,
            LocalPosition = new VFPosition(0, 264.5f, 0),
        };
    }

    private static IVFGameObjectBuilder CreateScrollViewParentBuilder(System.Collections.Generic.IList<GetGradeDto> gradeList) {
        return new VFGameObjectBuilder {
            LocalPosition = new VFPosition(0, -43, 0),
            NameAndDepth = Depth.ScrollViewParent,

            Children = {
                CreateScrollViewBuilder(gradeList),
            },
        };
    }

    private static IVFGameObjectBuilder CreateScrollViewBuilder(System.Collections.Generic.IList<GetGradeDto> gradeList) {
        // The callback reads Bottom when it is invoked, not when it is passed here, so Bottom must
        // already be set for this list by then.
        var builder = new VFScrollViewBuilder(gameObject => { CreateScrollAreaBuilder().Create(gameObject, null); }) {
            NameAndDepth = PanelDepth.PopupControl,
            Width = 400,
            Height = 533,
            MarginTop = 2000,
            MarginBottom = 2000,
            DragEffect = UIScrollView.DragEffect.None,
            DisableDragIfFits = true,

            Children = {
                CreateGuideLabelBuilder(),
            },
        };

        // Icons are added after the guide label, in list order, and each one's index decides its
        // column and row.
        for (var i = 0; i < gradeList.Count; i++) {
            builder.Children.Add(CreateBestMatchCharaButtonBuilder(gradeList[i], i));
        }

        // (Count - 1) / 2 is integer division and gives the index of the last row. For 5 items it
        // is 2, so Bottom = -390; for 4 items it is 1, so Bottom = -195; for an empty list (-1) /
        // 2 truncates to 0.
        Bottom = 0 - (gradeList.Count - 1) / 2 * SpaceY;

        return builder;
    }

    private static IVFGameObjectBuilder CreateBestMatchCharaButtonBuilder(GetGradeDto grade, int index) {
        float x = 0;

        // Even indexes go in the left column and odd indexes in the right, so index 3 lands at x =
        // 83.
        if (index % 2 == 0) {
            x = -83;
        }
        else {
            x = 83;
        }

        // Two icons share a row, and each row is 195 lower than the one above. Index 3 is row 1,
        // so y = 150 - 195 = -45.
        var y = 150f - (index / 2) * SpaceY;

        var builder = new VFButtonBuilder {
            NameAndDepth = Depth.CharaIcon,
            Texture = grade.CharaIcon,
            LocalPosition = new VFPosition(x, y, 0),
            Height = 132,
            Width = 133,
            SE = ResourceSE.SE_01,
        };

        if (grade.IsBestMatch) {
            builder.Children.Add(CreateKissMarkBuilder());
        }

        builder.Children.Add(CreateGradeLabelBuilder(grade.Grade));
        // A tap stores the character id in the session and then runs the DAO, whose result is
        // handed to GradeListPopupBuildHelper.Create to open the grade list popup.
        builder.OnClick += () => {
            SessionManager.Matching.DisplayGradeCharaId = grade.CharaId;
            new JudgeGradeListDao(gradeList => GradeListPopupBuildHelper.Create(gradeList)).Execute(null);
        };

        return builder;
    }

    /// <summary>
    /// Placed 93 below the icon's center, under the 132-high image.
    /// </summary>
    private static IVFGameObjectBuilder CreateGradeLabelBuilder(IVFMessage grade) {
        return new VFLabelBuilder {
            NameAndDepth = Depth.GradeLabel,
            LocalPosition = new VFPosition(0, -93, 0),
            Message = grade,
            FontSize = 15,
            Width = 120,
            Height = 45,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    /// <summary>
    /// ドラック用に透過したオブジェクトを作成
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollAreaBuilder() {
        // The height spans from Top down to the last row: with Bottom = -390 it is 640. The y
        // offset (533 - 640) / 2 = -53.5 then shifts the area relative to the 533-high scroll
        // view.
        var builder = new VFGameObjectBuilder {
            NameAndDepth = Depth.Tranparent,
            Width = 400,
            Height = (int) (Top - Bottom),
            LocalPosition = new VFPosition(0, (533 - (float) (Top - Bottom)) / 2, 0),
        };

        // UIDragScrollView makes drags on this transparent area scroll the view.
        builder.AddSetting += (gameObject) => gameObject.AddComponent<UIDragScrollView>();

        return builder;
    }

    private static IVFGameObjectBuilder CreateGuideLabelBuilder() {
        return new VFLabelBuilder {
            NameAndDepth = Depth.GuideLabel,
            LocalPosition = new VFPosition(0, 238, 0),
            Message = Message.GradeListGuide,
            FontSize = 14,
            Width = 350,
            Height = 14,
            Alignment = NGUIText.Alignment.Center,
        };
    }

    /// <summary>
    /// Offset by (32, -32) from the icon's center, toward its lower right corner, and added only
    /// for IsBestMatch grades.
    /// </summary>
    private static IVFGameObjectBuilder CreateKissMarkBuilder() {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.KissMark,
            Texture = MatchingTexture.KissMark,
            LocalPosition = new VFPosition(32, -32f, 0),
            HasBoxCollider = false,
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
        // The close action comes from CreatePanelBuilder and sets its isDestroy flag.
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
        GuideLabel,
        Tranparent,
        CharaIcon,
        GradeLabel,
        KissMark,
        CloseButton,
    }
}
