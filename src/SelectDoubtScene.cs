/*
 * Builds a horizontally scrolling season selection screen from the season list that
 * MainSeasonListDao delivers into MainSeasonListDto, with one item per season, page dots, arrow
 * buttons and a start button. Init derives the page count and the page of the season now in play,
 * and PanelList adds the background and foreground panels only when there is at least one page.
 * Arrow presses, flicks and drags all move CurrentPageIndex, which indexes the season, image,
 * movie and storyline lists alike, and each page dot checks it to switch its texture. Items wrap
 * around: before the view moves past an end item, the item at the other end is moved beside it.
 * Start runs SwitchSeasonDao, may play an intro movie for a season not yet downloaded, and then
 * goes to that season's my page, downloading first when the session's last update is newer than
 * the stored one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class SelectDoubtScene : AbstractVFScene
{
    /// <summary>
    /// Values are passed as NameAndDepth to the objects built below, naming each one and giving its
    /// depth.
    /// </summary>
    private enum Depth
    {
        BackgroundPanel = 0,
        Background = 1,
        ScrollView = 2,
        Item = 3,
        CharacterProfileButton = 4,
        StoryLineButton = 5,
        MovieButton = 6,
        CurrentPlayDoubtImage = 7,
        PageGuidePanel = 8,
        PageGuideImage = 9,
        ForegroundPanel = 10,
        SelectDoubtImage = 11,
        BackButton = 12,
        NextButton = 13,
        StartButton = 14,
    }

    /// <summary>
    /// Page numbers counted from 1: StartDoubt matches CurrentPageIndex + 1 against them, while One
    /// is also compared against season ids as the value 1.
    /// </summary>
    private enum Doubt
    {
        None = -1,
        One = 1,
        Two = 2,
        Three = 3,
    }

    /// <summary>
    /// Number of seasons, and so of pages and items; 0 when the season list is null.
    /// </summary>
    private int MaxPageNum = 0;

    /// <summary>
    /// Zero-based page shown now; it indexes SeasonIdList, ItemList and the file name lists in
    /// MainSeasonListDto in step.
    /// </summary>
    private int CurrentPageIndex;

    /// <summary>
    /// Item transforms in creation order, so an item's position in this list equals its page index.
    /// </summary>
    private IList<Transform> ItemList; 

    /// <summary>
    /// Added to the scroll view in CreateScrollView; arrow presses and flicks call CenterOn through
    /// it, so they rely on the scroll view having been built.
    /// </summary>
    private UICenterOnChild CenterOnChild;

    /// <summary>
    /// True until the scroll view's first Update has centered the starting page.
    /// </summary>
    private bool IsFirstSetItem;

    /// <summary>
    /// Set when a backward move leaves the leftmost item; SetItemPosition consumes and clears it.
    /// </summary>
    private bool IsNeedBackItem;

    /// <summary>
    /// Set when a forward move leaves the rightmost item; SetItemPosition consumes and clears it.
    /// </summary>
    private bool IsNeedNextItem;

    /// <summary>
    /// Index of the item now at the left end of the row; starts at 0.
    /// </summary>
    private int MostBackItemNum;

    /// <summary>
    /// Index of the item now at the right end of the row; starts at MaxPageNum - 1.
    /// </summary>
    private int MostNextItemNum;

    /// <summary>
    /// One-based position in SeasonIdList of the season currently in play, or 1 when that season is
    /// not in the list.
    /// </summary>
    private int CurrentPlayDoubt;

    private MainSeasonListDto MainSeasonListDto;

    private static Action TutorialShowNextHook;
    private static Action TutorialShowPreviousHook;

    protected override IVFDao Dao
    {
        // Each read builds a new request whose callback stores the received list in
        // MainSeasonListDto, which Init and every builder below read.
        get { return new MainSeasonListDao(dto => MainSeasonListDto = dto); }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM14; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            IList<IVFPanelBuilder> panelList = new List<IVFPanelBuilder>();
            panelList.Add(HeaderBuildHelper.CreateCommonHeaderPanel());
            panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));

            // MaxPageNum is set in Init, so with no seasons only the header and footer are built
            // and nothing indexes the empty lists.
            if (MaxPageNum != 0)
            {
                panelList.Add(CreateBackgroundPanel());
                panelList.Add(CreateForegroundPanel());
            }

            return panelList;
        }
    }

    public override void Init()
    {
        CenterOnChild = null;
        ItemList = new List<Transform>();
        if (MainSeasonListDto.SeasonIdList != null)
        {
            MaxPageNum = MainSeasonListDto.SeasonIdList.Count;
        }
        else
        {
            MaxPageNum = 0;
        }
        IsFirstSetItem = true;
        IsNeedBackItem = false;
        IsNeedNextItem = false;
        MostBackItemNum = 0;
        // Items start at x = 460 × index, so item 0 is the left end and the last item the right
        // end.
        MostNextItemNum = MaxPageNum - 1;

        int i = 1;
        bool isCurrent = false;
        if (MainSeasonListDto.SeasonIdList != null)
        {
            // i counts positions from 1, and if the current season id appears more than once the
            // last match wins. Example: list {1, 5, 7} with current season 5 gives
            // CurrentPlayDoubt 2 and page index 1.
            foreach (int seasonId in MainSeasonListDto.SeasonIdList)
            {
                if ((int)SessionManager.Story.SeasonId == seasonId)
                {
                    CurrentPlayDoubt = i;
                    isCurrent = true;
                }

                i++;
            }
        }

        // With no match, or a null list, the first page is used.
        if (!isCurrent)
        {
            CurrentPlayDoubt = (int)Doubt.One;
        }

        CurrentPageIndex = CurrentPlayDoubt - 1;

        MyPagePrefs.DisableDoubtSelectPopup = true;
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = Depth.BackgroundPanel;
        panel.Children.Add(CreateBackground());
        panel.Children.Add(CreateScrollView());
        panel.Update += () =>
            {
                // Dummy
            };
        // When the panel is torn down, the season chosen for the character profile is cleared back
        // to 0.
        panel.AfterDestroy += () =>
            {
                SessionManager.SwitchSeason.SeasonIdForCharacterProfile = 0;
            };

        return panel;
    }

    private IVFGameObjectBuilder CreateBackground()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = new DlTexture(SelectDoubtTexture.BackgroundName),
        };
    }

    private IVFPanelBuilder CreateForegroundPanel()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = Depth.ForegroundPanel,
            Children =
            {
                CreateBackButton(),
                CreateNextButton(),
                CreateStartButton(),
                CreatePageGuide(),
            },
        };
    }

    private IVFGameObjectBuilder CreateBackButton()
    {
        var vfButtonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.BackButton,
            Texture = new DlTexture(SelectDoubtTexture.LeftArrowButtonName),
            Position = new VFPosition(-215.0f, 20.0f, 0.0f),
            SE = ResourceSE.SE_04,
            Disabled = Color.clear,
            OnClick = () =>
                {
                    // Leaving the leftmost item backwards needs the rightmost item moved to its
                    // left first; the second test covers page 0 when the last item is already
                    // leftmost.
                    if (CurrentPageIndex == MostBackItemNum ||
                        (CurrentPageIndex == 0 && MostBackItemNum == ItemList.Count - 1))
                    {
                        IsNeedBackItem = true;
                    }
                    // The page index wraps from 0 to the last page.
                    if (CurrentPageIndex == 0)
                    {
                        CurrentPageIndex = ItemList.Count - 1;
                    }
                    else if (CurrentPageIndex > 0)
                    {
                        CurrentPageIndex--;
                    }

                    // The end item is moved before centering, so the target item already sits
                    // beside the current one.
                    SetItemPosition();
                    CenterOnChild.CenterOn(ItemList[CurrentPageIndex]);
                }
        };

        return vfButtonBuilder;
    }

    private IVFGameObjectBuilder CreateNextButton()
    {
        var vfButtonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.NextButton,
            Texture = new DlTexture(SelectDoubtTexture.RightArrowButtonName),
            Position = new VFPosition(219.0f, 20.0f, 0.0f),
            SE = ResourceSE.SE_04,
            Disabled = Color.clear,
            OnClick = () =>
            {
                // Mirror of the back button: leaving the rightmost item forwards needs the
                // leftmost item moved to its right; the second test covers the last page when item
                // 0 is already rightmost.
                if (CurrentPageIndex == MostNextItemNum ||
                    (CurrentPageIndex == ItemList.Count-1 && MostNextItemNum == 0))
                { 
                    IsNeedNextItem = true;
                }
                // The page index wraps from the last page to 0.
                if (CurrentPageIndex == ItemList.Count-1)
                {
                    CurrentPageIndex = 0;
                }
                else if (CurrentPageIndex < ItemList.Count-1)
                {
                    CurrentPageIndex++;
                }

                SetItemPosition();
                CenterOnChild.CenterOn(ItemList[CurrentPageIndex]);
            }
        };

        return vfButtonBuilder;
    }

    private IVFGameObjectBuilder CreateStartButton()
    {
        var vfButtonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.StartButton,
            Texture = new DlTexture(SelectDoubtTexture.StartButtonName),
            Position = new VFPosition(0.0f, -285.0f, 0.0f),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = () =>
            {
                // Both prefs stores are reset before any season starts.
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();

                var lastUpdate = DownloadPrefs.GetLastUpdate();

                // Either branch ends in StartDoubt, which itself sets
                // SessionManager.Story.SeasonId from the selected page.
                if (MainSeasonListDto.SeasonIdList[CurrentPageIndex] == (int)Doubt.One ||
                    MainSeasonListDto.SeasonIdList[CurrentPageIndex] == 5)
                {
                    StartDoubt();
                }
                else
                {
					SessionManager.Story.SeasonId = (SeasonId)MainSeasonListDto.SeasonIdList[CurrentPageIndex];

					StartDoubt(); 
                }
            }
        };

        return vfButtonBuilder;
    }

    /// <summary>
    /// Sets the story season from the selected page, then chooses what to do by page position
    /// (CurrentPageIndex + 1), not by season id; positions other than 1 to 3 send no request.
    /// </summary>
    private void StartDoubt()
    {
        // The intro movie played from here cannot be skipped, unlike the one from the movie
        // button.
        bool skip_flag = false;

        SessionManager.Story.SeasonId = (SeasonId)MainSeasonListDto.SeasonIdList[CurrentPageIndex];

        switch (CurrentPageIndex + 1)
        {
            case (int)Doubt.One:
                // A false result leaves the player on this scene.
                new SwitchSeasonDao(result =>
                    {
                        if (!result)
                        {
                            return;
                        }
                        MoveMypage();
                    })
                .Execute();
                break;
            case (int)Doubt.Two:
                new SwitchSeasonDao(result =>
                    {
                        if (!result)
                        {
                            return;
                        }
						// The movie plays only while this season's data is not yet downloaded; the
						// movie scene then continues to DoubtTwoInitDownload.
						if (!DownloadPrefs.IsDoubtTwoDownload)
                        {
                            if (MainSeasonListDto.MovieFileNameList != null)
                            {
                                SessionManager.Movie.MovieName = MainSeasonListDto.MovieFileNameList[CurrentPageIndex];
                                SessionManager.Movie.NextSceneName = Scene.DoubtTwoInitDownload.ToString();
                                SessionManager.Movie.SkipFlag = skip_flag;
                                // Runs after the movie: a new entry sends the download on to the
                                // story start, otherwise MoveMypage runs; in both cases the
                                // download is marked as an initial one.
                                SessionManager.Movie.CallBack = () =>
                                    {
                                        SessionManager.Movie.SkipFlag = false;
                                        if (SessionManager.SwitchSeason.NewEntryFlag)
                                        {
                                            SessionManager.Download.NextSceneName = Scene.Name.StartStory.ToString();
                                        }
                                        else
                                        {
                                            MoveMypage();
                                        }
                                        SessionManager.Download.IsInitDownload = true;
                                    };
                                Scene.CommonMovie.Move();
                            }
                            else
                            {
                                // With no movie names there is nothing to play, so it goes
                                // straight on.
                                MoveMypage();
                            }
                        }
                        else
                        {
                            MoveMypage();
                        }
                    })
                .Execute();
                break;
            case (int)Doubt.Three:
                new SwitchSeasonDao(result =>
                    {
                        if (!result)
                        {
                            return;
                        }
                        // Same as page 2 but with DoubtThreeInitDownload, and MovieForDownloadFlag
                        // is held true while the movie plays and cleared in the callback.
                        if (!DownloadPrefs.IsDoubtThreeDownload)
                        {
                            if (MainSeasonListDto.MovieFileNameList != null)
                            {
                                SessionManager.Movie.MovieName = MainSeasonListDto.MovieFileNameList[CurrentPageIndex];
                                SessionManager.Movie.NextSceneName = Scene.DoubtThreeInitDownload.ToString();
                                SessionManager.Movie.SkipFlag = skip_flag;
                                SessionManager.Movie.MovieForDownloadFlag = true;
                                SessionManager.Movie.CallBack = () =>
                                    {
                                        SessionManager.Movie.SkipFlag = false;
                                        SessionManager.Movie.MovieForDownloadFlag = false;
                                        if (SessionManager.SwitchSeason.NewEntryFlag)
                                        {
                                            SessionManager.Download.NextSceneName = Scene.Name.StartStory.ToString();
                                        }
                                        else
                                        {
                                            MoveMypage();
                                        }
                                        SessionManager.Download.IsInitDownload = true;
                                    };
                                Scene.CommonMovie.Move();
                            }
                            else
                            {
                                MoveMypage();
                            }
                        }
                        else
                        {
                            MoveMypage();
                        }
                    })
                .Execute();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// If the session's last update is newer than the stored one, starts a download that then leads
    /// to the season's my page; otherwise moves there at once.
    /// </summary>
    private void MoveMypage()
    {
        var lastUpdate = DownloadPrefs.GetLastUpdate();
        // Example: a stored value older than the session's starts the download, while an equal one
        // moves directly.
        if (lastUpdate < SessionManager.Download.LastUpdate)
        {
            SessionManager.Download.IsInitDownload = true;
            SessionManager.Download.NextSceneName = GetNextSceneName();
            SecondDownloadBuildHelper.DownloadInit();
        }
        else
        {
            Scene.Move(GetNextSceneName());
        }
    }

    /// <summary>
    /// Maps the selected season id: 1 gives MyPage, 5 gives DoubtTwoMypage, and any other id gives
    /// DoubtThreeMypage.
    /// </summary>
    private string GetNextSceneName()
    {
        var sceneName = string.Empty;

        if (MainSeasonListDto.SeasonIdList[CurrentPageIndex] == (int)Doubt.One)
        {
            sceneName = Scene.Name.MyPage.ToString();
        }
        else if (MainSeasonListDto.SeasonIdList[CurrentPageIndex] == 5)
        {
            sceneName = Scene.Name.DoubtTwoMypage.ToString();
        }
        else
        {
            sceneName = Scene.Name.DoubtThreeMypage.ToString();
        }

        return sceneName;
    }

    private IVFGameObjectBuilder CreatePageGuide()
    {
        var vfGameObjectBuilder = new VFGameObjectBuilder();
        vfGameObjectBuilder.NameAndDepth = Depth.PageGuidePanel;

        for (var page = 0; page < MaxPageNum; page++)
        {
            // Dots are 26 units apart and centered on x = 0. Example: MaxPageNum 3 gives x = -26,
            // 0 and 26.
            var pagePosX = (-26.0f / 2 * (MaxPageNum - 1)) + 26.0f * page;
            var guideImageBuilder = CreatePageGuideImage(page, pagePosX);

            vfGameObjectBuilder.Children.Add(guideImageBuilder);
        }

        return vfGameObjectBuilder;
    }

    private IVFGameObjectBuilder CreatePageGuideImage(int circlePageNum, float pagePosX)
    {
        // Page index last seen by this dot; each dot keeps its own copy in its closure.
        var tmpIndex = CurrentPageIndex;

        var vfGameObjectBuilder = new VFGameObjectBuilder();
        vfGameObjectBuilder.NameAndDepth = Depth.PageGuideImage;
        vfGameObjectBuilder.Texture = new DlTexture(circlePageNum == CurrentPageIndex ? SelectDoubtTexture.GuideOnName : SelectDoubtTexture.GuideOffName);
        vfGameObjectBuilder.SpriteType = UIBasicSprite.Type.Simple;
        vfGameObjectBuilder.LocalPosition = new VFPosition(pagePosX, -235.0f, 0.0f);
        // Returns a new on or off texture only when CurrentPageIndex has changed since the
        // previous call, and null otherwise.
        vfGameObjectBuilder.UpdateTexture += () =>
            {
                if (tmpIndex != CurrentPageIndex)
                {
                    tmpIndex = CurrentPageIndex;
                    return new DlTexture(circlePageNum == CurrentPageIndex ? SelectDoubtTexture.GuideOnName : SelectDoubtTexture.GuideOffName);
                }
                return null;
            };

        return vfGameObjectBuilder;
    }

    private IVFPanelBuilder CreateScrollView()
    {
        var vfScrollViewBuilder = new VFScrollViewBuilder()
        {
            NameAndDepth = Depth.ScrollView,
            Height = 600,
            Width = 610,
            Movement = UIScrollView.Movement.Horizontal,
            LocalPosition = new VFPosition(0.0f, 20.0f, 0.0f),
            AddSetting = gameObject =>
            {
                // Centering on a child reports back through AfterDragItems, which keeps
                // CurrentPageIndex in step with drags.
                CenterOnChild = gameObject.AddComponent<UICenterOnChild>();
                CenterOnChild.onCenter = AfterDragItems;
                // Items are created in page order so ItemList indexes match pages; only the page
                // of the season in play gets the now-playing marker.
                for (var index = 0; index < MaxPageNum; index++)
                {
                    if (CurrentPlayDoubt == index + (int)Doubt.One)
                    {
                        CreateItems(index, true).Create(gameObject);
                    }
                    else
                    {
                        CreateItems(index).Create(gameObject);
                    }
                }
            },
            Update = () =>
                {
                    // On the first update only, the start page is centered: after a return from
                    // the movie button, the page whose movie was watched; else, when the list asks
                    // for it, the page of CentralPositioningSeasonId; otherwise the page of the
                    // season in play.
                    if (IsFirstSetItem)
                    {
                        if (SessionManager.Movie.DoubtWatchingMovieFlag)
                        {
                            CurrentPageIndex = SessionManager.Movie.DoubtWatchingMovie;
                            CenterOnChild.CenterOn(ItemList[CurrentPageIndex]);
                            // Clearing these session values keeps later visits from reopening on
                            // the same page.
                            SessionManager.Movie.DoubtWatchingMovie = -1;
                            SessionManager.Movie.DoubtWatchingMovieFlag = false;
                        }
                        else if (MainSeasonListDto.CentralPositioningFlag)
                        {
                            var indexCount = 0;
                            // With no matching id, CurrentPageIndex keeps the value from Init;
                            // duplicate ids resolve to the last match.
                            foreach (var seasonId in MainSeasonListDto.SeasonIdList)
                            {
                                if (MainSeasonListDto.CentralPositioningSeasonId == seasonId)
                                {
                                    CurrentPageIndex = indexCount;
                                }
                                indexCount++;
                            }
                            CenterOnChild.CenterOn(ItemList[CurrentPageIndex]);
                        }
                        else
                        {
                            // CurrentPageIndex is not changed here because Init already set it to
                            // this same page.
                            CenterOnChild.CenterOn(ItemList[CurrentPlayDoubt - 1]);
                        }
                    }

                    IsFirstSetItem = false;
                }
        };

        return vfScrollViewBuilder;
    }

    private IVFGameObjectBuilder CreateItems(int index, bool isCurrentPlayDoubt = false)
    {
        // The constructor callback appends each created item's transform to ItemList.
        var vfGameObjectBuilder = new VFGameObjectBuilder(
            gameObject => { ItemList.Add(gameObject.transform); }
        );
        vfGameObjectBuilder.NameAndDepth = Depth.Item;
        vfGameObjectBuilder.Name = Depth.Item + index.ToString();

        if (MainSeasonListDto.SeasonImageFileNameList != null)
        {
            // Without an image list the item gets no texture.
            vfGameObjectBuilder.Texture = new DlTexture(MainSeasonListDto.SeasonImageFileNameList[index]);
        }
        var posX = 460.0f * index;
        // シーズンごとの横アイテム間隔はXは460pxずつ、Yは0px、Zは0px、
        vfGameObjectBuilder.LocalPosition = new VFPosition(posX, 0.0f, 0.0f);
        vfGameObjectBuilder.FlickType = VFFlickType.EightWay;
        // A left flick acts like the next button and a right flick like the back button; other
        // directions leave the page as it is but still recenter on it.
        vfGameObjectBuilder.OnFlick += (VFFlickDirection direction) =>
            {
                switch (direction)
                {
                    case VFFlickDirection.Left:
                        if (CurrentPageIndex == MostNextItemNum ||
                            (CurrentPageIndex == ItemList.Count-1 && MostNextItemNum == 0))
                        {
                            IsNeedNextItem = true;
                        }
                        if (CurrentPageIndex == ItemList.Count-1)
                        {
                            CurrentPageIndex = 0;
                        }
                        else if (CurrentPageIndex < ItemList.Count-1)
                        {
                            CurrentPageIndex++;
                        }
                        break;
                    case VFFlickDirection.Right:
                        if (CurrentPageIndex == MostBackItemNum ||
                            (CurrentPageIndex == 0 && MostBackItemNum == ItemList.Count - 1))
                        {
                            IsNeedBackItem = true;
                        }
                        if (CurrentPageIndex == 0)
                        {
                            CurrentPageIndex = ItemList.Count - 1;
                        }
                        else if (CurrentPageIndex > 0)
                        {
                            CurrentPageIndex--;
                        }
                        break;
                    default:
                        break;
                }

                SetItemPosition();
                CenterOnChild.CenterOn(ItemList[CurrentPageIndex]);
            };
        vfGameObjectBuilder.Children.Add(CreateStoryLineButton());
        vfGameObjectBuilder.Children.Add(CreateMovieButton());
        if (isCurrentPlayDoubt)
        {
            // 「今プレイしているDOUBT」画像
            vfGameObjectBuilder.Children.Add(CreateCurrentPlayDoubtImage());
        }

        return vfGameObjectBuilder;
    }

    /// <summary>
    /// Moves one end item to the opposite end of the row so the row stays unbroken across the wrap.
    /// Example with 3 items at 0, 460 and 920 (back 0, next 2): going forward from page 2 moves
    /// item 0 to 1380, then next becomes 0 and back becomes 1.
    /// </summary>
    private void SetItemPosition()
    {
        if (IsNeedBackItem)
        {
            var newPos = new Vector3(-460.0f, 0.0f, 0.0f);
            ItemList[MostNextItemNum].localPosition = ItemList[MostBackItemNum].localPosition + newPos;

            MostBackItemNum = MostNextItemNum;
            // The new rightmost item is the one before the old one, wrapping from 0 to the last
            // index.
            MostNextItemNum = MostNextItemNum == 0 ? ItemList.Count-1 : MostNextItemNum-1;

            IsNeedBackItem = false;
        }
        else if (IsNeedNextItem)
        {
            var newPos = new Vector3(460.0f, 0.0f, 0.0f);
            ItemList[MostBackItemNum].localPosition = ItemList[MostNextItemNum].localPosition + newPos;

            MostNextItemNum = MostBackItemNum;
            // The new leftmost item is the one after the old one, wrapping from the last index to
            // 0.
            MostBackItemNum = MostBackItemNum == ItemList.Count - 1 ? 0 : MostBackItemNum + 1;

            IsNeedNextItem = false;
        }
    }

    /// <summary>
    /// Called when the scroll view centers an item; the matching index becomes the current page,
    /// and an unmatched object leaves it unchanged.
    /// </summary>
    private void AfterDragItems(GameObject gameObject)
    {
        for (var i = 0; i < MaxPageNum; i++)
        {
            if (gameObject.transform == ItemList[i])
            {
                CurrentPageIndex = i;
            }
        }
    }

    private IVFGameObjectBuilder CreateStoryLineButton()
    {
        var vfButtonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.StoryLineButton,
            Texture = new DlTexture(SelectDoubtTexture.StoryLineButtonName),
            LocalPosition = new VFPosition(53f, -220f),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = () => DoubtStoryLineBuildHelper.Create(MainSeasonListDto.StoryLineImageFileNameList[CurrentPageIndex])
        };

        return vfButtonBuilder;
    }

    private IVFGameObjectBuilder CreateMovieButton()
    {
        // Movies opened from here can be skipped.
        var skip_flag = true;

        var vfButtonBuilder = new VFButtonBuilder
        {
            NameAndDepth = Depth.MovieButton,
            Texture = new DlTexture(SelectDoubtTexture.MovieButtonName),
            LocalPosition = new VFPosition(153f, -222f),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // The movie scene returns to this scene, and the saved page index makes the first
                // Update recenter on the page whose movie was watched.
                if (MainSeasonListDto.MovieFileNameList != null)
                {
                    SessionManager.Movie.MovieName = MainSeasonListDto.MovieFileNameList[CurrentPageIndex];
                    SessionManager.Movie.NextSceneName = Scene.Name.SelectDoubt.ToString();
                    SessionManager.Movie.SkipFlag = skip_flag;
                    SessionManager.Movie.DoubtWatchingMovie = CurrentPageIndex;
                    SessionManager.Movie.DoubtWatchingMovieFlag = true;
                    // Seasons other than ids 1 and 5 mark the movie as one for download; the
                    // callback clears both flags afterwards.
                    if (MainSeasonListDto.SeasonIdList[CurrentPageIndex] != (int)Doubt.One &&
                        MainSeasonListDto.SeasonIdList[CurrentPageIndex] != 5)
                    {
                        SessionManager.Movie.MovieForDownloadFlag = true;
                    }
                    SessionManager.Movie.CallBack = () =>
                    {
                        SessionManager.Movie.SkipFlag = false;
                        SessionManager.Movie.MovieForDownloadFlag = false;
                    };

                    Scene.CommonMovie.Move();
                }
            }
        };

        return vfButtonBuilder;
    }

    /// <summary>
    /// Now-playing marker, placed at (-165, 205) on the item it belongs to.
    /// </summary>
    private IVFGameObjectBuilder CreateCurrentPlayDoubtImage()
    {
        var vfGameObjectBuilder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.CurrentPlayDoubtImage,
            Texture = new DlTexture(SelectDoubtTexture.NowPlayingName),
            LocalPosition = new VFPosition(-165.0f, 205.0f, 0.0f),
        };

        return vfGameObjectBuilder;
    }
}
