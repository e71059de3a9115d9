/*
 * Builds the love-part body of the status popup as a vertical scroll view. For each episode entry
 * it lists an icon row, followed by one row per episode type that has chapters. Create resets the
 * row cursor and the destroy flag, then runs a DAO; only a non-empty result builds the view,
 * parented to StatusPopupBuildHelper.PopupBasePanelGameObject. Rows are placed top-down by the
 * static cursor CurrentPositionFrame, which drops 44 units after each row, and its final value
 * decides whether scrolling is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Ｓｔａｔｕｓ　ｐｏｐｕｐ　ＬＯＶＥ　ＰＡＲＴ　ＰａｎｅｌＢｕｉｌｄｅｒ
/// </summary>
public static class StatusPopupLovePartBuildHelper
{
    #region Depth

    /// <summary>
    /// Values follow declaration order and are passed as NameAndDepth, so reordering members
    /// changes each object's depth.
    /// </summary>
    private enum Depth
    {
        Subject,
        Line,
        IconImage,
        CharaInfo,
        CharaNameIcon,
        GoodEndLamp,
        HappyEndLamp,
        SecretCover,
    }

    #endregion

    #region Property

    /// <summary>
    /// Replaced only by a non-null, non-empty DAO result; otherwise the previous list stays and
    /// nothing is built.
    /// </summary>
    public static IList<StatusPopupLovePartEpisodeDto> LoveStatusList = null;

    /// <summary>
    /// Set by the doubt tab's click in StatusPopupBuildHelper to remove this view; cleared again in
    /// AfterDestroy and Create.
    /// </summary>
    public static bool IsLovePartScrollDestroy = false;

    /// <summary>
    /// Local y of the next row; it starts at 209, below the subject header at 246.
    /// </summary>
    private static float CurrentPositionFrame = 209f;

    #endregion

    #region Create

    public static void Create()
    {
        // The cursor is static and only ever decreases, so without this reset a second build would
        // start where the last one ended.
        CurrentPositionFrame = 209f;
        IsLovePartScrollDestroy = false;
        new StatusPopupLovePartDao(delegate(IList<StatusPopupLovePartEpisodeDto> dataList)
        {
            if (dataList != null && dataList.Count != 0)
            {
                LoveStatusList = dataList;
                CreateEndLampScrollViewPanel().Create(StatusPopupBuildHelper.PopupBasePanelGameObject);
            }
        }).Execute();
    }

    #endregion

    /// <summary>
    /// CreateEndLampScrollViewPanel
    /// </summary>
    private static IVFPanelBuilder CreateEndLampScrollViewPanel()
    {
        var builder = new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.StatusPopupScrollView,
            Height = 513,
            Width = 380,
            Movement = UIScrollView.Movement.Vertical,
            DragEffect = UIScrollView.DragEffect.MomentumAndSpring,
            Position = new VFPosition(0f, -60f, 0f),
        };

        builder.Children.Add(CreateSubjectBuilder());

        // The hook reads the cursor when it runs, after the loop below has placed every row. It
        // turns scrolling off when the rows fit: 11 rows end at 209 - 484 = -275, so scrolling is
        // disabled; 12 rows end at -319, so scrolling stays enabled.
        builder.AddSetting += delegate(GameObject gameObject)
        {
            if (CurrentPositionFrame > -280f)
            {
                gameObject.GetComponent<UIScrollView>().enabled = false;
            }
        };

        // Example: one entry with two episode types, one of which has no chapters. The icon goes
        // at 209, the single character row at 165, and the cursor ends at 121.
        foreach (var loveStatus in LoveStatusList)
        {
            if (loveStatus.EpisodeTypeDtoList.Count > 0)
            {
                builder.Children.Add(CreateIconImageBuilder(loveStatus));
                MoveNextPosition();

                foreach (var episode in loveStatus.EpisodeTypeDtoList)
                {
                    // Skipped types add no row and don't move the cursor.
                    if (episode.ChapterDtoList.Count == 0)
                    {
                        continue;
                    }

                    builder.Children.Add(CreateCharaPartsBuilder(episode));
                    MoveNextPosition();
                }
            }
        }

        // Removed on a switch to the doubt tab or when the popup closes.
        builder.IsDestroy += delegate
        {
            return IsLovePartScrollDestroy || StatusPopupBuildHelper.IsPopupMaskPanelDestroy;
        };

        builder.AfterDestroy += delegate
        {
            IsLovePartScrollDestroy = false;
        };

        return builder;
    }

    #region GameObject

    /// <summary>
    /// Subject
    /// </summary>
    private static IVFGameObjectBuilder CreateSubjectBuilder()
    {
        return new VFGameObjectBuilder
        {
            HasBoxCollider = true,
            NameAndDepth = StatusPopupLovePartBuildHelper.Depth.Subject,
            Sprite = StatusPopupAtlas.LovePartSubject,
            LocalPosition = new VFPosition(0f, 246f, 0f),
        };
    }

    /// <summary>
    /// IconImage
    /// </summary>
    private static IVFGameObjectBuilder CreateIconImageBuilder(StatusPopupLovePartEpisodeDto dto)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = StatusPopupLovePartBuildHelper.Depth.IconImage,
            Texture = dto.IconImage,
            HasBoxCollider = true,
            LocalPosition = new VFPosition(-4f, CurrentPositionFrame, 0f),
        };
    }

    /// <summary>
    /// Chara Parts
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaPartsBuilder(StatusPopupLovePartEpisodeTypeDto dto)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CharaInfo,
            LocalPosition = new VFPosition(0f, CurrentPositionFrame, 0f),
        };

        // An unreleased character shows only the cover, with no name icon and no lamps, whatever
        // its chapter flags say.
        if (!dto.CharacterReleaseFlag)
        {
            builder.Children.Add(CreateSecretCoverBuilder());
            return builder;
        }

        builder.Children.Add(CreateCharaNameIConBuilder(dto));

        if (dto.ChapterDtoList.Count > 0)
        {
            foreach (var chapter in dto.ChapterDtoList)
            {
                // Chapter type ids other than 17 and 18 add no lamp.
                switch (chapter.ChapterTypeId)
                {
                    case 17: // 結ばれルート
                        builder.Children.Add(CreateGoodEndLampBuilder(chapter.ChapterClearFlag));
                        break;
                    case 18: // いつもハッピールート
                        builder.Children.Add(CreateHappyEndLampBuilder(chapter.ChapterClearFlag));
                        break;
                    default:
                        break;
                }
            }
        }

        return builder;
    }

    /// <summary>
    /// CreateSecretCoverBuilder
    /// </summary>
    private static IVFGameObjectBuilder CreateSecretCoverBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = StatusPopupLovePartBuildHelper.Depth.SecretCover,
            HasBoxCollider = true,
            Texture = StatusPopupTexture.LovePartSecretCover,
            LocalPosition = new VFPosition(-6f, 0f, 0f),
        };

        // The collider would otherwise catch drags; UIDragScrollView passes them on so the list
        // still scrolls.
        builder.AddSetting += delegate(GameObject gameObject) { gameObject.AddComponent<UIDragScrollView>(); };

        return builder;
    }

    /// <summary>
    /// CreateCharaNameIConBuilder
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaNameIConBuilder(StatusPopupLovePartEpisodeTypeDto dto)
    {
        var localPosition = new VFPosition(-6f, 0f, 0f);

        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CharaNameIcon,
            LocalPosition = localPosition,
            HasBoxCollider = true,
            Texture = dto.CharaIcon,
        };

        builder.AddSetting += delegate(GameObject gameObject) { gameObject.AddComponent<UIDragScrollView>(); };

        return builder;
    }

    /// <summary>
    /// CreateGoodEndLampBuilder
    /// </summary>
    private static IVFGameObjectBuilder CreateGoodEndLampBuilder(bool isClear)
    {
        // Positioned relative to its character row, 96 units left of the happy lamp at x 111.
        var builder = new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(15f, -0f, 0f),
            HasBoxCollider = true,
        };

        // Forwards drags to the scroll view, the same way the cover and name icon do.
        builder.AddSetting += delegate(GameObject gameObject) { gameObject.AddComponent<UIDragScrollView>(); };

        // Only the sprite depends on isClear; the depth is the same in both branches.
        if (isClear)
        {
            builder.Sprite = StatusPopupAtlas.GoodEndOn;
            builder.NameAndDepth = StatusPopupLovePartBuildHelper.Depth.GoodEndLamp;
        }
        else
        {
            builder.Sprite = StatusPopupAtlas.GoodEndOff;
            builder.NameAndDepth = StatusPopupLovePartBuildHelper.Depth.GoodEndLamp;
        }

        return builder;
    }

    /// <summary>
    /// CreateHappyEndLampBuilder
    /// </summary>
    private static IVFGameObjectBuilder CreateHappyEndLampBuilder(bool isClear)
    {
        var builder = new VFGameObjectBuilder
        {
            HasBoxCollider = true,
            LocalPosition = new VFPosition(111f, -0f, 0f),
        };

        builder.AddSetting += delegate(GameObject gameObject) { gameObject.AddComponent<UIDragScrollView>(); };

        if (isClear)
        {
            builder.Sprite = StatusPopupAtlas.HappyEndOn;
            builder.NameAndDepth = StatusPopupLovePartBuildHelper.Depth.HappyEndLamp;
        }
        else
        {
            builder.Sprite = StatusPopupAtlas.HappyEndOff;
            builder.NameAndDepth = StatusPopupLovePartBuildHelper.Depth.HappyEndLamp;
        }

        return builder;
    }

    #endregion

    #region Local

    private static void MoveNextPosition()
    {
        // 44 is the row pitch shared by icon rows and character rows.
        CurrentPositionFrame -= 44f;
    }

    #endregion
}
