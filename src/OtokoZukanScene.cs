/*
 * Runs a collection screen for "otoko files" with three tabs: a thumbnail grid of files, a level
 * bonus page and a ranking list. The scene's DAO fills Dto. Init starts a coroutine that splits
 * and sorts the file lists and queues thumbnail downloads. PanelList then builds the header, the
 * footer and a base panel whose tabs swap one shared tab body held in TabBodyObject. Tab, filter,
 * sort and border clicks destroy the current body or scroll view, stop any running build
 * coroutine, and rebuild through coroutines that spread item creation over several frames.
 * Builders share state through fields such as CurrentFilterType, LookPageNum, PullDownState and
 * NowDisplayBorder, which lambdas poll each frame through Update, IsDestroy and UpdateOffset
 * hooks.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

public class OtokoZukanScene : AbstractVFScene
{
    /// <summary>
    /// These three strings are the visible items of the sort pull-down and also the keys
    /// ConvertSortNameToSortType matches, so renaming one changes both what the user sees and what
    /// is parsed back into a SortType.
    /// </summary>
    private const string Number = "Numerical";
    private const string Rarity = "Rarity";
    private const string NewArrival = "Newest";
    /// <summary>
    /// Episode id under which Init deletes the temporary script file left by an earlier episode.
    /// </summary>
    private const int OtokoFileEpisodeId = 999;
    /// <summary>
    /// Next-level items per bonus page. With 1, the last page index is the item count minus one;
    /// for example 3 items give pages 0, 1 and 2.
    /// </summary>
    private const int PageItemCount = 1;
	/// <summary>
	/// X of the first next-level item. Each later item is placed UpdatePagePositionX further right,
	/// so items sit at -60, 260, 580 and so on.
	/// </summary>
	private const float StartPositionX = -60f;
    private const int HighLightWidth = 209;
    /// <summary>
    /// Width of one bonus page. It is the spacing between items, the scroll offset added per page,
    /// and, through the width arithmetic in CreateNextLevelItemScrollViewPanel, the width of the
    /// carousel view.
    /// </summary>
    private const float UpdatePagePositionX = 320f;
    private const float UpperPositoinY = -60f;
    /// <summary>
    /// Height of a ranking row frame; CreateScrollViewBuilder spaces rows 84 apart, leaving a gap
    /// between frames.
    /// </summary>
    private const int UserFrameHeight = 77;
    private const int MarginHeight = 7;
    /// <summary>
    /// Vertical step between ranking pull-down entries, and the amount the pull-down background
    /// grows for each entry.
    /// </summary>
    private const int ItemHeight = 48;
    private const int ItemWidth = 230;
    private const int BorderImageHeight = 19;

    /// <summary>
    /// Result of the scene's DAO, assigned by the callback given in DaoList; Init and nearly every
    /// builder read from it.
    /// </summary>
    private OtokoZukanDto Dto;

    private GameObject PanelRoot;
    private GameObject ThumbNailBaseObject;
    /// <summary>
    /// Filter on/off buttons keyed by Depth, registered as each button is created. It must be
    /// cleared before the file list body is rebuilt, because Dictionary.Add throws on a key that is
    /// already present.
    /// </summary>
    private Dictionary<Depth, GameObject> FilterDictionary = new Dictionary<Depth, GameObject>();
    /// <summary>
    /// The active filter, plus the last sort applied under each filter. ReCreateThumNailsBySort
    /// compares a new sort with the one stored for the current filter and skips the rebuild when
    /// they match.
    /// </summary>
    private FilterType CurrentFilterType = FilterType.All;
    private SortType GainedCurrentSortType = SortType.NewArrival;
    private SortType AllCurrentSortType = SortType.NewArrival;
    /// <summary>
    /// Set once LoadGainedFileImageAsync has visited every gained entry. Until then the filter
    /// buttons and the sort pull-down are disabled, and the grid builder does not re-sort its list.
    /// </summary>
    private bool IsInitThumbNailLoadFinished = false;
    private UILabel CurrentSelectedSortTypeLabel;
    /// <summary>
    /// The grid-building coroutine in progress, kept so it can be stopped before a new grid is
    /// built or the tab changes.
    /// </summary>
    private IEnumerator CurrentThumbNailCreateCoroutine;
    /// <summary>
    /// Tab buttons keyed by Depth, filled as each tab is created and toggled by ChangeTab.
    /// </summary>
    private Dictionary<Depth, GameObject> TabObjects = new Dictionary<Depth, GameObject>();
    /// <summary>
    /// Root of the tab body currently shown. OnZukanTabCommon destroys it, and each body builder
    /// assigns it again when its object is created.
    /// </summary>
    private GameObject TabBodyObject;
    /// <summary>
    /// Items of the bonus carousel, copied from Dto in Init; its count sets the last page index.
    /// </summary>
    private IList<NextLevelItemDto> NextLevelItemList = null;
    /// <summary>
    /// Direction of the page slide in progress. Center means no slide; OffsetDiff turns Left into
    /// -28 and Right into +28 per UpdateOffset call.
    /// </summary>
    private Status OffsetChangeStatus = Status.Center;
    private float OffsetDiff
    {
        get
        {
            if(OffsetChangeStatus == Status.Left)
            {
                return -28;
            }
            else if(OffsetChangeStatus == Status.Right)
            {
                return 28;
            }
            else
            {
                return 0;
            }
        }
    }
    /// <summary>
    /// The carousel offset being animated, and the page offset at which the animation stops.
    /// </summary>
    private float CurrentOffset;
    private float TargetOffset;
    public bool IsMaskEnabled { get; set; }
    /// <summary>
    /// Index of the bonus page in view, kept between 0 and (NextLevelItemList.Count - 1) /
    /// PageItemCount by the flick methods.
    /// </summary>
    private int LookPageNum = 0;
    /// <summary>
    /// Star count of a full rarity string; CreateRareBonusOtokoFileRarityBuilder pads with hollow
    /// stars up to this count.
    /// </summary>
    private int OtokofileRarityMax = 5;
    /// <summary>
    /// Gauge boxes per cycle; the gauge draws level % GageCount boxes.
    /// </summary>
    private int GageCount = 5;
    /// <summary>
    /// Read by the tab bodies' IsDestroy hooks. Each body builder and CreateNewMarkOnBonusTab set
    /// it to false, and each body's AfterDestroy sets it to false again.
    /// </summary>
    private bool IsTabBodyDestroy = false;
    /// <summary>
    /// The bonus carousel scroll view, stored on creation. Page flicks enable its UIScrollView and
    /// LockScrollView disables it again.
    /// </summary>
    private GameObject ScrollObject;
    /// <summary>
    /// The latest ranking response, replaced each time the ranking tab opens and each time a border
    /// is chosen.
    /// </summary>
    private OtokoZukanRankingDto RankingDto = null;
    private GameObject RankingScrollView;
    /// <summary>
    /// The border whose ranking is shown. It is chosen by matching border ids, and it is read by
    /// the pull-down label, the entry highlights and the list layout.
    /// </summary>
    private OtokoZukanRankingBorderDto NowDisplayBorder;
    /// <summary>
    /// State of the ranking pull-down. A button click flips between Opening and Closing. The list's
    /// Update moves Opening to Opened and Closing to Closed. The mask removes itself at Closing and
    /// the list at Closed.
    /// </summary>
    private PullDownStatus PullDownState = PullDownStatus.Closed;
    /// <summary>
    /// Read by the ranking scroll view's IsDestroy. It is set true when a border is chosen so the
    /// old list is removed, and false once the new data has arrived.
    /// </summary>
    private bool IsRankingScrollViewDestroy = false;
    private IEnumerator CurrentRankingItemCreateCoroutine;

    /// <summary>
    /// Where the ranking list is anchored for a border. Only Mine changes the layout in
    /// CreateScrollViewBuilder; other values use the plain top-down layout. Values start at 1.
    /// </summary>
    public enum BorderPositionType
    {
        Mine = 1,
        Top,
        FocusBorder,
    }

    private enum FilterType
    {
        Gained,
        All,
    }

    private enum SortType
    {
        Number,
        Rarity,
        NewArrival,
    }

    private enum Status
    {
        Right,
        Center,
        Left,
    }



    /// <summary>
    /// Keys for the main panel's builders, passed as NameAndDepth; some of them also key TabObjects
    /// and FilterDictionary.
    /// </summary>
    private enum Depth
    {
        Background,
        OtokoZukanExplanationButton,
        FileThumbNailViewBase,
        FileThumbNailLabel,
        FileThumbNail,
        NewIcon,
        VoiceIcon,
        StoryIcon,
        CollectedFileLabel,
        GainedFilterOnButton,
        GainedFilterOffButton,
        AllFilterOnButton,
        AllFilterOffButton,
        CollectBonusButton,
        ZukanLevelLabel,
        OtokoFileListBase,
        ZukanBonusBase,
        ZukanRankingBase,
        OffZukanBonusTab,
        OffOtokoFileListTab,
        OffZukanRankingTab,
        OnZukanBonusTab,
        OnOtokoFileListTab,
        OnZukanRankingTab,
        ZukanLevelUpNewMark,
        OtokoFileListBody,
        ZukanBonusBody,
        RequireNextLevelFilePoint,
        NextLevelItem,
        NextLevelItemInfoFrame,
        Explanation,
        NextLevelItemImage,
        LeftButton,
        RightButton,
        NextLevelItemBase,
        RareBonus,
        LevelGage,
        GageBox,
        RareBonusOtokoFile,
        RareBonusOtokoFileRarity,
        RareBonusLabel,
        NextFiveMultiLevel,
        PreviousFiveMultiLevel,
        SortPullDownBase,
        SortPullDown,
        CurrentSelectedSortTypeLabel,
        PullDownHighlight,
    }

    private enum PullDownStatus
    {
        Closed,
        Opening,
        Opened,
        Closing,
    }

    /// <summary>
    /// NameAndDepth keys for the ranking tab's builders.
    /// </summary>
    private enum RankingDepth
    {
        CalculatingImage,
        CalculatingLabel,
        UpdateDate,
        MaskButton,
        PullDownList,
        PullDownLine,
        PullDownItem,
        PullDownHighLight,
        ItemLabel,
        PullDown,
        PullDownLabel,
        PullDownItemCollider,
        UserFrame,
        Border,
        RankImage,
        RankLabel,
        MyFile,
        UserNameLabel,
        UserFilePointAmountLabel,
        MyRank,
    }

    /// <summary>
    /// Each read builds a new list holding one DAO, whose callback stores its result in Dto.
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            var list = new List<IVFDao>();

            // The lambda is how the DAO result reaches the scene; everything after that reads Dto
            // rather than the DAO.
            list.Add(new OtokoZukanDao(dto => Dto = dto));

            return list;
        }
    }

    public override IVFResourceBGM BGM
    {
        get
        {
            return ResourceBGM.BGM01;
        }
    }

    public override void Init()
    {
        // The explanation popup opens by itself only while the stored flag is 0. The flag is then
        // set to 1 so later visits skip it; the explanation button can still open the popup at any
        // time.
        if(OtokoZukanPrefs.ShowedInitialPopup == 0)
        {
            OtokoZukanExplainBuildHelper.Create();
            OtokoZukanPrefs.ShowedInitialPopup = 1;
        }

        //前のエピソードで作った一時ファイルを削除
        if (!string.IsNullOrEmpty(SessionManager.Story.TempScriptFileName))
        {
            // The deletion targets the stored name plus ".bytes" under OtokoFileEpisodeId. The
            // session name is cleared afterwards so the next visit does not try again.
            var deleter = new FileDeleteTask(new DeleteResource(SessionManager.Story.TempScriptFileName + ".bytes", OtokoFileEpisodeId));
            deleter.Execute(null);
            SessionManager.Story.TempScriptFileName = null;
        }
        // Unity runs a coroutine up to its first yield inside StartCoroutine. So by the next line
        // the gained list is already split off and both lists are sorted; thumbnail textures keep
        // being queued over later frames.
        VFSceneManager.SceneController.StartCoroutine(LoadGainedFileImageAsync());
        NextLevelItemList = Dto.NextLevelItemDtoList;

        // Turns off the end popup for each of the three story maps when this scene opens.
        SessionManager.StoryMap.IsDisplayEndPopup = false;
        SessionManager.DoubtTwoStoryMap.IsDisplayEndPopup = false;
        SessionManager.DoubtThreeStoryMap.IsDisplayEndPopup = false;

        // Frees assets left from the previous scene and forces a garbage collection; both can make
        // this frame take longer.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 画像のロードだけは、Loadから直接ではなく、まとめて行う。
    /// </summary>
    private IEnumerator LoadGainedFileImageAsync()
    {
        //先にDLするデータの方を分けておく
        Dto.GainedFileThumbNailDtoList = Dto.AllFileThumbNailDtoList.FindAll(elem => elem.OtokoFileDto.IsGained);
        // Both lists start newest first (descending file number), matching the NewArrival defaults
        // of both sort fields.
        Dto.AllFileThumbNailDtoList = SortBySortType(Dto.AllFileThumbNailDtoList, SortType.NewArrival);
        Dto.GainedFileThumbNailDtoList = SortBySortType(Dto.GainedFileThumbNailDtoList, SortType.NewArrival);
        int loadIndex = 1;
        //1ページ目は早く表示
        int loadInterval = 1 * 17;
        foreach (var ThumbNailDto in Dto.GainedFileThumbNailDtoList)
        {
            if (loadIndex > 16)
            {
                loadInterval = 2 * 4;
            }
            if (loadIndex % loadInterval == 0)
            {
                yield return null;
            }
            loadIndex++;
            // Only entries with an image name get a DlTexture. Entries without one keep whatever
            // thumbnail they had, and CreateGainedFileThumbNailBuilder skips texture setup when it
            // is null.
            if (!string.IsNullOrEmpty(ThumbNailDto.ThumbNailImageName))
            {
                var name = ThumbNailDto.ThumbNailImageName;
                ThumbNailDto.OtokoFileDto.OtokoFileThumbnail = new DlTexture(name);
            }
        }
        // Reached only after every gained entry has been visited, which is what lets the filter
        // buttons and sort pull-down become usable.
        IsInitThumbNailLoadFinished = true;
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Panels are listed in this order: header, footer, then the base panel with the
            // screen's content.
            return new List<IVFPanelBuilder>()
            {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState),
                CreateBasePanelBuilder()
            };
        }
    }

    private IVFPanelBuilder CreateBasePanelBuilder()
    {
        // The callback stores the created panel object in PanelRoot. The children are the
        // background, two value labels, the three tab groups, and a file list body that is shown
        // first.
        return new VFPanelBuilder(gameobject =>
        {
            PanelRoot = gameobject;
        })
        {
            NameAndDepth = PanelDepth.Base,
            Children =
            {
                CreateBackgroundBuilder(),
                CreateOtokoZukanExplanationButtonBuilder(),
                CreateCollectedFileLabelBuilder(),
                CreateZukanLevelLabelBuilder(),
                CreateOtokoFileListBaseBuilder(PanelRoot),
                CreateOtokoFileListBodyBuilder(),
                CreateZukanRankingBaseBuilder(PanelRoot),
                CreateZukanBonusBaseBuilder(PanelRoot),
            },
        };
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = OtokoZukanSceneAtlas.BgOtokoOnnaZukan,
        };

    }

    private IVFGameObjectBuilder CreateOtokoZukanExplanationButtonBuilder()
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.OtokoZukanExplanationButton;
        // The explanation button reopens the same popup Init shows on the first visit.
        builder.Sprite = EventRankingAtlas.ButtonOtokoOnnaZukanWhatsZukan;
        builder.Position = new VFPosition(197, 316, 0);
        builder.SE = ResourceSE.SE_01;

        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            OtokoZukanExplainBuildHelper.Create();
        };

        return builder;
    }

    /// <summary>
    /// Coroutine that builds the thumbnail grid in a new scroll view under PanelRootObject. It is
    /// started only through ReCreateThumbNails, which passes TabBodyObject.
    /// </summary>
    private IEnumerator CreateFileThumbNailScrollViewBuilder(GameObject PanelRootObject, SortType sortType)
    {
        // When image loading has not finished, this waits a single frame and then continues. The
        // sort below is skipped if loading is still unfinished, so the list keeps the order Init
        // gave it.
        if (!IsInitThumbNailLoadFinished)
        {
            yield return null;
        }
        var builder = new VFScrollViewBuilder();

        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.LocalPosition = new VFPosition(0, 48, 0);
        builder.Width = VFSettingManager.Config.BaseWidth;
        builder.Height = 421;
        builder.Softness = new Vector2(4, 4);
        builder.Offset = new Vector2(0, -76.51f);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        builder.AddSetting += gameobject =>
        {
            ThumbNailBaseObject = gameobject;

        };

        // The scroll view is created before the list is chosen. A null list therefore still leaves
        // an empty scroll view in ThumbNailBaseObject, which the next rebuild destroys.
        builder.Create(PanelRootObject, null);

        List<OtokoZukanGainedFileThumbNailDto> targetList = null;
        // The requested sort is stored under the current filter whether or not the grid is then
        // sorted, so a repeat of the same sort can be skipped later. Any other filter value is
        // handled like Gained.
        switch (CurrentFilterType)
        {
            case FilterType.All:
                targetList = Dto.AllFileThumbNailDtoList;
                AllCurrentSortType = sortType;
                break;
            case FilterType.Gained:
                targetList = Dto.GainedFileThumbNailDtoList;
                GainedCurrentSortType = sortType;
                break;
            default:
                targetList = Dto.GainedFileThumbNailDtoList;
                GainedCurrentSortType = sortType;
                break;
        }
        if (targetList == null)
        {
            yield break;
        }


        if (IsInitThumbNailLoadFinished)
        {
            // For Number and NewArrival the Dto list itself is sorted in place. For Rarity a new
            // list is returned and only this local variable changes, so the Dto list keeps its
            // previous order.
            targetList = SortBySortType(targetList, sortType);
        }
        int index = 1;
        int row = 0;
        int column = 0;
        foreach (var ThumbNailDto in targetList)
        {
            // Same pacing as the image loader, but with 4 after the first 16 items. Items 1 to 19
            // are built in the first frame, the first yield comes before item 20, and after that
            // there is one yield per 4 items.
            var createInterval = 1 * 17;
            if (index > 16)
            {
                createInterval = 4;
            }
            if (index % createInterval == 0)
            {
                yield return null;
            }

            IVFGameObjectBuilder scrollBackground = null;
            // Each row of four gets one background, attached to its first cell. isLastRow is true
            // when fewer than four items follow this one. With 10 items, index 9 starts the last
            // row (10 - 9 = 1); index 5 does not (5 remain).
            if (index % 4 == 1)
            {
                bool isLastRow = ((targetList.Count - index) < 4);
                scrollBackground = CreateScrollBackground(isLastRow);
            }
            else
            {
                scrollBackground = null;
            }

            // Four columns 109 apart at x = -164, -55, 54 and 163, and rows 138 apart going down.
            // For example, index 6 is column 1 of row 1, at (-55, -138).
            VFPosition position = new VFPosition(column * 109 - 164, row * -138f, 0);
            // A cell is drawn as gained only when it has an image name and IsGained is true.
            // Otherwise it shows the question-mark texture with its number and rarity.
            if (!string.IsNullOrEmpty(ThumbNailDto.ThumbNailImageName) && ThumbNailDto.OtokoFileDto.IsGained)
            {
                CreateGainedFileThumbNailBuilder(ThumbNailDto, position, scrollBackground);
                CreateGainedFileThumbNailLabelBuilder(ThumbNailDto, position, scrollBackground);
            }
            else
            {
                CreateUnGainedFileThumbNailBuilder(ThumbNailDto, position, scrollBackground);
            }
            column++;
            // The fourth cell of a row moves the cursor back to column 0 of the next row.
            if (index % 4 == 0)
            {
                row++;
                column = 0;
            }
            index++;
        }
    }

    /// <summary>
    /// Builds the tappable thumbnail of a gained file under ThumbNailBaseObject. Its number and
    /// rarity labels are a separate button, built by CreateGainedFileThumbNailLabelBuilder at the
    /// same position.
    /// </summary>
    private void CreateGainedFileThumbNailBuilder(OtokoZukanGainedFileThumbNailDto ThumbNailDto, VFPosition position, IVFGameObjectBuilder scrollBackground)
    {
        var thumbNailButton = new VFButtonBuilder();

        thumbNailButton.NameAndDepth = Depth.FileThumbNail;
        // The object name gets the gained flag, file number and rarity appended, for example
        // "isAquired:True:Number:12:Rarity:3".
        thumbNailButton.Name += "isAquired:" + ThumbNailDto.OtokoFileDto.IsGained + ":Number:" + ThumbNailDto.OtokoFileDto.FileNumber
                            + ":Rarity:" + ThumbNailDto.OtokoFileDto.Rarity;

        thumbNailButton.LocalPosition = position;
        thumbNailButton.SE = ResourceSE.SE_01;
        thumbNailButton.Width = 106;
        thumbNailButton.Height = 106;
        
        // Three texture cases. No thumbnail object leaves the texture unset. An existing local
        // file is used directly. Otherwise a transparent placeholder is shown, and once the object
        // exists the image is fetched from the file server path and drawn into its UITexture.
        if (ThumbNailDto.OtokoFileDto.OtokoFileThumbnail != null)
        {
            if (ThumbNailDto.OtokoFileDto.OtokoFileThumbnail.IsExist)
            {
                thumbNailButton.Texture = ThumbNailDto.OtokoFileDto.OtokoFileThumbnail;
            }
            else
            {
                thumbNailButton.Texture = new VFTexture("TransparencyBG.png");
                thumbNailButton.AddSetting += gameObject =>
                {
                    var path = SrcServer.OtokoFile + "/" + ThumbNailDto.OtokoFileDto.OtokoFileThumbnail.FileName;

                    var uiTexture = gameObject.GetComponent<UITexture>();
                    VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(path, uiTexture));
                };
            }
        }

        // When the file is still marked new, a tap sets the session file id and sends the new-mark
        // request before the popup opens. The popup opens on every tap, whatever the request later
        // returns.
        thumbNailButton.OnClick += () =>
        {
            if (ThumbNailDto.isNew)
            {
                SessionManager.OtokoZukan.OtokoFileId = ThumbNailDto.OtokoFileDto.OtokoFileId;
                var dao = new OtokoZukanNewMarkDao(OnNewResultCallback(ThumbNailDto));
                dao.Execute(null);
            }

            OtokoFilePopupBuildHelper.Create(ThumbNailDto.OtokoFileDto, null);
        };

        // Optional decorations: the new icon while isNew is set, a voice icon when a voice file
        // name exists, a story icon when StoryId is positive, and the high-rarity effect for
        // rarity 5 and up.
        if (ThumbNailDto.isNew)
        {
            thumbNailButton.Children.Add(CreateNewMarkBuilder(ThumbNailDto));
        }

        if (scrollBackground != null)
        {
            thumbNailButton.Children.Add(scrollBackground);
        }

        if (!string.IsNullOrEmpty(ThumbNailDto.OtokoFileDto.VoiceFileName))
        {
            thumbNailButton.Children.Add(CreateOtokoFileVoiceIcon());
        }

        if (ThumbNailDto.OtokoFileDto.StoryId > 0)
        {
            thumbNailButton.Children.Add(CreateOtokoFileStoryIcon());
        }

        if (ThumbNailDto.OtokoFileDto.Rarity > 4)
        {
            thumbNailButton.Children.Add(CreateHighRarityEffectPrefabBuilder());
        }

        thumbNailButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // NGUI's UIDragScrollView lets a drag that starts on this button scroll the grid rather
        // than being taken by the button's collider.
        thumbNailButton.AddSetting += childGameObject =>
        {
            childGameObject.AddComponent<UIDragScrollView>();
        };
        thumbNailButton.Create(ThumbNailBaseObject, null);
    }

    /// <summary>
    /// Label half of a gained cell: a button at the same position as the thumbnail, carrying the
    /// number and star labels and, on a row's first cell, the row background.
    /// </summary>
    private void CreateGainedFileThumbNailLabelBuilder(OtokoZukanGainedFileThumbNailDto ThumbNailDto, VFPosition position, IVFGameObjectBuilder scrollBackground)
    {
        var labelButton = new VFButtonBuilder();

        labelButton.NameAndDepth = Depth.FileThumbNailLabel;
        labelButton.Name += "isAquired:" + ThumbNailDto.OtokoFileDto.IsGained + ":Number:" + ThumbNailDto.OtokoFileDto.FileNumber
                            + ":Rarity:" + ThumbNailDto.OtokoFileDto.Rarity + "Label";

        labelButton.LocalPosition = position;

        labelButton.Children.Add(CreateOtokoFileNoLabel(ThumbNailDto.OtokoFileDto.FileNumber));
        labelButton.Children.Add(CreateOtokoFileRarityLabel(ThumbNailDto.OtokoFileDto.Rarity));

        if (scrollBackground != null)
        {
            labelButton.Children.Add(scrollBackground);
        }
        labelButton.AddSetting += childGameObject =>
        {
            childGameObject.AddComponent<UIDragScrollView>();
        };
        labelButton.Create(ThumbNailBaseObject, null);
    }

    /// <summary>
    /// A successful request clears isNew, and the new icon's IsDestroy hook then removes it. A
    /// failed one leaves the file marked new, so the next tap sends the request again.
    /// </summary>
    private Action<bool> OnNewResultCallback(OtokoZukanGainedFileThumbNailDto ThumbNailDto)
    {
        return isNewUpdateSucess =>
        {
            ThumbNailDto.isNew = !isNewUpdateSucess;
        };
    }

    /// <summary>
    /// A locked cell shows the question-mark texture with its number and rarity. It has no click
    /// handler and no sound, so tapping it does nothing.
    /// </summary>
    private void CreateUnGainedFileThumbNailBuilder(OtokoZukanGainedFileThumbNailDto ThumbNailDto, VFPosition position, IVFGameObjectBuilder scrollBackground)
    {
        var thumbNailButton = new VFButtonBuilder();

        thumbNailButton.NameAndDepth = Depth.FileThumbNail;
        thumbNailButton.Name += "isAquired:" + ThumbNailDto.OtokoFileDto.IsGained + ":Number:" + ThumbNailDto.OtokoFileDto.FileNumber
                            + ":Rarity:" + ThumbNailDto.OtokoFileDto.Rarity;
        thumbNailButton.Texture = OtokoZukanTexture.OtokofileQuestion;
        thumbNailButton.LocalPosition = position;
        thumbNailButton.AddSetting += childGameObject =>
        {
            childGameObject.AddComponent<UIDragScrollView>();
        };

        thumbNailButton.Children.Add(CreateOtokoFileNoLabel(ThumbNailDto.OtokoFileDto.FileNumber));
        thumbNailButton.Children.Add(CreateOtokoFileRarityLabel(ThumbNailDto.OtokoFileDto.Rarity));

        if (scrollBackground != null)
        {
            thumbNailButton.Children.Add(scrollBackground);
        }
        thumbNailButton.Create(ThumbNailBaseObject, null);
    }



    /// <summary>
    /// The icon's IsDestroy predicate is polled, so the icon disappears as soon as isNew turns
    /// false, without rebuilding the grid.
    /// </summary>
    private IVFGameObjectBuilder CreateNewMarkBuilder(OtokoZukanGainedFileThumbNailDto ThumbNailDto)
    {
        var NewIconObjectBuilder = new VFGameObjectBuilder();
        NewIconObjectBuilder.NameAndDepth = Depth.NewIcon;
        NewIconObjectBuilder.Sprite = OtokoZukanAtlas.NewIcon;
        NewIconObjectBuilder.LocalPosition = new VFPosition(-31, 44, 0);
        NewIconObjectBuilder.HasBoxCollider = false;
        NewIconObjectBuilder.IsDestroy += () =>
        {
            return ThumbNailDto.isNew == false;
        };
        return NewIconObjectBuilder;
    }

    private IVFGameObjectBuilder CreateHighRarityEffectPrefabBuilder()
    {
        var builder = new VFPrefabBuilder();
        var prefab = new OtokoFileHighRarityEffectPrefab();
        builder.Name = "OtokoFileHighRarityEffect";
        builder.Prefab = prefab;

        return builder;
    }
    /// <summary>
    /// One filled star per rarity point, with no padding: rarity 3 gives "★★★", and 0 or less gives
    /// an empty label.
    /// </summary>
    private static VFLabelBuilder CreateOtokoFileRarityLabel(int rarityCount)
    {
        var strBuilder = new StringBuilder();
        for (int i = 0; i < rarityCount; i++)
        {
            strBuilder.Append("★");
        }
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.FileThumbNail,
            Message = new VFMessage(strBuilder.ToString()),
            FontSize = 16,
            Height = 20,
            Width = 100,
            FontColor = StringUtil.HexToColor("#d4870a"),
            LocalPosition = new VFPosition(-1, -71, 0),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,

        };
    }

    /// <summary>
    /// Three-digit zero padding: 7 becomes "No.007" and 42 becomes "No.042", while 1234 stays
    /// "No.1234".
    /// </summary>
    private static VFLabelBuilder CreateOtokoFileNoLabel(int fileNo)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.FileThumbNail,
            Message = new VFMessage("No." + fileNo.ToString("000")),
            FontSize = 14,
            Height = 20,
            Width = 100,
            FontColor = Color.black,
            LocalPosition = new VFPosition(-3, -57, 0),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,

        };
    }

    private static IVFGameObjectBuilder CreateOtokoFileVoiceIcon()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.VoiceIcon,
            LocalPosition = new VFPosition(12, -36.8f, 0),
            Sprite = OtokoZukanAtlas.VoiceIcon,
            HasBoxCollider = false
        };

    }

    private static IVFGameObjectBuilder CreateOtokoFileStoryIcon()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.StoryIcon,
            LocalPosition = new VFPosition(37, -36.8f, 0),
            Sprite = OtokoZukanAtlas.StoryIcon,
            HasBoxCollider = false,
        };

    }

    /// <summary>
    /// The background is a child of a row's first cell, so its x of 164 cancels that cell's x of
    /// -164 and centres it on the row. The last row uses a shorter height, 124 at y -9, instead of
    /// 140 at y -18.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollBackground(bool isLastRow)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FileThumbNailViewBase;
        builder.LocalPosition = new VFPosition(164, -18, 0);
        builder.Height = 140;
        if (isLastRow)
        {
            builder.LocalPosition = new VFPosition(164, -9, 0);
            builder.Height = 124;
        }
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;

        builder.AddSetting += gameobject =>
        {
            gameobject.AddComponent<UIDragScrollView>();
        };

        return builder;

    }

    /// <summary>
    /// Number sorts ascending by file number and NewArrival descending, both in place on the passed
    /// list. Rarity groups entries from rarity 5 down to 1, descending by number within each group,
    /// and builds a new list; entries whose rarity is outside 1 to 5 are not in that list.
    /// </summary>
    private List<OtokoZukanGainedFileThumbNailDto> SortBySortType(List<OtokoZukanGainedFileThumbNailDto> targetList, SortType sortType)
    {
        switch (sortType)
        {
            case SortType.Number:
                targetList.Sort((a, b) =>
                {
                    // The comparison subtracts file numbers, and a negative result puts a first.
                    // For example 3 - 8 = -5, so file 3 comes before file 8.
                    return a.OtokoFileDto.FileNumber - b.OtokoFileDto.FileNumber;
                });
                break;
            case SortType.Rarity:
                var SortedRarityList = new List<OtokoZukanGainedFileThumbNailDto>();
                for (int i = 5; i >= 1; i--)
                {
                    var TempList = targetList.FindAll(elem => elem.OtokoFileDto.Rarity == i);
                    TempList.Sort((a, b) =>
                    {
                        return b.OtokoFileDto.FileNumber - a.OtokoFileDto.FileNumber;
                    });
                    SortedRarityList.AddRange(TempList);
                }
                targetList = SortedRarityList;
                break;
            case SortType.NewArrival:
                targetList.Sort((a, b) =>
                {
                    return b.OtokoFileDto.FileNumber - a.OtokoFileDto.FileNumber;

                });
                break;

            default:
                targetList.Sort((a, b) =>
                {
                    return a.OtokoFileDto.FileNumber - b.OtokoFileDto.FileNumber;
                });
                break;
        }
        return targetList;
    }

    private IVFGameObjectBuilder CreateCollectedFileLabelBuilder()
    {
        // Current file point total in one centred line, shrunk to fit its 96-pixel width when the
        // number is long.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.CollectedFileLabel,
            Message = new VFMessage(Dto.CurrentFilePt.FormatNumber()),
            Position = new VFPosition(-56, 243, 0),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = Color.gray,
            Width = 96,
            Height = 33,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private IVFGameObjectBuilder CreateZukanLevelLabelBuilder()
    {
        // Current collection level, in the site colour, shrunk to fit one line.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.ZukanLevelLabel,
            Message = new VFMessage(Dto.CurrentZukanLevel.FormatNumber()),
            Position = new VFPosition(174, 243, 0),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            Width = 72,
            Height = 33,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private IVFGameObjectBuilder CreateOtokoFileListBaseBuilder(GameObject PanelRootObject)
    {
        // File list tab group. The On sprite is visible at start and the Off sprite hidden.
        // Clicking Off clears the current body and the filter buttons, builds a fresh file list
        // body under this group's parent, and swaps the tabs.
        var FilelistObjectBuilder = new VFGameObjectBuilder();

        FilelistObjectBuilder.NameAndDepth = Depth.OtokoFileListBase;

        FilelistObjectBuilder.Children.Add(CreateTabBuilder(Depth.OnOtokoFileListTab, OtokoZukanSceneAtlas.TabOtokoOnnaZukanFileTabOn,
                                                            new VFPosition(-114.2f, 191, 0)));


        Action onClick = () =>
        {
            OnZukanTabCommon();

            //Filterのボタン削除
            foreach (var filterObject in FilterDictionary)
            {
                // The filter buttons are removed here because the new body creates its own set.
                GameObject.Destroy(filterObject.Value);
            }
            // The clear is needed because the new buttons register again with Dictionary.Add,
            // which would throw on keys left from the old body.
            FilterDictionary.Clear();
            CreateOtokoFileListBodyBuilder().Create(FilelistObjectBuilder.Parent, null);
            ChangeTab(Depth.OffOtokoFileListTab);
        };
        FilelistObjectBuilder.Children.Add(CreateTabBuilder(Depth.OffOtokoFileListTab,
                                            OtokoZukanSceneAtlas.TabOtokoOnnaZukanFileTabOff,
                                            new VFPosition(-154.5f, 183, 0), false, onClick));


        return FilelistObjectBuilder;
    }

    /// <summary>
    /// Same pattern as OnNewResultCallback: success clears the level-up flag, failure keeps it so
    /// the mark is shown again.
    /// </summary>
    private Action<bool> OnZukanLevelNewResultCallback(OtokoZukanDto dto)
    {
        return isNewUpdateSucess =>
        {
            dto.IsLevelUpNew = !isNewUpdateSucess;
        };
    }

    private IVFGameObjectBuilder CreateZukanRankingBaseBuilder(GameObject PanelRootObject)
    {
        // Ranking tab group. The Off sprite starts visible, and it can be tapped only if
        // Dto.IsZukanRankingReleased was true when this builder was made.
        var RankingObjectBuilder = new VFGameObjectBuilder();

        RankingObjectBuilder.NameAndDepth = Depth.ZukanRankingBase;

        RankingObjectBuilder.Children.Add(CreateTabBuilder(Depth.OnZukanRankingTab,
                                        OtokoZukanSceneAtlas.TabOtokoOnnaZukanRankingTabOn,
                                        new VFPosition(0, 191, 0), false));
        Action onClick = () =>
        {
            OnZukanTabCommon();

            ChangeTab(Depth.OffZukanRankingTab);

            // The border id is reset to 0 before the request. The callback adopts the server's
            // DisplayBorderId when one of the listed borders has that id, and only then builds the
            // body. If no border matches, the id stays 0 and NowDisplayBorder keeps its earlier
            // value.
            SessionManager.OtokoZukan.RankingBorderId = 0;
            var dao = new OtokoZukanRankingDao(dto =>
            {
                RankingDto = dto;

                foreach (var data in dto.BorderList)
                {
                    if (data.BorderId == dto.DisplayBorderId)
                    {
                        SessionManager.OtokoZukan.RankingBorderId = dto.DisplayBorderId;
                        NowDisplayBorder = data;
                    }
                }
                CreateRankingBodyBuilder().Create(RankingObjectBuilder.Parent, null);
            });
            dao.Execute(null);
        };
        RankingObjectBuilder.Children.Add(CreateTabBuilder(Depth.OffZukanRankingTab,
                                        OtokoZukanSceneAtlas.TabOtokoOnnaZukanRankingTabOff,
                                        new VFPosition(42, 183, 0), true, onClick, Dto.IsZukanRankingReleased));

        return RankingObjectBuilder;
    }

    private IVFGameObjectBuilder CreateZukanBonusBaseBuilder(GameObject PanelRootObject)
    {
        // Bonus tab group. The Off sprite starts visible, and it can be tapped only if
        // Dto.IsZukanBonusReleased was true when this builder was made.
        var BonusObjectBuilder = new VFGameObjectBuilder();

        BonusObjectBuilder.NameAndDepth = Depth.ZukanBonusBase;

        BonusObjectBuilder.Children.Add(CreateTabBuilder(Depth.OnZukanBonusTab, OtokoZukanSceneAtlas.TabOtokoOnnaZukanBonusTabOn,
                                                            new VFPosition(116.2f, 191, 0), false));
        Action onClick = () =>
        {
            OnZukanTabCommon();

            CreateZukanBonusBodyBuilder().Create(BonusObjectBuilder.Parent, null);

            // Opening the bonus tab acknowledges the level-up mark. After a successful request
            // IsLevelUpNew is false, so the next file list body is built without the mark and the
            // level effect.
            if (Dto.IsLevelUpNew)
            {
                var dao = new ZukanLevelNewMarkDao(OnZukanLevelNewResultCallback(Dto));
                dao.Execute(null);
            }

            ChangeTab(Depth.OffZukanBonusTab);
        };
        BonusObjectBuilder.Children.Add(CreateTabBuilder(Depth.OffZukanBonusTab,
                                            OtokoZukanSceneAtlas.TabOtokoOnnaZukanBonusTabOff,
                                            new VFPosition(157.5f, 183, 0), true, onClick, Dto.IsZukanBonusReleased));

        return BonusObjectBuilder;
    }

    private void OnZukanTabCommon()
    {
        //TabBody削除
        GameObject.Destroy(TabBodyObject);
        // Each tab click starts here. Stopping both build coroutines keeps a half-built grid or
        // ranking list from adding items under the body just destroyed.
        TabBodyObject = null;
        StopCreateThumbNailsCoroutine();
        StopRankingScrollViewCreateCoroutine();
    }

    private IVFGameObjectBuilder CreateOtokoFileListBodyBuilder()
    {
        // The file list body holds the filter buttons, the sort pull-down and, while a level-up is
        // unacknowledged, the bonus tab's new mark and level effect. The thumbnail grid is not
        // built here; ReCreateThumbNails builds it under TabBodyObject.
        IsTabBodyDestroy = false;
        bool isGainedEnable = false;
        bool isGainedDisable = false;
        bool isAllEnable = false;
        bool isAllDisable = false;


        // For All, the All-On and Gained-Off buttons show; for Gained, the Gained-On and All-Off
        // buttons show. Any other value is handled like All.
        switch (CurrentFilterType)
        {
            case FilterType.All:
                isGainedEnable = false;
                isGainedDisable = true;
                isAllEnable = true;
                isAllDisable = false;
                break;
            case FilterType.Gained:
                isGainedEnable = true;
                isGainedDisable = false;
                isAllEnable = false;
                isAllDisable = true;
                break;
            default:
                isGainedEnable = false;
                isGainedDisable = true;
                isAllEnable = true;
                isAllDisable = false;
                break;
        }
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.OtokoFileListBody;
        builder.Position = new VFPosition(0, 0, 0);

        builder.Children.Add(CreateGainedFilterButtonBuilder(Depth.GainedFilterOnButton, OtokoZukanAtlas.FilterGainedOnButton, isGainedEnable));
        builder.Children.Add(CreateGainedFilterButtonBuilder(Depth.GainedFilterOffButton, OtokoZukanAtlas.FilterGainedOffButton, isGainedDisable));
        builder.Children.Add(CreateAllFilterButtonBuilder(Depth.AllFilterOnButton, OtokoZukanAtlas.FilterAllOnButton, isAllEnable));
        builder.Children.Add(CreateAllFilterButtonBuilder(Depth.AllFilterOffButton, OtokoZukanAtlas.FilterAllOffButton, isAllDisable));

        builder.Children.Add(CreateSortPullDownBaseBuilder());

        if (Dto.IsLevelUpNew)
        {
            builder.Children.Add(CreateNewMarkOnBonusTab());
            builder.Children.Add(CreatePrefabBuilder());
        }
        // This AddSetting uses =, so it replaces any setting assigned before. The += below then
        // adds the TabBodyObject assignment after it.
        builder.AddSetting = gameobject =>
        {
            gameobject.SetActive(true);
        };

        builder.AddSetting += gameObject =>
        {
            TabBodyObject = gameObject;
        };

        builder.IsDestroy += () =>
        {
            return IsTabBodyDestroy;
        };

        builder.AfterDestroy += () =>
        {
            IsTabBodyDestroy = false;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateZukanBonusBodyBuilder()
    {
        // Bonus body: a downloaded base image carrying the points label, the item carousel and its
        // arrows, the rare bonus block and the level gauge.
        IsTabBodyDestroy = false;

        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.ZukanBonusBody;
        builder.Texture = new DlTexture("otokozukan_level_base.png");
        builder.Position = new VFPosition(0, -80, 0);

        builder.Children.Add(CreateRequireNextLevelFilePointLabelBuilder(Dto.RequireNextLevelFilePt));
        builder.Children.Add(CreateNextLevelItemBaseBuilder());
        builder.Children.Add(CreateLeftButtonBuilder());
        builder.Children.Add(CreateRightButtonBuilder());
        // The current level comes from the next five-multiple level, not from CurrentZukanLevel,
        // because CreateRareBonusLabelBuilder is given nextFiveMultiLevel.
        builder.Children.Add(CreateRareBonusBuilder(Dto.RareBonusOtokoFileName,
                                                    Dto.RareBonusOtokoFileRarity,
                                                    Dto.NextFiveMultiLevel,
                                                    Dto.PreviousFiveMultiLevel));
        builder.Children.Add(CreateZukanLevelGageBuilder(Dto.CurrentZukanLevel));
        builder.AddSetting += gameObject =>
        {
            TabBodyObject = gameObject;
        };
        builder.IsDestroy += () =>
        {
            return IsTabBodyDestroy;
        };

        builder.AfterDestroy += () =>
        {
            IsTabBodyDestroy = false;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateNextLevelItemBaseBuilder()
    {
        // Flick area over the carousel. A right flick goes to the previous page and a left flick
        // to the next, once the movement passes the threshold of 20.
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.NextLevelItemBase;
        builder.Height = 140;
        builder.Position = new VFPosition(0, -65, 0);
        builder.Width = 320;
        builder.Children.Add(CreateNextLevelItemScrollViewPanel());

        builder.OnFlick += (VFFlickDirection direction) =>
        {
            if (direction == VFFlickDirection.Right)
            {
                flickToRight();
            }
            if (direction == VFFlickDirection.Left)
            {
                flickToLeft();
            }
        };
        builder.FlickType = VFFlickType.LeftRight;
        builder.FlickThreshold = 20f;

        return builder;
    }

    /// <summary>
    /// isEnabled is a value captured when the builder is made, so a later change to a release flag
    /// does not enable or disable a tab already built.
    /// </summary>
    private IVFGameObjectBuilder CreateTabBuilder(Depth key, IVFSprite sprite, VFPosition position, bool isInitActive = true, Action callback = null, bool isEnabled = true)
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = key;
        builder.Sprite = sprite;
        builder.Position = position;
        builder.SE = ResourceSE.SE_01;
        builder.IsEnabled = () =>
        {
            return isEnabled;
        };
        if (callback != null)
        {
            builder.OnClick += callback;
        }

        // This AddSetting uses =, replacing earlier settings. It registers the tab in TabObjects;
        // a second tab with the same key would make Dictionary.Add throw.
        builder.AddSetting = gameObject =>
        {
            TabObjects.Add(key, gameObject);
            gameObject.SetActive(isInitActive);
        };
        return builder;
    }

    private void ChangeTab(Depth key)
    {
        // Hides the tapped Off tab and shows its On sprite, while the other two tabs show their
        // Off sprites.
        TabObjects[key].SetActive(false);
        if (key == Depth.OffOtokoFileListTab)
        {
            TabObjects[Depth.OnOtokoFileListTab].SetActive(true);
            TabObjects[Depth.OffZukanRankingTab].SetActive(true);
            TabObjects[Depth.OnZukanRankingTab].SetActive(false);
            // The ranking Off tab sits at x 42 while the file list is selected and at -39.5 while
            // the bonus tab is selected. Selecting ranking hides it without moving it.
            TabObjects[Depth.OffZukanRankingTab].transform.localPosition = new Vector3(42f, 183f);
            TabObjects[Depth.OffZukanBonusTab].SetActive(true);
            TabObjects[Depth.OnZukanBonusTab].SetActive(false);
        }
        else if (key == Depth.OffZukanBonusTab)
        {
            TabObjects[Depth.OnZukanBonusTab].SetActive(true);
            TabObjects[Depth.OffOtokoFileListTab].SetActive(true);
            TabObjects[Depth.OnOtokoFileListTab].SetActive(false);
            TabObjects[Depth.OffZukanRankingTab].SetActive(true);
            TabObjects[Depth.OnZukanRankingTab].SetActive(false);
            TabObjects[Depth.OffZukanRankingTab].transform.localPosition = new Vector3(-39.5f, 183f);
        }
        else if (key == Depth.OffZukanRankingTab)
        {
            TabObjects[Depth.OnZukanRankingTab].SetActive(true);
            TabObjects[Depth.OffOtokoFileListTab].SetActive(true);
            TabObjects[Depth.OnOtokoFileListTab].SetActive(false);
            TabObjects[Depth.OffZukanBonusTab].SetActive(true);
            TabObjects[Depth.OnZukanBonusTab].SetActive(false);
        }
    }

    private IVFGameObjectBuilder CreateRequireNextLevelFilePointLabelBuilder(int point)
    {
        // Points still needed for the next level, right aligned and shrunk to fit one line.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.RequireNextLevelFilePoint,
            Message = new VFMessage(point.FormatNumber()),
            LocalPosition = new VFPosition(39.8f, 107, 0),
            Font = ResourceFont.MainFont,
            FontSize = 24,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            Width = 119,
            Height = 54,
            Alignment = NGUIText.Alignment.Right,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private IVFGameObjectBuilder CreateLeftButtonBuilder()
    {
        var builder = new VFButtonBuilder();

        // Left arrow: it goes back one page, using the same method as a right flick.
        builder.NameAndDepth = Depth.LeftButton;
        builder.Sprite = OtokoZukanSceneAtlas.ButtonOtokozukanArrowLeft;
        builder.Position = new VFPosition(-10, 50, 0);
        builder.Hover = Color.white;
        builder.Normal = Color.white;
        builder.Pressed = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            flickToRight();
        };

        builder.Animation = new OtokoZukanArrowAnimation();
        // The arrow is moved off screen on page 0, which is how it is hidden and made untappable
        // there.
        builder.UpdatePosition += () =>
        {
            if (LookPageNum != 0)
            {
                return new VFPosition(-188, 20, 0);
            }
            else
            {
                return ScreenUtil.OffscreenPosition;
            }
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateRightButtonBuilder()
    {
        var builder = new VFButtonBuilder();

        // Right arrow: it goes forward one page, using the same method as a left flick.
        builder.NameAndDepth = Depth.RightButton;
        builder.Sprite = OtokoZukanSceneAtlas.ButtonOtokozukanArrowRight;
        builder.Position = new VFPosition(10, 50, 0);
        builder.Hover = Color.white;
        builder.Normal = Color.white;
        builder.Pressed = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            flickToLeft();
        };

        builder.Animation = new OtokoZukanArrowAnimation();
        builder.UpdatePosition += () =>
        {
            // Off screen on the last page. For example, with 3 items the arrow is hidden on page
            // 2.
            if (LookPageNum != (NextLevelItemList.Count - 1) / PageItemCount)
            {
                return new VFPosition(190, 20, 0);
            }
            else
            {
                return ScreenUtil.OffscreenPosition;
            }
        };

        return builder;
    }

    private IEnumerator LockScrollView()
    {
        // Half a second after a page change the carousel scroll view is disabled again, so it
        // cannot be dragged between flicks. The slide itself ends after 12 UpdateOffset calls per
        // page.
        yield return new WaitForSeconds(0.5f);
        ScrollObject.GetComponent<UIScrollView>().enabled = false;
    }

    private IVFPanelBuilder CreateNextLevelItemScrollViewPanel()
    {
        // width is the fit width minus 320, and the view is then made fit width minus width wide,
        // which comes to 320 up to int truncation. For example, a fit width of 640 gives width 320
        // and a view 320 wide.
        int width = (int)(VFDisplayFitType.FitWidth.Right - VFDisplayFitType.FitWidth.Left - UpdatePagePositionX);
        var builder = new VFScrollViewBuilder();

        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Height = 140;
        builder.Position = new VFPosition(0, UpperPositoinY, 0);
        builder.Width = (int)(VFDisplayFitType.FitWidth.Right - VFDisplayFitType.FitWidth.Left) - width;
        builder.Movement = UIScrollView.Movement.Horizontal;
        builder.DisableDragIfFits = false;
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        builder.Children.AddRange(CreateNextLevelItemBuilderList());

        builder.AddSetting += gameObject =>
        {
            ScrollObject = gameObject;
        };
        // During a slide, each call moves CurrentOffset 28 toward the target. Once it passes the
        // target, the call returns TargetOffset and resets the status to Center. From page 0 to 1
        // the calls return 28, 56 and so on up to 308; the twelfth reaches 336, past 320, and
        // returns 320. The y value stays -5, and with no slide the call returns null.
        builder.UpdateOffset += () =>
        {
            if (OffsetChangeStatus != Status.Center)
            {
                CurrentOffset += OffsetDiff;
                if (JudgeOffset())
                {
                    OffsetChangeStatus = Status.Center;
                    return new Vector2(TargetOffset, -5);
                }
                return new Vector2(CurrentOffset, -5);
            }
            return null;
        };
        return builder;
    }

    /// <summary>
    /// True once the offset has moved past the target in the direction of travel: below it when
    /// moving Left, above it when moving Right. Center never counts as passed.
    /// </summary>
    private bool JudgeOffset()
    {
        if (OffsetChangeStatus == Status.Left)
        {
            return CurrentOffset < TargetOffset;
        }
        else if (OffsetChangeStatus == Status.Right)
        {
            return CurrentOffset > TargetOffset;
        }
        return false;
    }

    private IVFGameObjectBuilder CreateItemExplanationBuilder(IVFMessage msg)
    {
        // Item description, placed right of the item image and wrapped in a 215-wide box.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Explanation,
            Message = msg,
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 100,
            Width = 215,
            Alignment = NGUIText.Alignment.Center,
            FontColor = Color.black,
            LocalPosition = new VFPosition(112, 0, 0)
        };
    }

    private IVFGameObjectBuilder CreateItemImageBuilder(string filename)
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = Depth.NextLevelItemImage;
        builder.Texture = new DlTexture(filename);
        builder.LocalPosition = new VFPosition(-49, 0, 0);
        builder.Height = 94;
        builder.Width = 100;

        // The image takes the same flick handlers as the carousel base, so a flick that starts on
        // the image still turns the page.
        builder.OnFlick += (VFFlickDirection direction) =>
        {
            if (direction == VFFlickDirection.Right)
            {
                flickToRight();
            }
            if (direction == VFFlickDirection.Left)
            {
                flickToLeft();
            }
        };
        builder.FlickType = VFFlickType.LeftRight;
        builder.FlickThreshold = 20f;

        return builder;
    }

    private void flickToRight()
    {
        // Previous page. The slide starts from the current page's offset: on page 2, CurrentOffset
        // becomes 640, the page becomes 1, TargetOffset becomes 320, and the status Left makes
        // each step subtract 28. On page 0 nothing happens.
        if (LookPageNum != 0)
        {
            CurrentOffset = LookPageNum * UpdatePagePositionX;
            LookPageNum--;
            TargetOffset = LookPageNum * UpdatePagePositionX;
            ScrollObject.GetComponent<UIScrollView>().enabled = true;
            OffsetChangeStatus = Status.Left;
            VFSceneManager.SceneController.StartCoroutine(LockScrollView());
        }
    }

    private void flickToLeft()
    {
        // Next page, the mirror of flickToRight: on page 0, CurrentOffset 0 and TargetOffset 320
        // with steps of +28. On the last page nothing happens.
        if (LookPageNum != (NextLevelItemList.Count - 1) / PageItemCount)
        {
            CurrentOffset = LookPageNum * UpdatePagePositionX;
            LookPageNum++;
            TargetOffset = LookPageNum * UpdatePagePositionX;
            ScrollObject.GetComponent<UIScrollView>().enabled = true;
            OffsetChangeStatus = Status.Right;
            VFSceneManager.SceneController.StartCoroutine(LockScrollView());
        }
    }



    private IList<IVFGameObjectBuilder> CreateNextLevelItemBuilderList()
    {
        var list = new List<IVFGameObjectBuilder>();
        float Xpos = StartPositionX;
        // One builder per item. x starts at StartPositionX and grows by one page width each time,
        // so each item lines up with its page offset.
        foreach (var item in NextLevelItemList)
        {
            list.AddRange(CreateNextLevelItemList(item, Xpos));
            Xpos += UpdatePagePositionX;
        }
        return list;
    }

    private IList<IVFGameObjectBuilder> CreateNextLevelItemList(NextLevelItemDto dto, float positionX)
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        // Wraps a single item builder in a list.
        list.Add(CreateNextLevelItemBuilder(dto, positionX));
        return list;
    }

    private IVFGameObjectBuilder CreateNextLevelItemBuilder(NextLevelItemDto dto, float positionX)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.NextLevelItem;
        // Each item is placed at the shared upper y, with its description and image as children.
        builder.Position = new VFPosition(positionX, UpperPositoinY, 0);
        builder.Children.Add(CreateItemExplanationBuilder(dto.Explanation));
        builder.Children.Add(CreateItemImageBuilder(dto.ImageName));
        builder.AddSetting += gameobject =>
        {
            gameobject.SetActive(true);
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateRareBonusBuilder(string otokoFileName, int rarity, int nextFiveMultiLevel, int previousFiveMultiLevel)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RareBonus;
        // 0番目の場合は、画像を表示しない
        if (!string.IsNullOrEmpty(otokoFileName))
        {
            // The file image and its rarity stars are added only when a file name is given. The
            // level label and the two five-multiple labels are always added.
            builder.Children.Add(CreateRareBonusOtokoFileBuilder(otokoFileName));
            builder.Children.Add(CreateRareBonusOtokoFileRarityBuilder(rarity));
        }
        builder.Children.Add(CreateRareBonusLabelBuilder(nextFiveMultiLevel));
        builder.Children.Add(CreateRareBonusNextFiveMultiLevelLabelBuilder(nextFiveMultiLevel));
        builder.Children.Add(CreateRareBonusPreviousFiveMultiLevelLabelBuilder(previousFiveMultiLevel));
        return builder;
    }

    private IVFGameObjectBuilder CreateRareBonusOtokoFileBuilder(string otokoFileName)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RareBonusOtokoFile;
        builder.LocalPosition = new VFPosition(-110, -130, 0);
        builder.Texture = new VFTexture("TransparencyBG.png");
        // Unlike the grid thumbnails, this image is always drawn into the transparent placeholder
        // from the file server path once the object exists.
        builder.AddSetting += gameObject =>
        {
            var path = SrcServer.OtokoFile + "/" + otokoFileName;

            var uiTexture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(path, uiTexture));
        };
        builder.Width = 106;
        builder.Height = 106;
        return builder;
    }

    private IVFGameObjectBuilder CreateRareBonusOtokoFileRarityBuilder(int rarityCount)
    {
        var strBuilder = new StringBuilder();
        // Filled stars first, then hollow ones up to OtokofileRarityMax: rarity 3 gives "★★★☆☆".
        // At 5 or more, no hollow stars are added.
        for (int i = 0; i < rarityCount; i++)
        {
            strBuilder.Append("★");
        }

        for (int i = 0; i < (OtokofileRarityMax - rarityCount); i++)
        {
            strBuilder.Append("☆");
        }
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.RareBonusOtokoFileRarity,
            Message = new VFMessage(strBuilder.ToString()),
            FontSize = 20,
            Height = 20,
            Width = 100,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            LocalPosition = new VFPosition(0, -165, 0),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,

        };
    }

    /// <summary>
    /// ゾクレベを表示するLabel
    /// </summary>
    /// <param name="level"></param>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateRareBonusLabelBuilder(int level)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.RareBonusLabel,
            Message = new VFMessage(level.FormatNumber()),
            Position = new VFPosition(66, -178, 0),
            Font = ResourceFont.MainFont,
            FontSize = 30,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            Width = 56,
            Height = 40,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private IVFGameObjectBuilder CreateRareBonusNextFiveMultiLevelLabelBuilder(int level)
    {
        // Next multiple-of-five level, in the site colour.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.NextFiveMultiLevel,
            Message = new VFMessage(level.FormatNumber()),
            LocalPosition = new VFPosition(152.4f, -205.5f, 0),
            Font = ResourceFont.MainFont,
            FontSize = 19,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            Width = 119,
            Height = 54,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private IVFGameObjectBuilder CreateRareBonusPreviousFiveMultiLevelLabelBuilder(int level)
    {
        // Previous multiple-of-five level, in grey.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.PreviousFiveMultiLevel,
            Message = new VFMessage(level.FormatNumber()),
            LocalPosition = new VFPosition(-135.4f, -205.5f, 0),
            Font = ResourceFont.MainFont,
            FontSize = 19,
            FontColor = Color.gray,
            Width = 119,
            Height = 54,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private IVFGameObjectBuilder CreateZukanLevelGageBuilder(int level)
    {
        #region Properties

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.LevelGage;
        builder.Position = new VFPosition(0, -300, 0);
        var posX = -111.8f;

        #endregion
        var filetail = string.Empty;
        // level % GageCount boxes are drawn. Level 13 gives 3 boxes, at x -111.8, -56.8 (after
        // +55) and about 1.07 (after +57.87). Any multiple of 5 gives an empty gauge.
        var lastIdx = level % GageCount;
        for (int i = 0; i < lastIdx; i++)
        {
            if (i == 1)
            {
                posX += 55f;
            }
            else if (i > 1)
            {
                posX += 57.87f;
            }
            builder.Children.Add(CreateGageBoxBuilder(filetail, posX, i));
        }

        builder.AddSetting = gameobject =>
        {
            gameobject.SetActive(true);
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateGageBoxBuilder(string filetail, float posX, int index)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.GageBox;
        // Each gauge box is a downloaded texture, slightly narrowed by the x scale of 0.99.
        builder.Texture = new DlTexture("object_otokozukan_gauge_box.png");
        builder.LocalPosition = new VFPosition(posX, -6, 0);
        builder.LocalScale = new Vector3(0.99f, 1f);
        builder.AddSetting += gameobject =>
        {
            var uiTexture = gameobject.GetComponent<UITexture>();
            //角が収まるサイズにしておかないと変な感じになるので、注意
            uiTexture.type = UIBasicSprite.Type.Sliced;
            uiTexture.border = new Vector4(25, 0, 25, 0);
        };
        // The first box keeps the builder's default width; every later box is 60 wide.
        if (index > 0)
        {
            builder.Width = 60;
        }

        return builder;
    }

    private IVFGameObjectBuilder CreateNewMarkOnBonusTab()
    {
        // Marks the bonus tab while a level-up is unacknowledged; it lives inside the file list
        // body, so it goes away with that body.
        IsTabBodyDestroy = false;
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.ZukanLevelUpNewMark,
            Sprite = OtokoZukanSceneAtlas.IconStorymapNewRight,
            Position = new VFPosition(112, 206, 0),
        };
    }

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        // The level effect prefab, added next to the bonus tab's new mark.
        var builder = new VFPrefabBuilder();
        var prefab = new OtokoZukanLvEffectPrefab();
        builder.Name = "OtokoZukanLvEffect";
        builder.Prefab = prefab;

        return builder;
    }

    private IVFGameObjectBuilder CreateGainedFilterButtonBuilder(Depth depth, IVFSprite sprite, bool initState)
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = depth;
        builder.Sprite = sprite;
        builder.SE = ResourceSE.SE_01;
        builder.Position = new VFPosition(-43, 132, 0);
        // Filter buttons are disabled until thumbnail loading has finished. The white Disabled
        // tint keeps them from looking greyed out.
        builder.IsEnabled += () =>
        {
            return IsInitThumbNailLoadFinished;
        };
        builder.Disabled = Color.white;
        if (depth == Depth.GainedFilterOffButton)
        {
            // Only the Off variant gets a handler. Tapping it while Gained is already active does
            // nothing. Otherwise it swaps the visible pair, sets the filter, and rebuilds the grid
            // newest first.
            builder.OnClick += () =>
            {
                if (CurrentFilterType == FilterType.Gained)
                {
                    return;
                }
                ChangeFilterButton(true, false, false, true);
                CurrentFilterType = FilterType.Gained;
                ReCreateThumNailsByFilter(NewArrival);
            };
        }

        builder.AddSetting += gameobject =>
        {
            FilterDictionary.Add(depth, gameobject);
            gameobject.SetActive(initState);
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateAllFilterButtonBuilder(Depth depth, IVFSprite sprite, bool initState)
    {
        var builder = new VFButtonBuilder();

        builder.NameAndDepth = depth;
        builder.Sprite = sprite;
        builder.SE = ResourceSE.SE_01;
        builder.Position = new VFPosition(-161, 132, 0);
        // Same rules as the gained button: disabled until loading has finished, and only the Off
        // variant reacts.
        builder.IsEnabled += () =>
        {
            return IsInitThumbNailLoadFinished;
        };
        builder.Disabled = Color.white;
        if (depth == Depth.AllFilterOffButton)
        {
            builder.OnClick += () =>
            {
                if (CurrentFilterType == FilterType.All)
                {
                    return;
                }
                // Arguments for All: show the All-On and Gained-Off buttons, hide the other two.
                ChangeFilterButton(false, true, true, false);
                CurrentFilterType = FilterType.All;
                ReCreateThumNailsByFilter(NewArrival);
            };
        }
        builder.AddSetting += gameobject =>
        {
            FilterDictionary.Add(depth, gameobject);
            gameobject.SetActive(initState);
        };
        return builder;
    }

    private void ChangeFilterButton(bool gainedOn, bool gainedOff, bool allOn, bool allOff)
    {
        // All four buttons must be registered: the indexer throws KeyNotFoundException if a key is
        // missing.
        FilterDictionary[Depth.GainedFilterOnButton].SetActive(gainedOn);
        FilterDictionary[Depth.GainedFilterOffButton].SetActive(gainedOff);
        FilterDictionary[Depth.AllFilterOnButton].SetActive(allOn);
        FilterDictionary[Depth.AllFilterOffButton].SetActive(allOff);
    }

    private IVFGameObjectBuilder CreateSortPullDownBaseBuilder()
    {
        // The pull-down sits in its own panel at PanelDepth.Foreground depth, to the right of the
        // filter buttons.
        return new VFPanelBuilder()
        {
            Depth = (int)PanelDepth.Foreground,
            Name = Depth.SortPullDownBase.ToString(),
            LocalPosition = new VFPosition(133, 130.5f, 0),
            Children =
            {
                CreateSortPullDownBuilder(),
            },
        };
    }

    private IVFGameObjectBuilder CreateSortPullDownBuilder()
    {
        // Sort pull-down built on NGUI's UIPopupList with the three sort names; a selection calls
        // OnSortTypeSelected. Update then finds the popup's "Drop-down List" under the button's
        // parent and lays it out.
        GameObject pullDownButtonObject = null;

        var builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.SortPullDown;

        builder.Sprite = OtokoZukanAtlas.PullDownButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = 160;
        builder.SE = ResourceSE.SE_01;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.Children.Add(CreateCurrentSelectedSortTypeLabelBuilder());
        builder.IsEnabled += () =>
        {
            return IsInitThumbNailLoadFinished;
        };
        builder.Disabled = Color.white;
        int itemCount = 0;

        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.AddSetting += gameobject =>
        {
            pullDownButtonObject = gameobject;
        };
        builder.AddSetting += gameobject =>
        {
            var popupList = gameobject.AddComponent<UIPopupList>();
            popupList.ambigiousFont = VFSettingManager.Config.DefaultFont.GetUIFont();
            popupList.fontSize = 32;
            popupList.textColor = Color.black;
            popupList.items.Add(NewArrival);
            popupList.items.Add(Number);
            popupList.items.Add(Rarity);

            EventDelegate.Add(popupList.onChange, OnSortTypeSelected);


            popupList.atlas = OtokoZukanAtlas.PullDownBackground.Atlas.GetUIAtlas();
            popupList.backgroundSprite = OtokoZukanAtlas.PullDownBackground.SpriteName;
            popupList.highlightSprite = OtokoZukanAtlas.PullDownHighlight.SpriteName;
            popupList.highlightColor = Color.clear;
            // itemCount is captured once when the popup is set up. Update uses it to look up the
            // item children named "0", "1" and so on.
            itemCount = popupList.items.Count;
        };

        bool isPullDownButtonClicked = false;
        builder.OnClick += () =>
        {
            isPullDownButtonClicked = true;
        };

        builder.Update += () =>
        {
            // Update runs every frame but acts only after a click. The flag is cleared whether or
            // not the list was found, so a missed list is not laid out until the next click.
            if (isPullDownButtonClicked)
            {
                var pullDownTransform = pullDownButtonObject.transform;
                var dropDownList = pullDownTransform.parent.FindChild("Drop-down List");

                // リストを出すときはプルダウン位置を基準に出さないといけないので、こちらで位置設定
                if (dropDownList != null)
                {
                    // The list is placed at x -79, 20 below the button. Background sprites are
                    // forced to 160 by 133 and given a collider if missing. Open tweens start at a
                    // quarter height.
                    dropDownList.localPosition = new Vector2(-79, pullDownTransform.localPosition.y - 20);
                    foreach (Transform child in dropDownList.transform)
                    {
                        var itemSprite = child.GetComponent<UISprite>();
                        if (itemSprite != null)
                        {
                            itemSprite.transform.localPosition = Vector3.zero;
                            itemSprite.width = 160;
                            itemSprite.height = 133;
                            var collider = child.GetComponent<BoxCollider>();
                            if (collider == null)
                            {
                                collider = child.gameObject.AddComponent<BoxCollider>();
                                collider.center = new Vector3(80, -67, 0);
                                collider.size = new Vector3(itemSprite.width, itemSprite.height, 0);
                                itemSprite.autoResizeBoxCollider = true;
                            }
                        }

                        var tweenScale = child.GetComponent<TweenScale>();
                        if (tweenScale != null)
                        {
                            tweenScale.from = new Vector3(1, 0.25f, 1);
                            tweenScale.to = new Vector3(1, 1, 1);
                        }
                    }

                    int posY = -44;
                    for (int i = 0; i < itemCount; i++)
                    {
                        var buttonTransform = dropDownList.FindChild(i.ToString());
                        var tweenPosition = buttonTransform.GetComponent<TweenPosition>();
                        tweenPosition.from = new Vector3(29, buttonTransform.localPosition.y, buttonTransform.localPosition.z);
                        // Items tween to y = -12 + (-44 × i), giving -12, -56 and -100 for the
                        // three items, all at x 29.
                        tweenPosition.to = new Vector3(29, -12 + posY * i, 0);

                        // Each item gets a larger 344 by 85 collider and its label is drawn at
                        // half scale. The item whose text equals the current label gets the
                        // highlight.
                        var buttonCollider = buttonTransform.GetComponent<BoxCollider>();
                        buttonCollider.size = new Vector3(344, 85, 1);
                        buttonCollider.center = new Vector3(111, -23.5f, 0);
                        var text = buttonTransform.GetComponent<UILabel>();
                        text.transform.localScale = new Vector3(0.5f, 0.5f);

                        if (text.text == CurrentSelectedSortTypeLabel.text)
                        {
                            CreateHighlitght(buttonTransform.gameObject);
                        }
                    }
                }
            }
            isPullDownButtonClicked = false;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateCurrentSelectedSortTypeLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.CurrentSelectedSortTypeLabel;

        builder.LocalPosition = new VFPosition(-12.2f, 0, 0);

        // The label starts with the enum name of Number; a selection replaces it with the chosen
        // popup item.
        builder.Message = new VFMessage(SortType.Number.ToString());
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.FontColor = Color.magenta;
        builder.Width = 285;
        builder.Height = 100;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ClampContent;

        builder.AddSetting += gameobject =>
        {
            CurrentSelectedSortTypeLabel = gameobject.GetComponent<UILabel>();
        };

        return builder;
    }

    private void CreateHighlitght(GameObject parent)
    {
        // The highlight is added as a child of the matched item, scaled by 2.2 so it covers the
        // half-scale label.
        new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PullDownHighlight,
            Depth = 1,
            Sprite = OtokoZukanAtlas.PullDownHighlight,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 128,
            Height = 29,
            LocalPosition = new VFPosition(101.3f, -18, 0),
            LocalScale = new Vector3(2.2f, 2.2f, 1),
        }.Create(parent, null);
    }

    private void OnSortTypeSelected()
    {
        // UIPopupList.current is the popup raising onChange. Its value becomes the shown label and
        // is converted to a SortType for the rebuild.
        CurrentSelectedSortTypeLabel.text = UIPopupList.current.value;
        ReCreateThumNailsBySort(ConvertSortNameToSortType(UIPopupList.current.value));
    }

    private void ReCreateThumNailsBySort(SortType sortType)
    {
        SortType CurrentSortType;
        // Reads the sort stored for the current filter, handling any other value like Gained.
        switch (CurrentFilterType)
        {
            case FilterType.All:
                CurrentSortType = AllCurrentSortType;
                break;
            case FilterType.Gained:
                CurrentSortType = GainedCurrentSortType;
                break;
            default:
                CurrentSortType = GainedCurrentSortType;
                break;
        }
        // A grid is rebuilt only for a different sort. When no grid exists yet, it is built
        // whatever the sort.
        if (ThumbNailBaseObject != null)
        {
            if (CurrentSortType == sortType)
            {
                return;
            }
            GameObject.Destroy(ThumbNailBaseObject);
            ThumbNailBaseObject = null;
        }
        ReCreateThumbNails(sortType);
    }

    private void ReCreateThumNailsByFilter(string selectedValue)
    {
        // A filter change always rebuilds. The shown label is reset to the given name, which is
        // NewArrival from both filter buttons.
        CurrentSelectedSortTypeLabel.text = selectedValue;
        GameObject.Destroy(ThumbNailBaseObject);
        ThumbNailBaseObject = null;

        var sortType = ConvertSortNameToSortType(selectedValue);
        ReCreateThumbNails(sortType);
    }

    private void ReCreateThumbNails(SortType sortType)
    {
        // Any running build is stopped first. The new grid goes under TabBodyObject, so the file
        // list body must be the current body.
        StopCreateThumbNailsCoroutine();
        CurrentThumbNailCreateCoroutine = CreateFileThumbNailScrollViewBuilder(TabBodyObject, sortType);
        VFSceneManager.SceneController.StartCoroutine(CurrentThumbNailCreateCoroutine);
    }

    private void StopCreateThumbNailsCoroutine()
    {
        if (CurrentThumbNailCreateCoroutine != null)
        {
            VFSceneManager.SceneController.StopCoroutine(CurrentThumbNailCreateCoroutine);
            CurrentThumbNailCreateCoroutine = null;
        }
    }

    private SortType ConvertSortNameToSortType(string sortName)
    {
        // Names that match none of the three constants become Number.
        var returnValue = SortType.Number;
        switch (sortName)
        {
            case Number:
                returnValue = SortType.Number;
                break;
            case Rarity:
                returnValue = SortType.Rarity;
                break;
            case NewArrival:
                returnValue = SortType.NewArrival;
                break;
            default:
                break;
        }
        return returnValue;
    }

    private IVFPanelBuilder CreateRankingBodyBuilder()
    {
        // Shows the border whose id equals the session id; if several match, the last one wins.
        foreach (var data in RankingDto.BorderList)
        {
            if (data.BorderId == SessionManager.OtokoZukan.RankingBorderId)
            {
                NowDisplayBorder = data;
            }
        }

        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.Control;
        builder.Children.Add(CreateRankingPullDownPanelBuilder());
        builder.Children.Add(CreateUpdateDateLabelBuilder());

        // The ranking list is started from AddSetting because it is created under TabBodyObject,
        // which exists only once this panel has been created.
        builder.AddSetting += gameObject =>
        {
            TabBodyObject = gameObject;
            StartCreateScrollViewBuilder();
        };

        builder.IsDestroy += () =>
        {
            return IsTabBodyDestroy;
        };

        builder.AfterDestroy += () =>
        {
            IsTabBodyDestroy = false;
        };
        // Frees unused assets and forces a garbage collection while the body is built.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        return builder;
    }

    private IVFPanelBuilder CreateRankingPullDownPanelBuilder()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Foreground,
            Children =
            {
                CreateRankingSortPullDownBuilder(),
            },
        };
    }

    private IVFGameObjectBuilder CreateRankingSortPullDownBuilder()
    {
        GameObject parent = null;
        // The constructor callback stores the button's object so clicks can add the list and mask
        // under it.
        var builder = new VFButtonBuilder(gameObject =>
        {
            parent = gameObject;
        });
        builder.NameAndDepth = RankingDepth.PullDown;

        builder.Sprite = OtokoZukanAtlas.PullDownButton;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Width = ItemWidth;
        builder.LocalPosition = new VFPosition(-90, 132, 0);
        builder.SE = ResourceSE.SE_01;
        builder.Children.Add(CreateCurrentSelectedRankingSortTypeLabelBuilder());

        builder.OnClick += () =>
        {
            // Each click flips the pull-down: Closed or Closing becomes Opening, and Opening or
            // Opened becomes Closing.
            switch (PullDownState)
            {
                case PullDownStatus.Closed:
                case PullDownStatus.Closing:
                    PullDownState = PullDownStatus.Opening;
                    break;
                case PullDownStatus.Opening:
                case PullDownStatus.Opened:
                    PullDownState = PullDownStatus.Closing;
                    break;
                default:
                    break;
            }
            // A list and mask are added only when the button has exactly one child, its label,
            // meaning the previous list has already removed itself on reaching Closed. Tapping
            // during a close reopens the existing list instead of adding a second one.
            if (PullDownState == PullDownStatus.Opening && parent.transform.childCount == 1)
            {
                CreateListBaseBuildHelper().Create(parent, null);
                CreateMaskButtonBuilder().Create(parent, null);
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateCurrentSelectedRankingSortTypeLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = RankingDepth.PullDownLabel;
        builder.LocalPosition = new VFPosition(-12.2f, 1, 0);
        builder.Message = NowDisplayBorder.BorderBody;
        builder.FontSize = 17;
        builder.FontColor = Color.white;
        builder.Width = 185;
        builder.Height = 17;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;
        // Returns null except while Closing, when it returns the shown border's name; the label
        // thus picks up a new choice as the list closes.
        builder.UpdateText += () =>
        {
            if (PullDownState != PullDownStatus.Closing)
            {
                return null;
            }
            return NowDisplayBorder.BorderBody;
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateMaskButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = RankingDepth.MaskButton;
        // A full body-area button behind the list. Tapping anywhere outside the list closes it,
        // and the mask removes itself as soon as Closing begins.
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Height = (int)ScreenUtil.BodyAreaHeight;
        builder.Position = ScreenUtil.BodyAreaPosition;
        builder.OnClick += () =>
        {
            PullDownState = PullDownStatus.Closing;
        };
        builder.IsDestroy += () =>
        {
            return PullDownState == PullDownStatus.Closing;
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateUpdateDateLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = RankingDepth.UpdateDate,
            LocalPosition = new VFPosition(123, 129, 0),
            Message = RankingDto.UpdateDate,
            FontSize = 12,
            Width = 150,
            Height = 24,
            Alignment = NGUIText.Alignment.Right,
            FontColor = new Color(0.35f, 0.35f, 0.35f),
        };
    }

    /// <summary>
    /// プルダウンベース
    /// </summary>
    /// <returns>A <see cref="IVFGameObjectBuilder"/></returns>
    private IVFGameObjectBuilder CreateListBaseBuildHelper()
    {
        var progress = 0f;

        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = RankingDepth.PullDownList;
        builder.Texture = OtokoZukanTexture.RankingPulldownBase;
        builder.Width = ItemWidth;
        // The background grows with the border count: 4 borders give 48 × 2 + 95 = 191. The y
        // scale starts at 0, so the list is flat until it opens.
        builder.Height = (ItemHeight * (RankingDto.BorderList.Count - 2)) + 95;
        builder.LocalPosition = new VFPosition(0, -18, 0);
        builder.LocalScale = new Vector3(1, 0);
        if (RankingDto.BorderList != null)
        {
            for (int i = 0; i < RankingDto.BorderList.Count; i++)
            {
                builder.Children.Add(CreateItemButtonBuilder(RankingDto.BorderList[i], i == RankingDto.BorderList.Count - 1));
            }
        }
        builder.AddSetting += gameObject =>
        {
            var uiTexture = gameObject.GetComponent<UITexture>();
            uiTexture.type = UIBasicSprite.Type.Sliced;
            uiTexture.border = new Vector4(0, 15, 0, 15);
            uiTexture.pivot = UIWidget.Pivot.Top;
        };
        // progress counts seconds from 0 to 0.1. Opening adds deltaTime until 0.1 and then becomes
        // Opened; Closing subtracts until 0 and then becomes Closed.
        builder.Update += () =>
        {
            switch (PullDownState)
            {
                case PullDownStatus.Closed:
                    break;
                case PullDownStatus.Closing:
                    progress -= Time.deltaTime;
                    if (progress <= 0)
                    {
                        progress = 0;
                        PullDownState = PullDownStatus.Closed;
                    }
                    break;
                case PullDownStatus.Opened:
                    break;
                case PullDownStatus.Opening:
                    progress += Time.deltaTime;
                    if (progress >= 0.1f)
                    {
                        progress = 0.1f;
                        PullDownState = PullDownStatus.Opened;
                    }
                    break;
                default:
                    break;
            }
        };
        // Scale y and alpha are both progress / 0.1, so the list opens or closes in a tenth of a
        // second; halfway, at 0.05, both are 0.5.
        builder.UpdateScale += () => new Vector3(1, progress / 0.1f);
        builder.UpdateAlpha += () =>
        {
            if (progress >= 0.1f)
            {
                return 1f;
            }
            return progress / 0.1f;
        };
        // At Closed the list removes itself, which lets the next click build a new one.
        builder.IsDestroy += () => PullDownState == PullDownStatus.Closed;
        return builder;
    }

    private IVFGameObjectBuilder CreateItemButtonBuilder(OtokoZukanRankingBorderDto dto, bool isLastItem)
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = RankingDepth.PullDownItem;
        // Entries are placed by SortNumber, not by list position: y = -48 × (SortNumber + 1) + 26,
        // giving -22, -70 and -118 for 0, 1 and 2.
        builder.LocalPosition = new VFPosition(-2, -ItemHeight * (dto.SortNumber + 1) + 26, 0);
        builder.Children.Add(CreateItemLabelBuilder(dto.BorderBody));

        // A separator line follows every entry except the last one in list order.
        if (!isLastItem)
        {
            builder.Children.Add(CreatePullDownLineBuilder());
        }

        // Unselectable entries get a grey translucent mask and the shown border gets the highlight
        // sprite. Only selectable entries get a clickable collider.
        if (!dto.IsSelectable || dto.BorderId == NowDisplayBorder.BorderId)
        {
            builder.Children.Add(CreatePullDownHighLightBuilder(dto.IsSelectable));
        }

        if (dto.IsSelectable)
        {
            builder.Children.Add(CreatePullDownItemColliderBuilder(dto));
        }
        return builder;
    }

    private IVFGameObjectBuilder CreateItemLabelBuilder(IVFMessage text)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = RankingDepth.ItemLabel,
            Message = text,
            FontSize = 16,
            Height = 16,
            Width = 200,
            Alignment = NGUIText.Alignment.Left,
        };
    }

    private IVFGameObjectBuilder CreatePullDownHighLightBuilder(bool isSelectable)
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = RankingDepth.PullDownHighLight;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.HasBoxCollider = false;
        builder.Width = HighLightWidth;
        builder.Height = 34;

        if (!isSelectable)
        {
            builder.Sprite = PopUpAtlas.CommonMaskBackground;
            builder.ChangeColor = new Color(0.5f, 0.5f, 0.5f);
            builder.Alpha = 0.2f;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
        }
        else
        {

            builder.Sprite = OtokoZukanAtlas.PullDownHighlight;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
        }
        return builder;
    }

    private IVFGameObjectBuilder CreatePullDownLineBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = RankingDepth.PullDownLine,
            Sprite = OtokoZukanSceneAtlas.ObjectOtokozukanPulldownLine,
            LocalPosition = new VFPosition(0, -22, 0),
            HasBoxCollider = false,
        };
    }

    private IVFGameObjectBuilder CreatePullDownItemColliderBuilder(OtokoZukanRankingBorderDto dto)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = RankingDepth.PullDownItemCollider;
        builder.LocalPosition = new VFPosition(0, 0, 0);
        builder.Width = 210;
        builder.Height = 38;
        builder.SE = ResourceSE.SE_01;
        // Choosing a border: the current list build stops first so no rows are added to a list
        // being removed. The destroy flag removes the old scroll view, and a new request is sent.
        // Its callback may switch to the server's DisplayBorderId, then clears the flag and starts
        // a new list.
        builder.OnClick += () =>
        {
            StopRankingScrollViewCreateCoroutine();
            NowDisplayBorder = dto;
            PullDownState = PullDownStatus.Closing;
            SessionManager.OtokoZukan.RankingBorderId = dto.BorderId;
            IsRankingScrollViewDestroy = true;
            var dao = new OtokoZukanRankingDao(ranking =>
            {
                RankingDto = ranking;

                foreach (var data in ranking.BorderList)
                {
                    if (data.BorderId == ranking.DisplayBorderId)
                    {
                        SessionManager.OtokoZukan.RankingBorderId = ranking.DisplayBorderId;
                        NowDisplayBorder = data;
                    }
                }
                IsRankingScrollViewDestroy = false;
                StartCreateScrollViewBuilder();
            });
            dao.Execute(null);
        };
        return builder;
    }

    private void StartCreateScrollViewBuilder()
    {
        // Stopping any earlier build first means only one coroutine fills RankingScrollView at a
        // time.
        StopRankingScrollViewCreateCoroutine();
        CurrentRankingItemCreateCoroutine = CreateScrollViewBuilder();
        VFSceneManager.SceneController.StartCoroutine(CurrentRankingItemCreateCoroutine);
    }

    private void StopRankingScrollViewCreateCoroutine()
    {
        if (CurrentRankingItemCreateCoroutine != null)
        {
            VFSceneManager.SceneController.StopCoroutine(CurrentRankingItemCreateCoroutine);
            CurrentRankingItemCreateCoroutine = null;
        }
    }

    private IEnumerator CreateScrollViewBuilder()
    {
        var builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.ScrollView;
        builder.Width = 430;
        builder.Height = 430;
        builder.Position = new VFPosition(0, -106, 0);
        // The scroll view is 430 by 430 at y -106 under TabBodyObject. It removes itself whenever
        // IsRankingScrollViewDestroy is set.
        builder.IsDestroy += () =>
        {
            return IsRankingScrollViewDestroy;
        };
        // With no rows, nothing is created, not even an empty scroll view.
        if (RankingDto.UserRankList == null || RankingDto.UserRankList.Count <= 0)
        {
            yield break;
        }
        builder.AddSetting += gameobject =>
        {
            RankingScrollView = gameobject;
        };
        builder.Create(TabBodyObject, null);

        var aboveList = new List<OtokoZukanRankingUserDto>();
        var belowList = new List<OtokoZukanRankingUserDto>();
        // For Mine, rows before the first row flagged as mine go to aboveList; that row and all
        // rows after it go to belowList. If no row is flagged, every row lands in aboveList and
        // belowList stays empty.
        if (NowDisplayBorder.ScrollPosition == BorderPositionType.Mine)
        {
            bool isMyRankFound = false;
            foreach (var rankInfo in RankingDto.UserRankList)
            {
                if (rankInfo.IsMyRank)
                {
                    isMyRankFound = true;
                }

                if (!isMyRankFound)
                {
                    aboveList.Add(rankInfo);
                    continue;
                }

                belowList.Add(rankInfo);
            }
        }

        int index = 1;
        int aboveIndex = 0;
        int belowIndex = 0;
        bool isAboveDirection = false;
        int aboveListCount = aboveList.Count;
        int belowListCount = belowList.Count;
        for (int i = 0; i < RankingDto.UserRankList.Count; i++)
        {
            // Pacing: for index 1 to 7 the interval is 8, so no yield fires. At index 8 it becomes
            // 4 and 8 % 4 == 0, so seven rows are built in the first frame, then one yield per 4
            // rows.
            var createInterval = 2 * 4;
            //1ページ目は早く表示
            if (index > 7)
            {
                createInterval = 4;
            }
            if (index % createInterval == 0)
            {
                yield return null;
            }
            // With the Mine layout and more than two rows above the player, rows alternate: my row
            // is placed at y 0, then the nearest row above at +84, then the next row below at -84,
            // and so on; once the rows below run out, the rest of the rows above follow. The above
            // list is read in reverse so the closest rank comes first.
            if (NowDisplayBorder.ScrollPosition == BorderPositionType.Mine && aboveListCount > 2)
            {
                // Example: ranks 1 to 5 are above and mine is rank 6, followed by 7 and 8. Rows
                // are placed 6 at 0, 5 at 84, 7 at -84, 4 at 168, 8 at -168, then 3 at 252, 2 at
                // 336 and 1 at 420.
                if ((isAboveDirection || belowIndex >= belowListCount) && aboveIndex < aboveListCount)
                {
                    int reverseIndex = aboveListCount - 1 - aboveIndex;
                    CreateRankFrameBuilder(aboveList[reverseIndex], (aboveIndex + 1) * 84);
                    aboveIndex++;
                    isAboveDirection = false;
                }
                else if (belowIndex < belowListCount)
                {
                    CreateRankFrameBuilder(belowList[belowIndex], -belowIndex * 84);
                    belowIndex++;
                    isAboveDirection = true;
                }
            }
            else
            {
                // Plain layout from the top: startPos = (430 - 84) / 2 = 173, so rows sit at 173,
                // 89, 5, -79 and so on. This layout is used for other borders, and for Mine when
                // two or fewer rows are above.
                float startPos = (builder.Height - 84) / 2f;
                CreateRankFrameBuilder(RankingDto.UserRankList[i], startPos - i * 84);
            }
            index++;
        }
    }

    private void CreateRankFrameBuilder(OtokoZukanRankingUserDto dto, float positionY)
    {
        var builder = new VFGameObjectBuilder();

        builder.NameAndDepth = RankingDepth.UserFrame;
        builder.Texture = EventRankingTexture.UserFrame;
        builder.Width = 429;
        builder.Height = UserFrameHeight;
        // Each row is a sliced frame with a 7-pixel border, added to RankingScrollView.
        builder.LocalPosition = new VFPosition(0, positionY, 0);
        builder.AddSetting += gameobject =>
        {
            var uiTexture = gameobject.GetComponent<UITexture>();
            uiTexture.type = UIBasicSprite.Type.Sliced;
            uiTexture.border = new Vector4(7, 7, 7, 7);
            var collider = gameobject.GetComponent<BoxCollider>();
            // The collider is moved down 3.5 and made 7 taller, so it also covers the gap between
            // rows.
            collider.center += new Vector3(0, -3.5f);
            collider.size += new Vector3(0, 7);
        };
        builder.AddSetting += childGameObject =>
        {
            childGameObject.AddComponent<UIDragScrollView>();
        };
        // The player's own row gets a tappable my-file image, a selection frame, and two marker
        // sprites; other rows get a plain file image.
        if (dto.IsMyRank)
        {
            builder.Children.Add(CreateRankSelfMyFileBuilder(dto.MyFile));
            builder.Children.Add(CreateMyRankBuilder());
            builder.Children.Add(CreateMyRankTapBuilder());
            builder.Children.Add(CreateMyRankLetterBuilder());
        }
        else
        {
            builder.Children.Add(SetRankMyFileInfo(new VFGameObjectBuilder(), dto.MyFile));
        }
        builder.Children.Add(CreateUserNameLabelBuilder(dto.UserName));
        builder.Children.Add(CreateFilePointAmountBuilder());
        builder.Children.Add(CreateFilePointAmountScoreBuilder(dto.FilePointAmount));

        // Ranks 1 to 3 get their medal sprites. Any other rank gets the generic medal with the
        // number on a label.
        if (dto.Rank == 1)
        {
            builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.IconEventRankingMedalRank1));
        }
        else if (dto.Rank == 2)
        {
            builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.IconEventRankingMedalRank2));
        }
        else if (dto.Rank == 3)
        {
            builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.IconEventRankingMedalRank3));
        }
        else
        {
            builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.IconEventRankingMedalRankRank));
            builder.Children.Add(CreateRankLabelBuilder(dto.Rank));
        }

        builder.Create(RankingScrollView, null);
    }

    private IVFGameObjectBuilder CreateUserNameLabelBuilder(IVFMessage text)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = RankingDepth.UserNameLabel,
            Message = text,
            FontSize = 16,
            Height = 16,
            Width = 200,
            LocalPosition = new VFPosition(-30, 13, 0),
            Alignment = NGUIText.Alignment.Left,
        };
    }

    private IVFGameObjectBuilder CreateRankLabelBuilder(int rank)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = RankingDepth.RankLabel,
            Message = new VFMessage(rank.ToString()),
            FontSize = 32,
            Height = 32,
            Width = 150,
            FontColor = new Color(0.9f, 0.9f, 0.9f),
            LocalPosition = new VFPosition(125, -10, 0),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private IVFGameObjectBuilder CreateFilePointAmountBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = RankingDepth.UserFilePointAmountLabel,
            Message = Message.FilePoint,
            FontSize = 16,
            Height = 16,
            Width = 150,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(-55, -10, 0),
            Alignment = NGUIText.Alignment.Left,
        };
    }

    private IVFGameObjectBuilder CreateFilePointAmountScoreBuilder(int score)
    {
        // The score is shown as plain digits with no number formatting, beside the file point
        // caption.
        return new VFLabelBuilder()
        {
            NameAndDepth = RankingDepth.UserFilePointAmountLabel,
            Message = new VFMessage(score.ToString()),
            FontSize = 22,
            Height = 22,
            Width = 180,
            FontColor = SiteSettings.SiteColorMain,
            LocalPosition = new VFPosition(54, -10, 0),
            Alignment = NGUIText.Alignment.Left,
        };
    }

    private IVFGameObjectBuilder CreateMyRankBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = RankingDepth.MyRank,
            Sprite = EventRankingAtlas.ObjectEventRankingPlayerSelectedFrame,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 429,
            Height = UserFrameHeight,
            HasBoxCollider = false,
        };
    }

    private IVFGameObjectBuilder CreateMyRankTapBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = RankingDepth.MyRank,
            Sprite = EventRankingAtlas.ObjectOtokoOnnaZukanRankingTap,
            HasBoxCollider = false,
            LocalPosition = new VFPosition(-151.5f, -21.5f, 0),
        };
    }

    private IVFGameObjectBuilder CreateMyRankLetterBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = RankingDepth.MyRank,
            Sprite = EventRankingAtlas.ObjectOtokoOnnaZukanRankingMyfile,
            HasBoxCollider = false,
            LocalPosition = new VFPosition(-186.5f, 25.5f, 0),
        };
    }

    private IVFGameObjectBuilder CreateRankImageBuilder(IVFSprite sprite)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = RankingDepth.RankImage,
            Sprite = sprite,
            Width = 56,
            Height = 66,
            LocalPosition = new VFPosition(175, 1, 0),
            HasBoxCollider = false,
        };
    }

    private IVFGameObjectBuilder CreateRankSelfMyFileBuilder(IVFTexture myFile)
    {
        var builder = new VFButtonBuilder();

        // Tapping the image opens the my-file popup, and the chosen thumbnail is stored as a new
        // DlTexture. UpdateTexture hands that texture over once, then returns null again.
        var isChange = false;
        IVFTexture myfileTexture = null;
        UITexture uiTexture = null;

        builder.Pressed = Color.white;
        builder.AddSetting += gameobject =>
        {
            uiTexture = gameobject.GetComponent<UITexture>();
            ButtonUtility.PressedScaleUpEffect(gameobject);
        };
        builder.OnClick += () =>
        {
            MyFilePopupBuildHelper.Create((thumbNailName) =>
            {
                myfileTexture = new DlTexture(thumbNailName);
                isChange = true;
            });
        };

        builder.UpdateTexture = () =>
        {
            if (!isChange)
            {
                return null;
            }
            isChange = false;
            return myfileTexture;
        };
        builder.Update += () =>
        {
            if (uiTexture == null)
            {
                return;
            }

            // Update sets the texture back to 70 by 70 whenever its height is not 70, so a swapped
            // texture keeps the size.
            if (uiTexture.height == 70)
            {
                return;
            }

            uiTexture.height = 70;
            uiTexture.width = 70;
        };

        return SetRankMyFileInfo(builder, myFile);
    }

    private IVFGameObjectBuilder SetRankMyFileInfo(VFGameObjectBuilder builder, IVFTexture myFile)
    {
        builder.NameAndDepth = RankingDepth.MyFile;

        // Three cases. A downloaded file that exists is used directly. A downloaded file that is
        // missing gets a transparent placeholder filled from the file server path once the object
        // exists. Anything else is used as given. All cases are 70 by 70 at x -175.
        if (myFile.IsDownload && myFile.IsExist)
        {
            builder.Texture = myFile;
        }
        else if (myFile.IsDownload && !myFile.IsExist)
        {
            builder.Texture = new VFTexture("TransparencyBG.png");
            builder.AddSetting += gameObject =>
            {
                var path = SrcServer.OtokoFile + "/" + myFile.FileName;

                var uiTexture = gameObject.GetComponent<UITexture>();
                VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(path, uiTexture));
            };
        }
        else
        {
            builder.Texture = myFile;
        }
        builder.Width = 70;
        builder.Height = 70;
        builder.LocalPosition = new VFPosition(-175, 0, 0);
        return builder;
    }
}
