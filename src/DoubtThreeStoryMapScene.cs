/*
 * Builds a story-map screen with a doubt-part tab and an event tab under the common header and
 * footer. The Dao getter takes a one-shot season id from the session, sets the starting tab from
 * it and saves the loaded common data and doubt list there. PanelList builds the base panel, and
 * both its tab area and its content read SessionManager.DoubtThreeStoryMap.Tab. Clicking the
 * inactive tab loads that tab's data, switches Tab and sets the static IsSceneBasePanelDestroy
 * flag. The panel's IsDestroy returns that flag, and AfterDestroy resets the shared state and
 * builds a new base panel for the new tab.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
 
public class DoubtThreeStoryMapScene
    : AbstractVFScene
{
    /// <summary>
    /// Members serve as NameAndDepth for the tab area's parts; this class uses only TabBackground,
    /// the doubt and event on/off states and NewIcon.
    /// </summary>
    private enum Depth
    {
        Background,
        TabBackground, // Tabbg
 
        // タブボタン
        TabPopularOff,
        TabEventOff,
        TabDoubtOff,
        TabLoveOff,
        TabPopularOn,
        TabEventOn,
        TabLoveOn,
        TabDoubtOn,
 
        NewIcon,
        NewIconDoubt,
        NewIconLove,
        NewIconEvent,
        NewIconPopular,
    }
    
    private enum EpisodeTypeStatus
    {
        Current,
        Enable,
        Disenable,
    }
 
    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.ADTBGM01; }
    }
 
    /// <summary>
    /// Set by the base panel's AddSetting and cleared in AfterDestroy; it is public static, so it
    /// can be read without a scene instance.
    /// </summary>
    public static GameObject SceneBasePanelGameObject = null;
 
    /// <summary>
    /// A tab click sets this once its data has loaded; IsDestroy returns it, and AfterDestroy sets
    /// it back to false before rebuilding.
    /// </summary>
    public static bool IsSceneBasePanelDestroy;

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Each get returns a new list, and the base panel builder comes after the header and
            // footer.
            return new List<IVFPanelBuilder>
            {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(
                    FooterBuildHelper.FooterType.NotStory, 
                    FooterBuildHelper.AllButtonsEnableState),
                CreateSceneBasePanelBuilder(),
            };
        }
    }
 
    protected override IVFDao Dao
    {
        get
        {
            SessionManager.Event.IsEventSceneDisplay = false;

            // A season id saved in the story-map session takes priority; when it is null, the
            // story session's id is used.
            var seasonId = SessionManager.DoubtThreeStoryMap.SeasonId ?? SessionManager.Story.SeasonId;
            // Clearing it makes the override apply to one load only, so later loads fall back to
            // SessionManager.Story.SeasonId.
            SessionManager.DoubtThreeStoryMap.SeasonId = null;

            // All three branches build the same dao with the same callback; they differ only in
            // the tab: Event for SeasonId.Event, DoubtPart for DoubtThree and any other value.
            switch (seasonId)
            {
                // The Event season loads this screen's common data; its event data comes from the StoryMap session.
                case SeasonId.Event:
                    SessionManager.DoubtThreeStoryMap.Tab = StoryMapTab.Event;
                    return new DoubtThreeStoryMapDoubtDao(result =>
                    {
                        SessionManager.DoubtThreeStoryMap.CommonDto = result.CommonDto;
                        SessionManager.DoubtThreeStoryMap.DoubtDtoList = result.TabDataContainer;
                    });
                case SeasonId.DoubtThree:
                    SessionManager.DoubtThreeStoryMap.Tab = StoryMapTab.DoubtPart;
                    return new DoubtThreeStoryMapDoubtDao(result =>
                    {
                        SessionManager.DoubtThreeStoryMap.CommonDto = result.CommonDto;
                        SessionManager.DoubtThreeStoryMap.DoubtDtoList = result.TabDataContainer;
                    });
                default:
                    SessionManager.DoubtThreeStoryMap.Tab = StoryMapTab.DoubtPart;
                    return new DoubtThreeStoryMapDoubtDao(result =>
                    {
                        SessionManager.DoubtThreeStoryMap.CommonDto = result.CommonDto;
                        SessionManager.DoubtThreeStoryMap.DoubtDtoList = result.TabDataContainer;
                    });
            }
        }
    }

    public override void Init()
    {
        // The between-story flag is used up on entry, so it is false for later scenes.
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }
 
    private IVFPanelBuilder CreateSceneBasePanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
        };
        builder.AddSetting += gameObject => { SceneBasePanelGameObject = gameObject; };
        // The tab area is added first, then the content for the current tab; a Tab value other
        // than DoubtPart or Event adds no content.
        builder.Children.Add(CreateTabAreaBuilder());
        switch (SessionManager.DoubtThreeStoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                builder.Children.Add(DoubtThreeStoryMapDoubtPartBuildHelper.Create());
                break;
            case StoryMapTab.Event:
                builder.Children.Add(StoryMapEventPartBuildHelper.Create());
                break;
        }
        // The lambda reads the static flag each time it is evaluated, so a value set later by a
        // click is seen.
        builder.IsDestroy += () => IsSceneBasePanelDestroy;
        builder.AfterDestroy += () =>
        {
            // Resetting the flag first means the replacement panel's IsDestroy starts out false.
            IsSceneBasePanelDestroy = false;
            SceneBasePanelGameObject = null;
            // The replacement panel is built from the current session Tab, which the click
            // callback has already switched.
            CreateSceneBasePanelBuilder().Create(null);
        };
        return builder;
    }
 
    private IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TabBackground,
            Sprite = StoryMapAtlas.TabBackground,
            LocalPosition = new VFPosition(0, 326)
        };
        // In both layouts the tabs are 234 apart (144 − (−90) and 94 − (−140)), and the selected
        // tab sits at y −5 while the other sits at −12.
        switch (SessionManager.DoubtThreeStoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                builder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(-90, -5)));
                builder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(144, -12)));
                break;
            case StoryMapTab.Event:
                builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-140, -12)));
                builder.Children.Add(CreateEventPartTabBuilder(true, new VFPosition(94, -5)));
                break;
        }
        return builder;
    }
 
    /// <summary>
    /// Only the unselected tab gets a click handler and a possible new icon, so clicking the
    /// selected tab does nothing.
    /// </summary>
    private IVFGameObjectBuilder CreateDougtPartTabBuilder(
        bool isTabON, 
        VFPosition position)
    {
        var builder = new VFButtonBuilder();
		builder.LocalPosition = position;
        builder.SE = ResourceSE.SE_01;
 
//===============================================================
// タブがON
//===============================================================
        if (isTabON)
        {
            builder.Texture = DoubtThreeStoryMapDoubtPartTexture.TabDoubtOn;
            builder.NameAndDepth = Depth.TabDoubtOn;
        }
//===============================================================
// タブがOFF
//===============================================================
        else
        {
            builder.Texture = DoubtThreeStoryMapDoubtPartTexture.TabDoubtOff;
            builder.NameAndDepth = Depth.TabDoubtOff;
            builder.OnClick += () =>
            {
                new DoubtThreeStoryMapDoubtDao(result =>
                {
                    // The session is filled and EpisodeTypeId is reset to 0 before the destroy
                    // flag is set, so the rebuilt panel reads the new data and tab.
                    SessionManager.DoubtThreeStoryMap.CommonDto = result.CommonDto;    
                    SessionManager.DoubtThreeStoryMap.DoubtDtoList = result.TabDataContainer;
                    SessionManager.DoubtThreeStoryMap.Tab = StoryMapTab.DoubtPart;
                    SessionManager.DoubtThreeStoryMap.EpisodeTypeId = 0;

                    IsSceneBasePanelDestroy = true;
                }).Execute(null);
            };

            // CommonDto is read here without a null check, so it must already be loaded when the
            // panels are built.
            if (SessionManager.DoubtThreeStoryMap.CommonDto.HasDoubtPartNewInfo)
            {
                builder.Children.Add(CreateNewIconBuilder());
            }
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateEventPartTabBuilder(
        bool isTabON,
        VFPosition position)
    {
        var builder = new VFButtonBuilder();
        builder.LocalPosition = position;
        builder.SE = ResourceSE.SE_01;

//===============================================================
// タブがON
//===============================================================
        if (isTabON)
        {
            builder.Texture = DoubtThreeStoryMapDoubtPartTexture.TabEventOn;
            builder.NameAndDepth = Depth.TabEventOn;
        }
//===============================================================
// タブがOFF
//===============================================================
        else
        {
            builder.Texture = DoubtThreeStoryMapDoubtPartTexture.TabEventOff;
            builder.NameAndDepth = Depth.TabEventOff;
            builder.OnClick += () =>
            {
                new StoryMapEventDao(result =>
                {
                    // Unlike the doubt tab, the event results are stored in
                    // SessionManager.StoryMap; only Tab and EpisodeTypeId change in the
                    // DoubtThreeStoryMap session.
                    SessionManager.StoryMap.CommonDto = result.CommonDto;
                    SessionManager.StoryMap.EventTab = result.TabDataContainer;
                    SessionManager.DoubtThreeStoryMap.Tab = StoryMapTab.Event;
                    SessionManager.DoubtThreeStoryMap.EpisodeTypeId = 0;

                    IsSceneBasePanelDestroy = true;
                }).Execute(null);
            };

            // The flag comes from DoubtThreeStoryMap.CommonDto, the object the doubt dao fills,
            // not from the StoryMap session the event click writes to.
            if (SessionManager.DoubtThreeStoryMap.CommonDto.HasEventNewInfo)
            {
                builder.Children.Add(CreateNewIconBuilder());
            }
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateNewIconBuilder()
    {
        // The position (29, 23) is relative to the tab button it is added to, and the icon has no
        // collider of its own.
        return new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(29, 23),
            NameAndDepth = Depth.NewIcon,
            Sprite = StoryMapAtlas.NewIcon,
            HasBoxCollider = false
        };
    }
}
