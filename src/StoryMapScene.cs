/*
 * Builds the story map scene from a common header, a footer and a base panel that holds a tab
 * strip and the current tab's content. The Dao getter picks the starting tab from the session
 * season, sets StoryMap.Tab and returns a DAO whose callback stores that tab's data in the
 * session. The base panel builder then reads Tab to lay out the tabs and choose the content
 * helper. Tapping an inactive tab runs that tab's DAO, saves the new data and Tab, and raises the
 * static IsSceneBasePanelDestroy flag. The base panel then destroys itself and rebuilds from the
 * updated session.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリーマップシーンクラス。
/// </summary>
public class StoryMapScene : AbstractVFScene
{
    /// <summary>
    /// IsSceneBasePanelDestroy
    /// </summary>
    public static bool IsSceneBasePanelDestroy = false;

    /// <summary>
    /// Member order sets each value, and these values become draw order through NameAndDepth. Every
    /// On tab value is above every Off value, so the active tab is ordered over the inactive ones.
    /// </summary>
    private enum Depth
    {
        //────────────────────────────────
        //パネルレベル
        //（Empty）
        Background,
        //────────────────────────────────
        //オブジェクトレベル
        TabBackground,
        TabSequelOff,
        TabEventOff,
        TabDoubtOff,
        TabLoveOff,
        TabSequelOn,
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
        Current,//"現"在のイベント
        Enable,//見れる&限界突破済み
        Disenable,//見れない&まだ限界突破できる
    }

    /// <summary>
    /// SceneBasePanelGameObject
    /// </summary>
    public static GameObject SceneBasePanelGameObject = null;

    /// <summary>
    /// BGM
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }


    /// <summary>
    /// パネルリスト
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // The base panel's content depends on StoryMap.Tab at the moment this getter runs, and
            // only the Dao getter sets Tab here.
            return new List<IVFPanelBuilder>
            {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState),

                CreateSceneBasePanelBuilder(),
            };
        }
    }

    /// <summary>
    /// Dao
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            // Reading this getter has side effects. Each read builds a new DAO, clears
            // IsEventSceneDisplay and consumes StoryMap.SeasonId.
            SessionManager.Event.IsEventSceneDisplay = false;

            // A season stored on the story map session wins over the story's season. It is then
            // cleared, so it only steers one read unless a case stores it again.
            var seasonId = SessionManager.StoryMap.SeasonId ?? SessionManager.Story.SeasonId;
            // 次はエンドレス用
            SessionManager.StoryMap.SeasonId = null;
            // Because seasonId is nullable, a null value (neither session set) falls to the
            // default case and opens the doubt part tab.
            switch (seasonId)
            {
                case SeasonId.LovePart:
                    {
                        // Only the love part puts the season back. Later reads therefore keep
                        // opening the love tab, while the other seasons fall back to
                        // Story.SeasonId next time.
                        SessionManager.StoryMap.SeasonId = seasonId;
                        SessionManager.StoryMap.Tab = StoryMapTab.LovePart;

                        var dao = new StoryMapLoveDao(result =>
                        {
                            SessionManager.StoryMap.CommonDto = result.CommonDto;
                            SessionManager.StoryMap.LoveEpisodeTypeDtoList = result.TabDataContainer;


                            // A stored episode type id selects which love episode list to show.
                            // Zero or less skips the search and leaves LoveEpisodeDtoData as it
                            // was.
                            if (SessionManager.StoryMap.EpisodeTypeId > 0)
                            {
                                var editEpisodeTypeDtoListCount = SessionManager.StoryMap
                                    .LoveEpisodeTypeDtoList.Count;
                                for (int i = 0; i < editEpisodeTypeDtoListCount; i++)
                                {
                                    // The loop does not break, so if two entries share the id the
                                    // last one wins. If none matches, the earlier
                                    // LoveEpisodeDtoData is kept.
                                    if (SessionManager.StoryMap.LoveEpisodeTypeDtoList[i].EpisodeTypeId ==
                                        SessionManager.StoryMap.EpisodeTypeId)
                                    {
                                        SessionManager.StoryMap.LoveEpisodeDtoData = SessionManager.StoryMap
                                            .LoveEpisodeTypeDtoList[i].EpisodeDtoList;
                                    }
                                }
                            }
                        });

                        return dao;
                    }
                case SeasonId.Event:
                    {
                        SessionManager.StoryMap.Tab = StoryMapTab.Event;

                        var dao = new StoryMapEventDao(result =>
                        {
                            SessionManager.StoryMap.CommonDto = result.CommonDto;
                            SessionManager.StoryMap.EventTab = result.TabDataContainer;
                        });
                        return dao;
                    }
                case SeasonId.DoubtPart:
                {
                        SessionManager.StoryMap.Tab = StoryMapTab.DoubtPart;

                        var dao = new StoryMapDoubtDao(result =>
                        {
                            SessionManager.StoryMap.CommonDto = result.CommonDto;
                            SessionManager.StoryMap.DoubtDtoList = result.TabDataContainer;
                        });

                        return dao;
                    }
                case SeasonId.Sequel :
                    {
                        SessionManager.StoryMap.Tab = StoryMapTab.Sequel;

                        var dao = new StoryMapSequelDao(result =>
                        {
                            SessionManager.StoryMap.CommonDto = result.CommonDto;
                            SessionManager.StoryMap.SequelDtoList = result.TabDataContainer;
                        });

                        return dao;
                    }


                default:
                    // Unknown or null seasons get the same DAO and callback as the DoubtPart case.
                    SessionManager.StoryMap.Tab = StoryMapTab.DoubtPart;

                    var dao2 = new StoryMapDoubtDao(result =>
                    {
                        SessionManager.StoryMap.CommonDto = result.CommonDto;
                        SessionManager.StoryMap.DoubtDtoList = result.TabDataContainer;
                    });

                    return dao2;

            }
        }
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public override void Init()
    {
        // Each entry to the scene starts the love meter angle from zero.
        SessionManager.Story.LoveMeterStartAngle = 0;

        // Always ends with IsFromBetweenStory false; the check only skips a write that would
        // change nothing.
        if (SessionManager.Story.IsFromBetweenStory)
        {
            SessionManager.Story.IsFromBetweenStory = false;
        }

    }
    #region CreatePanelBuilder
    private IVFPanelBuilder CreateSceneBasePanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
        };
        // Keeps the created panel in a static field, so the current base panel object can be
        // reached without a reference to this scene.
        builder.AddSetting += gameObject =>
        {
            SceneBasePanelGameObject = gameObject;
        };

        // The tab strip is always added first, and the tab content follows as a sibling chosen by
        // the current Tab.
        builder.Children.Add(CreateTabAreaBuilder());
        switch (SessionManager.StoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                builder.Children.Add(StoryMapDoubtPartBuildHelper.Create());
                break;
            case StoryMapTab.Sequel:
                {
                    // Counts finished textures and adds the sequel content only when the count
                    // equals TextureList.Count. With two missing textures and one present, the
                    // present one counts 1 at once and the content appears after the second
                    // download callback brings the count to 3. If every texture already exists,
                    // the child is added before this method returns. An empty list never calls the
                    // callback, so no sequel content is added.
                    var callbackCount = 0;
                    System.Action callback = () =>
                    {
                        callbackCount++;
                        if (callbackCount == SessionManager.StoryMap.TextureList.Count)
                        {
                            // Runs on the persistent download directory after all textures are
                            // counted, so it covers files downloaded just before.
                            NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
                            builder.Children.Add(StoryMapSequelPartBuildHelper.Create());
                        }
                    };
                    foreach (var item in SessionManager.StoryMap.TextureList)
                    {
                        if (!item.IsExist)
                        {
                            new VFDownloadDao(
                            item,
                            (resorce, result) => {
                                callback();
                            },
                            null,
                            false,
                            false,
                            0).Execute(null);
                        }
                        else
                        {
                            callback();
                        }
                    }
                    break;
                }
            case StoryMapTab.LovePart:
                builder.Children.Add(StoryMapLovePartBuildHelper.Create());
                break;
            case StoryMapTab.Event:
                builder.Children.Add(StoryMapEventPartBuildHelper.Create());
                break;

            default:
                break;
        }

        // The framework polls this delegate. The tab click callbacks set the static flag to true
        // once their DAO result has been saved.
        builder.IsDestroy += () => IsSceneBasePanelDestroy;
        builder.AfterDestroy += () =>
        {
            // The flag is cleared before the rebuild, because the new panel's IsDestroy reads the
            // same static and would otherwise report true straight away.
            IsSceneBasePanelDestroy = false;
            SceneBasePanelGameObject = null;
            // Rebuilds the whole base panel, tab strip included, from the Tab and data that the
            // tab click just wrote to the session.
            CreateSceneBasePanelBuilder().Create(null);
        };
        return builder;
    }
    #endregion

    #region CreateObjectBuilder
    private IVFGameObjectBuilder CreateTabAreaBuilder()
    {
        // The strip sits at y 326 in the panel, and each tab button is a child positioned relative
        // to it.
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TabBackground,
            Sprite = StoryMapAtlas.TabBackground,
            LocalPosition = new VFPosition(0, 326, 0),
        };

        // The active tab sits at y -5 and the inactive ones at y -12. X offsets move tabs aside to
        // make room: with Love active, Doubt goes to -182 (-155 - 27), Sequel to -75.5 and Love to
        // 55 (77 - 22). An unmatched Tab adds no tab buttons, leaving only the strip background.
        switch (SessionManager.StoryMap.Tab)
        {
            case StoryMapTab.DoubtPart:
                builder.Children.Add(CreateDougtPartTabBuilder(true, new VFPosition(-155, -5, 0)));
                builder.Children.Add(CreateSequelTabBuilder(false, new VFPosition(-28.0f, -12, 0)));
                builder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(77.0f, -12, 0)));
                builder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(182 + 0.0f, -12, 0)));
                break;
           
            case StoryMapTab.Sequel:
                builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-155 - 27, -12, 0)));
                builder.Children.Add(CreateSequelTabBuilder(true, new VFPosition(-28.0f - 22, -5, 0)));
                builder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(77.0f, -12, 0)));
                builder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(182 + 0.0f, -12, 0)));
                break;

            case StoryMapTab.LovePart:
                builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-155 - 27, -12, 0)));
                builder.Children.Add(CreateSequelTabBuilder(false, new VFPosition(-75.5f, -12, 0)));
                builder.Children.Add(CreateLovePartTabBuilder(true, new VFPosition(77.0f - 22, -5, 0)));
                builder.Children.Add(CreateEventPartTabBuilder(false, new VFPosition(182 + 0.0f, -12, 0)));
                break;

            case StoryMapTab.Event:
                builder.Children.Add(CreateDougtPartTabBuilder(false, new VFPosition(-155 - 27, -12, 0)));
                builder.Children.Add(CreateSequelTabBuilder(false, new VFPosition(-75.5f, -12, 0)));
                builder.Children.Add(CreateLovePartTabBuilder(false, new VFPosition(77.0f - 47, -12, 0)));
                builder.Children.Add(CreateEventPartTabBuilder(true, new VFPosition(182 - 23.0f, -5, 0)));
                break;

            default:
                break;
        }

        return builder;
    }

    /// <summary>
    /// Only an inactive tab gets a click handler and a possible New icon, so tapping the tab
    /// already shown does nothing.
    /// </summary>
    private IVFGameObjectBuilder CreateDougtPartTabBuilder(bool isTabON, VFPosition position)
    {
        var builder = new VFButtonBuilder
        {
            LocalPosition = position,
            SE = ResourceSE.SE_01,

        };
        if (isTabON)
        {
            builder.Sprite = StoryMapAtlas.TabDoubtOn;
            builder.NameAndDepth = Depth.TabDoubtOn;
        }
        else
        {
            builder.Sprite = StoryMapAtlas.TabDoubtOff;
            builder.NameAndDepth = Depth.TabDoubtOff;

            // The tab and the content are switched inside the DAO callback, after the data
            // arrives. Until then the current panel stays on screen.
            builder.OnClick += () =>
            {
                new StoryMapDoubtDao(result =>
                    {
                        SessionManager.StoryMap.CommonDto = result.CommonDto;
                        SessionManager.StoryMap.DoubtDtoList = result.TabDataContainer;

                        SessionManager.StoryMap.Tab = StoryMapTab.DoubtPart;
                        // Resets the selected episode type so the rebuilt panel does not carry a
                        // selection over from another tab.
                        SessionManager.StoryMap.EpisodeTypeId = 0;

                        IsSceneBasePanelDestroy = true;
                    }).Execute(null);

            };

            // CommonDto must already be loaded by the Dao getter's callback or an earlier tab
            // click, because it is read while the builder is created.
            if (SessionManager.StoryMap.CommonDto.HasDoubtPartNewInfo)
            {
                builder.Children.Add(CreateNewIconBuilder());
            }
        }
        return builder;
    }




    private IVFGameObjectBuilder CreateLovePartTabBuilder(bool isTabON, VFPosition position)
    {
        var builder = new VFButtonBuilder
        {
            LocalPosition = position,
            SE = ResourceSE.SE_01,
        };
        if (isTabON)
        {
            builder.Sprite = StoryMapAtlas.TabLoveOn;
            builder.NameAndDepth = Depth.TabLoveOn;
        }
        else
        {
            builder.Sprite = StoryMapAtlas.TabLoveOff;
            builder.NameAndDepth = Depth.TabLoveOff;

            builder.OnClick += () =>
            {
                new StoryMapLoveDao(result =>
                    {
                        SessionManager.StoryMap.CommonDto = result.CommonDto;
                        SessionManager.StoryMap.LoveEpisodeTypeDtoList = result.TabDataContainer;

                        SessionManager.StoryMap.Tab = StoryMapTab.LovePart;
                        SessionManager.StoryMap.EpisodeTypeId = 0;

                        IsSceneBasePanelDestroy = true;
                    }).Execute(null);

            };

            if (SessionManager.StoryMap.CommonDto.HasLovePartNewInfo)
            {
                builder.Children.Add(CreateNewIconBuilder());
            }
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateEventPartTabBuilder(bool isTabON, VFPosition position)
    {
        var builder = new VFButtonBuilder
        {
            LocalPosition = position,
            SE = ResourceSE.SE_01,
        };
        if (isTabON)
        {
            builder.Sprite = StoryMapAtlas.TabEventOn;
            builder.NameAndDepth = Depth.TabEventOn;
        }
        else
        {
            builder.Sprite = StoryMapAtlas.TabEventOff;
            builder.NameAndDepth = Depth.TabEventOff;

            // An inactive event tab is enabled only while the event flag is set. The active event
            // tab skips this check.
            builder.IsEnabled += () =>
            {
                // イベント中です (MyPageDao sets IsEventOpen from event_id; EventStartFlag is set nowhere)
                return SessionManager.Event.IsEventOpen;
            };

            builder.OnClick += () =>
            {
                new StoryMapEventDao(result =>
                    {
                        SessionManager.StoryMap.CommonDto = result.CommonDto;
                        SessionManager.StoryMap.EventTab = result.TabDataContainer;

                        SessionManager.StoryMap.Tab = StoryMapTab.Event;
                        SessionManager.StoryMap.EpisodeTypeId = 0;

                        IsSceneBasePanelDestroy = true;
                    }).Execute(null);

            };

            if (SessionManager.StoryMap.CommonDto.HasEventNewInfo)
            {
                builder.Children.Add(CreateNewIconBuilder());
            }
        }
        return builder;
    }
    private IVFGameObjectBuilder CreateSequelTabBuilder(bool isTabON,VFPosition position)
    {
        var builder = new VFButtonBuilder
        {
            LocalPosition = position,
            SE = ResourceSE.SE_01,
        };
        if (isTabON)
        {
            builder.Sprite = StoryMapAtlas.TabSequelOn;
            builder.NameAndDepth = Depth.TabSequelOn;
        }
        else
        {
            builder.Sprite = StoryMapAtlas.TabSequelOff;
            builder.NameAndDepth = Depth.TabSequelOff;

            builder.OnClick += () =>
            {
                new StoryMapSequelDao(result =>
                    {
                        SessionManager.StoryMap.CommonDto = result.CommonDto;
                        SessionManager.StoryMap.SequelDtoList = result.TabDataContainer;

                        // Tab is switched as soon as the data arrives, but the rebuild waits until
                        // every texture in TextureList has been counted, using the same
                        // count-to-total scheme as the sequel case in CreateSceneBasePanelBuilder.
                        SessionManager.StoryMap.Tab = StoryMapTab.Sequel;

                        var callbackCount = 0;
                        System.Action callback = () =>
                        {
                            callbackCount ++;
                            if(callbackCount == SessionManager.StoryMap.TextureList.Count)
                            {
                                // The episode type reset and the destroy flag are set together on
                                // the last texture. If TextureList is empty, the callback never
                                // runs and the panel is not rebuilt.
                                SessionManager.StoryMap.EpisodeTypeId = 0;
                                IsSceneBasePanelDestroy = true;
                            }
                        };

                        foreach (var item in SessionManager.StoryMap.TextureList)
                        {
                            if (!item.IsExist)
                            {
                                new VFDownloadDao(
                                item,
                                (resorce, ret) =>
                                {
                                    callback();
                                },
                                null,
                                false,
                                false,
                                0).Execute(null);
                            }
                            else
                            {
                                callback();
                            }
                        }

                    }).Execute(null);

            };

            // The sequel tab's New icon is driven by HasRecommendNewInfo, not by a sequel-named
            // flag.
            if (SessionManager.StoryMap.CommonDto.HasRecommendNewInfo)
            {
                builder.Children.Add(CreateNewIconBuilder());
            }
        }
        return builder;
    }


    private IVFGameObjectBuilder CreateNewIconBuilder()
    {
        // Shared by all four inactive tabs as a child of the tab button, offset (29, 23) from its
        // centre. With HasBoxCollider false, the icon adds no collider over the tab button.
        return new VFGameObjectBuilder
        {
            LocalPosition = new VFPosition(29, 23, 0),
            NameAndDepth = Depth.NewIcon,
            Sprite = StoryMapAtlas.NewIcon,
            HasBoxCollider = false,
        };
    }

    #endregion

}
