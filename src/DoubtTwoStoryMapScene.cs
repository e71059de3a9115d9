/*
 * Builds the second story map screen from a header, a footer and a base panel holding two tabs
 * plus the content of the selected tab. The DAO getter takes the starting tab from a season
 * override, which it reads once and clears, or else from the story season, and loads the common
 * data and doubt list into the session. Clicking the unselected tab loads that tab's data, records
 * the new tab and raises the static destroy flag. The base panel then destroys itself, and its
 * AfterDestroy resets the flag and builds a fresh base panel, so a tab switch rebuilds only that
 * panel.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoStoryMapScene : AbstractVFScene
{
    /// <summary>
    /// Polled by the base panel's IsDestroy; the tab click callbacks set it, and the rebuild clears
    /// it.
    /// </summary>
    public static bool IsSceneBasePanelDestroy;

    /// <summary>
    /// Holds the current base panel's game object from its creation until that panel is destroyed.
    /// </summary>
    public static GameObject SceneBasePanelGameObject=null;
    
    public override IVFResourceBGM BGM { get { return ResourceBGM.D2BGM14; } }

    public override IList<IVFPanelBuilder> PanelList { get { return new List<IVFPanelBuilder> { HeaderBuildHelper.CreateCommonHeaderPanel(), FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState), CreateSceneBasePanelBuilder() }; } }

    protected override IVFDao Dao
    {
        get
        {
            // Clears the event display flag each time the DAO is requested.
            SessionManager.Event.IsEventSceneDisplay = false;
            // The one-shot override wins over the story season and is cleared, so a later entry
            // falls back to the story season.
            SeasonId seasonId = SessionManager.DoubtTwoStoryMap.SeasonId ?? SessionManager.Story.SeasonId;
            SessionManager.DoubtTwoStoryMap.SeasonId = null;
            switch (seasonId)
            {
                // Event entry loads this screen's common data; its event data comes from the StoryMap session.
                case SeasonId.Event:
                    SessionManager.DoubtTwoStoryMap.Tab = StoryMapTab.Event;
                    return new DoubtTwoStoryMapDoubtDao(result =>
                    {
                        SessionManager.DoubtTwoStoryMap.CommonDto = result.CommonDto;
                        SessionManager.DoubtTwoStoryMap.DoubtDtoList = result.TabDataContainer;
                    });
                case SeasonId.DoubtTwo:
                    SessionManager.DoubtTwoStoryMap.Tab = StoryMapTab.DoubtPart;
                    return new DoubtTwoStoryMapDoubtDao(result =>
                    {
                        SessionManager.DoubtTwoStoryMap.CommonDto = result.CommonDto;
                        SessionManager.DoubtTwoStoryMap.DoubtDtoList = result.TabDataContainer;
                    });
                // Any other season opens the doubt tab with the same data load as the DoubtTwo
                // case.
                default:
                    SessionManager.DoubtTwoStoryMap.Tab = StoryMapTab.DoubtPart;
                    return new DoubtTwoStoryMapDoubtDao(result =>
                    {
                        SessionManager.DoubtTwoStoryMap.CommonDto = result.CommonDto;
                        SessionManager.DoubtTwoStoryMap.DoubtDtoList = result.TabDataContainer;
                    });
            }
        }
    }

    /// <summary>
    /// Clears the flag marking arrival from a between-story scene.
    /// </summary>
    public override void Init()
    {
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }
    }
    
    private IVFPanelBuilder CreateSceneBasePanelBuilder()
    {
        var sceneBasePanelBuilder = new VFPanelBuilder();
        sceneBasePanelBuilder.NameAndDepth = PanelDepth.Background;
        sceneBasePanelBuilder.AddSetting += gameObject =>
        {
            SceneBasePanelGameObject = gameObject;
        };
        sceneBasePanelBuilder.Children.Add(CreateTabAreaBuilder());
        // Only the selected tab's content is built; a tab value other than these two gets the tab
        // area alone.
        switch (SessionManager.DoubtTwoStoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                sceneBasePanelBuilder.Children.Add(DoubtTwoStoryMapDoubtPartBuildHelper.Create());
                break;
            case StoryMapTab.Event:
                sceneBasePanelBuilder.Children.Add(StoryMapEventPartBuildHelper.Create());
                break;
        }
        sceneBasePanelBuilder.IsDestroy += () => IsSceneBasePanelDestroy;
        // Resetting the flag first keeps the new panel from destroying itself at once; the rebuild
        // reads the tab stored by the click callback.
        sceneBasePanelBuilder.AfterDestroy += () =>
        {
            IsSceneBasePanelDestroy = false;
            SceneBasePanelGameObject = null;
            CreateSceneBasePanelBuilder().Create();
        };
        return sceneBasePanelBuilder;
    }
    
    private IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        var tabAreaBuilder = new VFGameObjectBuilder();
        tabAreaBuilder.NameAndDepth = Depth.TabBackground;
        tabAreaBuilder.Sprite = StoryMapAtlas.TabBackground;
        tabAreaBuilder.LocalPosition = new VFPosition(0, 326, 0);
        // The selected tab sits at y -5 and the other at y -12; both tabs shift 50 to the left
        // when the event tab is selected.
        switch (SessionManager.DoubtTwoStoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                tabAreaBuilder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(-90, -5, 0)));
                tabAreaBuilder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(144, -12, 0)));
                break;
            case StoryMapTab.Event:
                tabAreaBuilder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-140, -12, 0)));
                tabAreaBuilder.Children.Add(CreateEventPartTabBuilder(true, new VFPosition(94, -5, 0)));
                break;
        }
        return tabAreaBuilder;
    }
    
    private IVFGameObjectBuilder CreateDougtPartTabBuilder(bool isTabON, VFPosition position)
    {
        var buttonBuilder = new VFButtonBuilder();
        buttonBuilder.LocalPosition = position;
        buttonBuilder.SE = ResourceSE.SE_01;
        // Only the unselected tab gets a click handler and a new-info badge; the selected one has
        // neither.
        if (isTabON)
        {
            buttonBuilder.Texture = DoubtTwoStoryMapDoubtPartTexture.TabDoubtOn;
            buttonBuilder.NameAndDepth = Depth.TabDoubtOn;
        }
        else
        {
            buttonBuilder.Texture = DoubtTwoStoryMapDoubtPartTexture.TabDoubtOff;
            buttonBuilder.NameAndDepth = Depth.TabDoubtOff;
            buttonBuilder.OnClick += () =>
            {
                // When the result arrives, it stores the doubt data, selects the doubt tab, resets
                // the episode type and raises the rebuild flag.
                new DoubtTwoStoryMapDoubtDao(result =>
                {
                    SessionManager.DoubtTwoStoryMap.CommonDto = result.CommonDto;
                    SessionManager.DoubtTwoStoryMap.DoubtDtoList = result.TabDataContainer;
                    SessionManager.DoubtTwoStoryMap.Tab = StoryMapTab.DoubtPart;
                    SessionManager.DoubtTwoStoryMap.EpisodeTypeId = 0;
                    IsSceneBasePanelDestroy = true;
                }).Execute();
            };
            if (SessionManager.DoubtTwoStoryMap.CommonDto.HasDoubtPartNewInfo)
            {
                buttonBuilder.Children.Add(CreateNewIconBuilder());
            }
        }
        return buttonBuilder;
    }
    
    private IVFGameObjectBuilder CreateEventPartTabBuilder(bool isTabON, VFPosition position)
    {
        var buttonBuilder = new VFButtonBuilder();
        buttonBuilder.LocalPosition = position;
        buttonBuilder.SE = ResourceSE.SE_01;
        if (isTabON)
        {
            buttonBuilder.Texture = DoubtTwoStoryMapDoubtPartTexture.TabEventOn;
            buttonBuilder.NameAndDepth = Depth.TabEventOn;
        }
        else
        {
            buttonBuilder.Texture = DoubtTwoStoryMapDoubtPartTexture.TabEventOff;
            buttonBuilder.NameAndDepth = Depth.TabEventOff;
            buttonBuilder.OnClick += () =>
            {
                // The event data goes into the StoryMap session, not this scene's session; the
                // new-info badges still read DoubtTwoStoryMap.CommonDto.
                new StoryMapEventDao(result =>
                {
                    SessionManager.StoryMap.CommonDto = result.CommonDto;
                    SessionManager.StoryMap.EventTab = result.TabDataContainer;
                    SessionManager.DoubtTwoStoryMap.Tab = StoryMapTab.Event;
                    SessionManager.DoubtTwoStoryMap.EpisodeTypeId = 0;
                    IsSceneBasePanelDestroy = true;
                }).Execute();
            };
            if (SessionManager.DoubtTwoStoryMap.CommonDto.HasEventNewInfo)
            {
                buttonBuilder.Children.Add(CreateNewIconBuilder());
            }
        }
        return buttonBuilder;
    }
    
    /// <summary>
    /// Badge offset from the tab's centre and built without a box collider.
    /// </summary>
    private IVFGameObjectBuilder CreateNewIconBuilder()
    {
        return new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(29, 23, 0),
            NameAndDepth = Depth.NewIcon,
            Texture = DoubtTwoStoryMapDoubtPartTexture.TabNewIcon,
            HasBoxCollider = false
        };
    }

    /// <summary>
    /// Names and depths for the tab area's objects; each tab has separate on and off entries.
    /// </summary>
    private enum Depth
    {
        Background,
        TabBackground,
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
        NewIconPopular
    }

    private enum EpisodeTypeStatus
    {
        Current,
        Enable,
        Disenable
    }
}
