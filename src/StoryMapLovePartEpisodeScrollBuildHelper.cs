/*
 * Builds the horizontal episode strip at the bottom of the story map. It has one item per episode
 * that has a name icon, and at most one strip exists at a time. With two or more episodes, the
 * strip scrolls, shows a center cursor, and centers on the current episode on its first update.
 * When the user centers a different item, its index is stored as LoveSummaryEpisodeIndex, and then
 * either the summary background or the chapter panel is redrawn, depending on NowPlace. Setting
 * IsEpisodeScrollDestroy closes the strip, and AfterDestroy resets both the flag and the strip
 * reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapLovePartEpisodeScrollBuildHelper
{
    /// <summary>
    /// Non-null while a strip exists. Create and the chapter helper check it to avoid building a
    /// second strip.
    /// </summary>
    public static GameObject EpisodeScrollObject = null;

    /// <summary>
    /// Items are added in data order, one for each episode with a non-null NameIconFileName, as
    /// their GameObjects are set up.
    /// </summary>
    public static List<GameObject> EpisodeItemGameObjectList; //エピソードのボタン保存用リスト

    public static bool IsEpisodeScrollDestroy = false;

    public static void Create()
    {
        if (EpisodeScrollObject == null)
        {
            // The item list is rebuilt with each new strip, so it never keeps objects from a strip
            // that was destroyed.
            EpisodeItemGameObjectList = new List<GameObject>();
            CreatePanel().Create(StoryMapScene.SceneBasePanelGameObject);
        }
    }

    private static IVFPanelBuilder CreatePanel()
    {
        var panelBuilder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.ScrollView,
            Children = { CreateScrollViewBuilder() },
            IsDestroy = () => { return IsEpisodeScrollDestroy; },
            AfterDestroy = () =>
            {
                IsEpisodeScrollDestroy = false;
                // Clearing the reference lets the next Create build a new strip.
                EpisodeScrollObject = null;
            }
        };

        // The center cursor appears only when there are at least two episodes to choose from.
        if (SessionManager.StoryMap.LoveEpisodeDtoData.Count >= 2)
        {
            panelBuilder.Children.Add(CreateCenterItemCursorBuilder());
        }

        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        UICenterOnChild centerOnChild = null;

        int onCenterCount = 0;
        // This callback sets a stiffer spring on the UICenterOnChild and sets up the onCenter
        // handler.
        var builder = new VFScrollViewBuilder(gameObject =>
        {
            centerOnChild = gameObject.GetComponent<UICenterOnChild>();
            centerOnChild.springStrength = 10f;
            centerOnChild.onCenter = centerObject =>
            {
                onCenterCount++;
                if (onCenterCount == 1) //2回呼ばれるので1回は判定を抜ける
                {
                    return;
                }
                onCenterCount = 0;

                // IndexOf returns -1 if the centered object is not in the list.
                var centerObjectIndex = EpisodeItemGameObjectList.IndexOf(centerObject);

                //変わらない場合ははじく
                if (SessionManager.StoryMap.LoveSummaryEpisodeIndex == centerObjectIndex)
                {
                    return;
                }
                SessionManager.StoryMap.LoveSummaryEpisodeIndex = centerObjectIndex;

                // NowPlace, set by the screen builders, decides which screen reacts to the new
                // episode.
                if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Summary)
                {
                    StoryMapLovePartSummaryBuildHelper.ChangeCharaBackground(centerObjectIndex);
                }
                else
                {
                    StoryMapLovePartChapterBuildHelper.RedrawChapterHeart(centerObjectIndex);
                }
            };
        });

        if (SessionManager.StoryMap.LoveEpisodeDtoData.Count >= 2)
        {
            // Runs only once: on the first update, the strip snaps to the item for the current
            // episode.
            var updateFlag = true;
            builder.Update = () =>
            {
                if (updateFlag)
                {
                    centerOnChild.CenterOn(EpisodeItemGameObjectList[SessionManager.StoryMap.LoveSummaryEpisodeIndex].transform);
                    updateFlag = false;
                }
            };
        }

        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Height = 70;
        builder.Width = (int) ScreenUtil.DisplayWidth;
        builder.DisableDragIfFits = false;
        builder.LocalPosition = new VFPosition(0, -308, 0);
        builder.Movement = UIScrollView.Movement.Horizontal;
        // Stores the strip reference as soon as the GameObject exists.
        builder.AddSetting += gameObject =>
        {
            EpisodeScrollObject = gameObject;
            gameObject.AddComponent<UICenterOnChild>();
            // With fewer than two episodes, the UIScrollView is disabled, so the strip cannot be
            // dragged.
            if (SessionManager.StoryMap.LoveEpisodeDtoData.Count < 2)
            {
                UIScrollView scrollView = gameObject.GetComponent<UIScrollView>();
                scrollView.enabled = false;
            }
        };

        builder.Children.AddRange(CreateChildrenItemBuilderList());

        return builder;
    }

    private static IList<IVFGameObjectBuilder> CreateChildrenItemBuilderList()
    {
        var childrenItemList = new List<IVFGameObjectBuilder>();

        float positionX = 0;
        int episodeCount = SessionManager.StoryMap.LoveEpisodeDtoData.Count;

        for (int i = 0; i < episodeCount; i++)
        {
            // Episodes without a name icon are skipped, and they do not take up a slot.
            if (SessionManager.StoryMap.LoveEpisodeDtoData[i].NameIconFileName != null)
            {
                childrenItemList.Add(CreateItemBuilder(SessionManager.StoryMap.LoveEpisodeDtoData[i], positionX));
                // Items sit 146 units apart: x = 0, 146, 292 and so on.
                positionX += 146;
            }
        }

        return childrenItemList;
    }

    private static VFGameObjectBuilder CreateItemBuilder(StoryMapLoveEpisodeDto dto, float positionX)
    {
        var builder = new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(positionX, 0, 0),
            NameAndDepth = Depth.ItemBackground,
            Texture = dto.NameIconFileName
        };
        builder.AddSetting += gameObject =>
        {
            // Dragging on an item scrolls the strip.
            gameObject.AddComponent<UIDragScrollView>();
            EpisodeItemGameObjectList.Add(gameObject);
        };

        return builder;
    }

    private static VFGameObjectBuilder CreateCenterItemCursorBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            Position = new VFPosition(0, -307, 0),
            NameAndDepth = Depth.ItemCursor,
            Sprite = StoryMapAtlas.EpisodeScrollCenterItemCursor,
            HasBoxCollider = false,
        };

        return builder;
    }

    private enum Depth
    {
        Background,
        WhatsLovePartButton,
        ItemBackground,
        ScrollbarPrefab,
        ItemCursor
    }
}
