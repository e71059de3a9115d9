/*
 * Builds the part list in the status popup: a scroll view with a subject header and one row per
 * entry in DoubtStatusList. Each row has a part icon with a line and four ending lamps.
 * CurrentPositionFrame is shared static state: each row takes its current Y, then MoveNextPosition
 * lowers it. Create resets the position and the destroy flag, so DoubtStatusList must be set
 * before Create is called; a null list throws in the foreach.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StatusPopupDoubtPartBuildHelper
{
    public static IList<StatusPopupDoubtPartStatusDto> DoubtStatusList;
    /// <summary>
    /// Setting this true makes the scroll view destroy itself; AfterDestroy sets it back to false.
    /// </summary>
    public static bool IsDoubPartScrollDestroy;

    enum Depth
    {
        Base,
        DoubtIcon,
        Line,
        Subject,
        TrueEndLamp,
        SecretEndLamp,
        LoveEndLamp,
        DameoEndLamp,
    }

    /// <summary>
    /// Y of the next row. Rows sit at 209, 154, 99 and so on, so the ninth is at 209 − 8×55 = −231.
    /// </summary>
    static float CurrentPositionFrame = 209f;

    public static void Create()
    {
        CurrentPositionFrame = 209f;
        IsDoubPartScrollDestroy = false;
        CreateEndLampScrollViewPanel().Create(StatusPopupBuildHelper.PopupBasePanelGameObject);
    }

    static IVFPanelBuilder CreateEndLampScrollViewPanel()
    {
        // Index 1 is the first part; CreateDoubtIConBuilder turns it into the icon sprite.
        int episodeIndex = 1;

        VFScrollViewBuilder ScrollView = new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.StatusPopupScrollView,
            Height = 513,
            Width = 380,
            Movement = UIScrollView.Movement.Vertical,
            DragEffect = UIScrollView.DragEffect.MomentumAndSpring,
            Position = new VFPosition(0f, -60f, 0f),
            DisableDragIfFits = false,
            Children =
            {
                CreateSubjectBuilder(),
            },
            //ScrollBar無効化
            AddSetting = gameObject =>
            {
                // Disables NGUI's UIScrollView component on the built object.
                gameObject.GetComponent<UIScrollView>().enabled = false;
            },
        };

        // The row is built before MoveNextPosition so that it takes the current Y. An empty list
        // leaves only the subject header.
        foreach (StatusPopupDoubtPartStatusDto dto in DoubtStatusList)
        {
            ScrollView.Children.Add(CreateScrollViewPartsBuilder(dto, episodeIndex));
            MoveNextPosition();
            episodeIndex ++;
        }

        // The view is removed when either this helper's flag or the popup mask's flag is set.
        ScrollView.IsDestroy += () =>
        {
            // ポップアップの破棄か、連結部分スクロールウィンドウの破棄
            return IsDoubPartScrollDestroy || StatusPopupBuildHelper.IsPopupMaskPanelDestroy;
        };

        ScrollView.AfterDestroy += () =>
        {
            // フラグ初期化
            IsDoubPartScrollDestroy = false;
        };

        return ScrollView;
    }

    static IVFGameObjectBuilder CreateSubjectBuilder()
    {
        // パネル
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Subject,
            Texture = StatusPopupTexture.DoubtPartSubject,
            LocalPosition = new VFPosition(0f, 246f, 0f),
        };
    }

    static IVFGameObjectBuilder CreateScrollViewPartsBuilder(StatusPopupDoubtPartStatusDto dto, int episodeId)
    {
        // パネル
        VFGameObjectBuilder PartsBase = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Base,
            Height = 60,
            Width = 400,
            LocalPosition = new VFPosition(0, CurrentPositionFrame, 0f),
            Children = { },
        };

        // The row's icon and four lamps are added as children, so their positions are relative to
        // the row's Y.
        PartsBase.Children.AddRange(CreateScrollViewPartsBuilderList(dto, episodeId));
        return PartsBase;
    }

    static IList<IVFGameObjectBuilder> CreateScrollViewPartsBuilderList(StatusPopupDoubtPartStatusDto dto, int episodeId)
    {
        return new List<IVFGameObjectBuilder>()
        {
            CreateDoubtIConBuilder( episodeId ),
            CreateTrueEndLampBuilder( dto.IsTrueEndClear ),
            CreateSecretEndLampBuilder( dto.IsSecretEndClear ),
            CreateLoveEndLampBuilder( dto.IsLoveEndClear ),
            CreateDameoEndLampBuilder( dto.IsDameoEndClear ),
        };
    }

    static IVFGameObjectBuilder CreateDoubtIConBuilder( int episodeId )
    {
        VFPosition LocalPosition = new VFPosition(-140f, 10f, 0f);
        // パネル
        VFGameObjectBuilder DoubtIcon = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.DoubtIcon,
            LocalPosition = LocalPosition,
            HasBoxCollider = false,
        };

        DoubtIcon.Children.Add(CreateLineBuilder());

        // Indexes 1 to 9 have icons. Any other index leaves the Sprite unset, and the line child
        // is still added.
        switch( episodeId )
        {
            case 1:
                DoubtIcon.Sprite = StatusPopupAtlas.DoubtPart1st;
            break;
            case 2:
                DoubtIcon.Sprite = StatusPopupAtlas.DoubtPart2nd;
            break;
            case 3:
                DoubtIcon.Sprite = StatusPopupAtlas.DoubtPart3rd;
            break;
            case 4:
                DoubtIcon.Sprite = StatusPopupAtlas.DoubtPart4th;
            break;
            case 5:
                DoubtIcon.Sprite = StatusPopupAtlas.DoubtPart5th;
            break;
            case 6:
                DoubtIcon.Sprite = StatusPopupAtlas.DoubtPart6th;
            break;
            case 7:
                DoubtIcon.Sprite = StatusPopupAtlas.DoubtPart7th;
            break;
            case 8:
                DoubtIcon.Sprite = StatusPopupAtlas.DoubtPart8th;
            break;
            case 9:
                DoubtIcon.Sprite = StatusPopupAtlas.DoubtPart9th;
            break;
            default:
            break;
        }

        return DoubtIcon;
    }

    static IVFGameObjectBuilder CreateLineBuilder()
    {
        // Relative to the icon at x −140, this puts the line at x 34 within the row.
        VFPosition LocalPosition = new VFPosition(174f, 0f, 0f);

        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Line,
            Sprite = StatusPopupAtlas.DoubtPartLine,
            LocalPosition = LocalPosition,
        };
    }

    static IVFGameObjectBuilder CreateTrueEndLampBuilder(bool isClear)
    {
        VFGameObjectBuilder TrueEndIcon = new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(-140f, -13f, 0f),
            HasBoxCollider = false,
        };

        // Only the sprite depends on isClear; the depth is the same in both branches. The same
        // holds for the other three lamps.
        if (isClear)
        {
            TrueEndIcon.Sprite = StatusPopupAtlas.TrueEndOn;
            TrueEndIcon.NameAndDepth = Depth.TrueEndLamp;
        }
        else
        {
            TrueEndIcon.Sprite = StatusPopupAtlas.TrueEndOff;
            TrueEndIcon.NameAndDepth = Depth.TrueEndLamp;
        }

        return TrueEndIcon;
    }

    static IVFGameObjectBuilder CreateSecretEndLampBuilder(bool isClear)
    {
        // Lamps share y −13 and step across the row: −140, −51, 37.5 and 131.
        VFGameObjectBuilder SecretEndIcon = new VFGameObjectBuilder
        {
            HasBoxCollider = false,
            LocalPosition = new VFPosition(-51f, -13f, 0f),
        };

        if (isClear)
        {
            SecretEndIcon.Sprite = StatusPopupAtlas.SecretEndOn;
            SecretEndIcon.NameAndDepth = Depth.SecretEndLamp;
        }
        else
        {
            SecretEndIcon.Sprite = StatusPopupAtlas.SecretEndOff;
            SecretEndIcon.NameAndDepth = Depth.SecretEndLamp;
        }

        return SecretEndIcon;
    }

    static IVFGameObjectBuilder CreateLoveEndLampBuilder(bool isClear)
    {
        VFGameObjectBuilder LoveEndIcon = new VFGameObjectBuilder
        {
            HasBoxCollider = false,
            LocalPosition = new VFPosition(37.5f, -13f, 0f),
        };

        if (isClear)
        {
            LoveEndIcon.Sprite = StatusPopupAtlas.LoveEndOn;
            LoveEndIcon.NameAndDepth = Depth.LoveEndLamp;
        }
        else
        {
            LoveEndIcon.Sprite = StatusPopupAtlas.LoveEndOff;
            LoveEndIcon.NameAndDepth = Depth.LoveEndLamp;
        }

        return LoveEndIcon;
    }

    static IVFGameObjectBuilder CreateDameoEndLampBuilder(bool isClear)
    {
        VFGameObjectBuilder DameoEndIcon = new VFGameObjectBuilder
        {
            HasBoxCollider = false,
            LocalPosition = new VFPosition(131f, -13f, 0f),
        };

        if (isClear)
        {
            DameoEndIcon.Sprite = StatusPopupAtlas.DameoEndOn;
            DameoEndIcon.NameAndDepth = Depth.DameoEndLamp;
        }
        else
        {
            DameoEndIcon.Sprite = StatusPopupAtlas.DameoEndOff;
            DameoEndIcon.NameAndDepth = Depth.DameoEndLamp;
        }

        return DameoEndIcon;
    }

    /// <summary>
    /// Each call lowers the next row by 55 units.
    /// </summary>
    static void MoveNextPosition()
    {
        CurrentPositionFrame -= 55f;
    }
}
