/*
 * Builds and drives an evidence-box screen from evidence rows loaded through a DAO: a full-screen
 * background, a title bar, an info area for the evidence at LookIndexNum, and a horizontally paged
 * strip of small icons, eight per page in two rows of four. Create shows it with a back button,
 * while CreateSelectScene also loads a title and shows a select button that writes the chosen id
 * into the story session and resumes the story. All state is static and shared by the builder
 * lambdas: clicks change LookIndexNum, LookPageNum and LookPosition, and setting NextInfoPanel
 * makes the current info area destroy itself and rebuild from those values. Page turns animate the
 * scroll offset in steps of 20 and lock the scroll view again half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class EvidenceBoxBuildHelper
{
    /// <summary>
    /// Icons per page; both paging and icon placement divide zero-based sort positions by this.
    /// </summary>
    private const int PageEvidenceCount = 8;
    /// <summary>
    /// Icons per row; a page holds two rows of this many.
    /// </summary>
    private const int RowEvidenceCount = 4;
    /// <summary>
    /// X of the first icon slot on page 0; each page's first slot is this plus UpdatePagePositionX
    /// times the page number.
    /// </summary>
    private const float StartPositionX = -140f;
    /// <summary>
    /// Horizontal gap between neighbouring icons in a row.
    /// </summary>
    private const float UpdateEvidencePositionX = 90f;
    /// <summary>
    /// Width of one page in scroll units; it is also the scroll view's width and the offset
    /// distance of one page turn.
    /// </summary>
    private const float UpdatePagePositionX = 360f;
    /// <summary>
    /// Y of the upper icon row; the lower row uses LowerPositoinY.
    /// </summary>
    private const float UpperPositoinY = 45f;
    private const float LowerPositoinY = -45f;
    /// <summary>
    /// Values handed to each builder's NameAndDepth.
    /// </summary>
    private enum Depth
    {
        Background,
        EvidenceListBackground,
        TitleBackground,
        TitleLabel,
        LeftButton,
        RightButton,
        NoSelectIcon,
        SmallIcon,
        EvidenceSelectFrame,
        StoryBackButton,
        SelectButton,
        EvidenceInfo,
        Name,
        LargeIcon,
        Caption,
        DetailButton,
        DisableSelect,
        EvidenceInfoFrame
    }
    /// <summary>
    /// Direction of a running page-turn animation; Center means no animation is running, and
    /// UpdateOffset then returns null.
    /// </summary>
    private enum Status
    {
        Right,
        Center,
        Left
    }
    /// <summary>
    /// Set true in Init and false whenever the screen is closed.
    /// </summary>
    public static bool IsDisplay;
    /// <summary>
    /// True for the viewing screen from Create, false for the selection screen from
    /// CreateSelectScene.
    /// </summary>
    public static bool IsCheckEvidence;
    /// <summary>
    /// Rows from the last DAO callback, indexed by LookIndexNum, which is set from sort number
    /// minus one, so the code relies on row i having sort number i + 1.
    /// </summary>
    private static IList<EvidenceDto> EvidenceList;
    private static IVFMessage Title;
    /// <summary>
    /// Evidence ids in EvidenceList order, filled while the icon builders are made; the select
    /// button reads it by LookIndexNum.
    /// </summary>
    private static List<int> EvidenceIdList = new List<int>();
    /// <summary>
    /// Polled by the panel and info builders' IsDestroy predicates; true tears the screen down and
    /// stops the info area from rebuilding itself.
    /// </summary>
    private static bool IsDestroy;
    private static bool IsInfoDestroy;
    private static Status OffsetChangeStatus = Status.Center;
    /// <summary>
    /// Step added to CurrentOffset on each UpdateOffset call while a page turn runs: -20 going
    /// left, +20 going right, 0 when idle.
    /// </summary>
    private static float OffsetDiff
    {
        get
        {
            if (OffsetChangeStatus == Status.Left)
            {
                return -20f;
            }
            if (OffsetChangeStatus == Status.Right)
            {
                return 20f;
            }
            return 0f;
        }
    }
    /// <summary>
    /// Offset being animated; it starts at the old page's offset and moves toward TargetOffset.
    /// </summary>
    private static float CurrentOffset = 0f;
    /// <summary>
    /// Offset of the destination page, LookPageNum times UpdatePagePositionX; the animation snaps
    /// to it once passed.
    /// </summary>
    private static float TargetOffset = 0f;
    /// <summary>
    /// Captured in the scroll view's AddSetting callback; the code that enables or disables it
    /// needs the panel to have been built.
    /// </summary>
    private static GameObject ScrollObject = null;
    /// <summary>
    /// Captured when the background is built; each rebuilt info area is created under it.
    /// </summary>
    private static GameObject BackgroundGameObject = null;
    private static int MaxEvidenceNum;
    private static int LookEvidenceId;
    /// <summary>
    /// Zero-based index of the evidence shown in the info area and read by the select button.
    /// </summary>
    private static int LookIndexNum;
    /// <summary>
    /// Zero-based page currently scrolled to; it decides whether the left and right buttons are on
    /// screen.
    /// </summary>
    private static int LookPageNum;
    /// <summary>
    /// Position the selection frame follows; on a page turn it moves to the first slot of the new
    /// page.
    /// </summary>
    private static VFPosition LookPosition;
    /// <summary>
    /// Non-null means a rebuild is pending: the info area's IsDestroy returns true, and its
    /// AfterDestroy clears this and builds the replacement from a fresh CreateEvidenceInfoBuilder
    /// call, not from this stored builder.
    /// </summary>
    private static IVFGameObjectBuilder NextInfoPanel;
    /// <summary>
    /// Opens the viewing screen with the fixed title; the panel is built in DaoCallback once the
    /// rows arrive.
    /// </summary>
    public static void Create()
    {
        Title = null;
        Title = Message.EvidenceBoxTitleLabel;
        IsCheckEvidence = true;
        new EvidenceDao(ResourceSqlite.Evidence, DaoCallback).Execute(null);
    }
    /// <summary>
    /// Opens the selection screen. SelectSceneDaoCallback fills Title, and the title label reads
    /// Title when SelectSceneDaoCallback2 builds the panel, so the first callback has to run before
    /// the second for the title to show.
    /// </summary>
    public static void CreateSelectScene()
    {
        Title = null;
        IsCheckEvidence = false;
        new EvidenceSelectDao(ResourceSqlite.Evidence, SelectSceneDaoCallback).Execute(null);
        new EvidenceDao(ResourceSqlite.Evidence, SelectSceneDaoCallback2).Execute(null);
    }
    /// <summary>
    /// Only sets flags; the panels react through their IsDestroy predicates.
    /// </summary>
    public static void AllDestroy()
    {
        IsDestroy = true;
        IsDisplay = false;
    }
    /// <summary>
    /// Resets shared state for a fresh screen: selection on index 0, page 0, and the frame on the
    /// first slot.
    /// </summary>
    private static void Init(IList<EvidenceDto> evidenceList)
    {
        IsDisplay = true;
        EvidenceList = evidenceList;
        EvidenceIdList = new List<int>();
        IsDestroy = false;
        LookIndexNum = 0;
        LookPageNum = 0;
        LookPosition = new VFPosition(StartPositionX, UpperPositoinY, 0f);
    }
    private static void DaoCallback(IList<EvidenceDto> evidenceList)
    {
        Init(evidenceList);
        // An empty list returns before building, because the info builder reads
        // EvidenceList[LookIndexNum] with LookIndexNum at 0.
        if (0 == EvidenceList.Count)
        {
            return;
        }
        CreateEvidenceBoxPanel().Create(null);
        // Dragging is locked once built; only the page buttons move the strip, re-enabling the
        // view briefly.
        ScrollObject.GetComponent<UIScrollView>().enabled = false;
    }
    /// <summary>
    /// Stores the title for the selection screen.
    /// </summary>
    private static void SelectSceneDaoCallback(EvidenceSelectDto dto)
    {
        Title = dto.Title;
    }
    private static void SelectSceneDaoCallback2(IList<EvidenceDto> evidenceList)
    {
        Init(evidenceList);
        if (0 == EvidenceList.Count)
        {
            return;
        }
        CreateEvidenceSelectPanel().Create(null);
        ScrollObject.GetComponent<UIScrollView>().enabled = false;
    }
    /// <summary>
    /// Collects one icon builder per row, in list order, and fills EvidenceIdList alongside.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateEvidenceBuilderList()
    {
        var list = new List<IVFGameObjectBuilder>();
        foreach (var dto in EvidenceList)
        {
            list.AddRange(CreateEvidenceList(dto));
        }
        return list;
    }
    private static IList<IVFGameObjectBuilder> CreateEvidenceList(EvidenceDto dto)
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
        list.Add(CreateSmallIconButtonBuilder(dto.EvidenceId, dto.SmallIcon, dto.DefaultSmallIcon, dto.SortNumber, dto.Select));
        // Added here so EvidenceIdList stays index-aligned with EvidenceList, Init having cleared
        // it beforehand.
        EvidenceIdList.Add(dto.EvidenceId);
        return list;
    }
    /// <summary>
    /// Root panel for the viewing screen; its IsDestroy predicate ties its lifetime to the shared
    /// IsDestroy flag.
    /// </summary>
    public static IVFPanelBuilder CreateEvidenceBoxPanel()
    {
        var builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.EvidenceBox;
        builder.Children.Add(CreateBackgroundBuilder());
        builder.IsDestroy += () => IsDestroy;
        return builder;
    }
    /// <summary>
    /// Selection-screen twin of CreateEvidenceBoxPanel, differing only in the button its background
    /// carries.
    /// </summary>
    public static IVFPanelBuilder CreateEvidenceSelectPanel()
    {
        var builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.EvidenceBox;
        builder.Children.Add(CreateSelectBackgroundBuilder());
        builder.IsDestroy += () => IsDestroy;
        return builder;
    }
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = SetCommonGameObject();
        builder.Children.Add(CreateStoryBackButtonBuilder());
        return builder;
    }
    private static IVFGameObjectBuilder CreateSelectBackgroundBuilder()
    {
        var builder = SetCommonGameObject();
        builder.Children.Add(CreateSelectButtonBuilder());
        return builder;
    }
    /// <summary>
    /// Shared full-screen background holding the title bar, the icon strip and the info area.
    /// </summary>
    private static VFGameObjectBuilder SetCommonGameObject()
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.Background;
        builder.Sprite = EvidenceBoxAtlas.BgEvidenceBox;
        // Sized to the display so the sliced sprite fills the screen.
        builder.Height = (int)ScreenUtil.DisplayHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Position = new VFPosition(0, 0, 0);
        builder.Children.Add(CreateTitleBackgroundBuilder());
        builder.Children.Add(CreateEvidenceListBackgroundBuilder());
        builder.Children.Add(CreateEvidenceInfoBuilder());
        builder.AddSetting += (GameObject gameObject) =>
        {
            BackgroundGameObject = gameObject;
        };
        return builder;
    }
    /// <summary>
    /// Strip holding the scroll view and both page buttons.
    /// </summary>
    private static IVFGameObjectBuilder CreateEvidenceListBackgroundBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.EvidenceListBackground,
            Sprite = EvidenceBoxAtlas.BgEvidenceList,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = 188,
            SpriteType = UIBasicSprite.Type.Sliced,
            Position = new VFPosition(0, -160, 0),
            Children =
            {
                CreateEvidenceScrollViewPanel(),
                CreateLeftButtonBuilder(),
                CreateRightButtonBuilder()
            }
        };
    }
    private static IVFGameObjectBuilder CreateTitleBackgroundBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.TitleBackground,
            Sprite = EvidenceBoxAtlas.BgTitleBar,
            Width = 480,
            SpriteType = UIBasicSprite.Type.Sliced,
            Position = new VFPosition(0, 328.5f, 0),
            Children = { CreateTitleLabelBuilder() }
        };
    }
    private static IVFGameObjectBuilder CreateTitleLabelBuilder()
    {
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.TitleLabel,
            Message = Title,
            LocalPosition = new VFPosition(0, 0, 0),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            FontColor = Color.white,
            Width = 355,
            Height = 70,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 2,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }
    /// <summary>
    /// Builds the info area for EvidenceList[LookIndexNum]. Unselectable evidence gets the
    /// DisableSelect overlay and never a detail button; selectable evidence gets a detail button
    /// only when it has an ExpandImage.
    /// </summary>
    private static IVFGameObjectBuilder CreateEvidenceInfoBuilder()
    {
        var builder = new VFGameObjectBuilder(null);
        builder.NameAndDepth = Depth.EvidenceInfo;
        builder.Position = new VFPosition(0, 0, 0);
        builder.Children.Add(CreateNameBuilder());
        builder.Children.Add(CreateCaptionBuilder());
        builder.Children.Add(CreateLargeIconBuilder());
        builder.Children.Add(CreateEvidenceInfoFrameBuilder());
        if (!EvidenceList[LookIndexNum].Select)
        {
            builder.Children.Add(CreateDisableSelectBuilder());
        }
        else
        {
            if (EvidenceList[LookIndexNum].ExpandImage != null)
            {
                builder.Children.Add(CreateDetailButton());
            }
        }
        // The area removes itself when a rebuild is requested or the whole screen closes, and
        // AfterDestroy builds a replacement only in the first case. Example: clicking the third
        // icon sets LookIndexNum to 2 and NextInfoPanel, this predicate turns true, and the new
        // area shows row 2.
        builder.IsDestroy += () => NextInfoPanel != null || IsDestroy;
        builder.AfterDestroy += () =>
        {
            // Cleared before re-creating so the new area's predicate starts false.
            NextInfoPanel = null;
            if (!IsDestroy)
            {
                CreateEvidenceInfoBuilder().Create(BackgroundGameObject, null);
            }
        };
        return builder;
    }
    private static IVFGameObjectBuilder CreateNameBuilder()
    {
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.Name,
            Message = new VFMessage(EvidenceList[LookIndexNum].Name),
            Font = ResourceFont.MainFont,
            FontSize = 17,
            Height = 20,
            Width = 400,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            FontColor = Color.black,
            Overflow = UILabel.Overflow.ResizeHeight,
            Position = new VFPosition(0, 255, 0)
        };
    }
    private static IVFGameObjectBuilder CreateCaptionBuilder()
    {
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.Caption,
            Message = new VFMessage(EvidenceList[LookIndexNum].Caption),
            Font = ResourceFont.MainFont,
            FontSize = 17,
            Height = 170,
            Width = 400,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 10,
            FontColor = Color.black,
            Overflow = UILabel.Overflow.ResizeHeight,
            Position = new VFPosition(0, 32, 0)
        };
    }
    private static IVFGameObjectBuilder CreateLargeIconBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.LargeIcon,
            Texture = EvidenceList[LookIndexNum].LargeIcon,
            Position = new VFPosition(0, 146, 0)
        };
    }
    private static IVFGameObjectBuilder CreateDetailButton()
    {
        var builder = new VFButtonBuilder(null);
        builder.NameAndDepth = Depth.DetailButton;
        builder.Sprite = EvidenceBoxAtlas.DetailButton;
        builder.Position = new VFPosition(0, -29, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            // Disables all footer buttons before opening the detail view of the current evidence's
            // ExpandImage.
            FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.AllButtonsDisableState);
            EvidenceDetailBuildHelper.EvidenceDetailCreate(EvidenceList[LookIndexNum].ExpandImage, false);
        };
        return builder;
    }
    private static IVFGameObjectBuilder CreateEvidenceInfoFrameBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.EvidenceInfoFrame,
            Sprite = EvidenceBoxAtlas.EvidenceInfoFrame,
            Position = new VFPosition(0, 146, 0)
        };
    }
    private static IVFGameObjectBuilder CreateDisableSelectBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.DisableSelect,
            Sprite = EvidenceBoxAtlas.DisableSelect,
            Position = new VFPosition(0, 146, 0)
        };
    }
    private static IVFGameObjectBuilder CreateLeftButtonBuilder()
    {
        var builder = new VFButtonBuilder(null);
        builder.NameAndDepth = Depth.LeftButton;
        builder.Sprite = EvidenceBoxAtlas.LeftButton;
        builder.Position = new VFPosition(-217, 149, 0);
        builder.Hover = Color.white;
        builder.Normal = Color.white;
        builder.Pressed = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Turns one page left. Example from page 2: CurrentOffset = 720, LookPageNum = 1,
        // TargetOffset = 360; selection and frame move to index 8 and x = -140 + 360 = 220, and
        // the info area is rebuilt.
        builder.OnClick += () =>
        {
            CurrentOffset = LookPageNum * UpdatePagePositionX;
            LookPageNum--;
            TargetOffset = LookPageNum * UpdatePagePositionX;
            // Enabled only for the animation; LockScrollView disables it again after 0.5 s.
            ScrollObject.GetComponent<UIScrollView>().enabled = true;
            OffsetChangeStatus = Status.Left;
            LookIndexNum = LookPageNum * PageEvidenceCount;
            LookPosition = new VFPosition(StartPositionX + (UpdatePagePositionX * LookPageNum), UpperPositoinY, 0);
            NextInfoPanel = CreateEvidenceInfoBuilder();
            VFSceneManager.SceneController.StartCoroutine(LockScrollView());
        };
        builder.UpdatePosition += () =>
        {
            // Shown only off page 0 and moved offscreen there, so clicking cannot take LookPageNum
            // below 0.
            if (LookPageNum != 0)
            {
                return new VFPosition(-217, 3, 0);
            }
            return ScreenUtil.OffscreenPosition;
        };
        return builder;
    }
    private static IVFGameObjectBuilder CreateRightButtonBuilder()
    {
        var builder = new VFButtonBuilder(null);
        builder.NameAndDepth = Depth.RightButton;
        builder.Sprite = EvidenceBoxAtlas.RightButton;
        builder.LocalPosition = new VFPosition(218, 149, 0);
        builder.Hover = Color.white;
        builder.Normal = Color.white;
        builder.Pressed = Color.white;
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Mirror of the left button with LookPageNum incremented, so the animation steps +20 until
        // the offset passes TargetOffset.
        builder.OnClick += () =>
        {
            CurrentOffset = LookPageNum * UpdatePagePositionX;
            LookPageNum++;
            TargetOffset = LookPageNum * UpdatePagePositionX;
            ScrollObject.GetComponent<UIScrollView>().enabled = true;
            OffsetChangeStatus = Status.Right;
            LookIndexNum = LookPageNum * PageEvidenceCount;
            LookPosition = new VFPosition(StartPositionX + (UpdatePagePositionX * LookPageNum), UpperPositoinY, 0);
            NextInfoPanel = CreateEvidenceInfoBuilder();
            VFSceneManager.SceneController.StartCoroutine(LockScrollView());
        };
        builder.UpdatePosition += () =>
        {
            // The last page is (Count - 1) / 8 in integer division: 17 rows give pages 0 to 2, so
            // the button goes offscreen on page 2; 16 rows make page 1 the last.
            if (LookPageNum != (EvidenceList.Count - 1) / PageEvidenceCount)
            {
                return new VFPosition(218, 3, 0);
            }
            return ScreenUtil.OffscreenPosition;
        };
        return builder;
    }
    /// <summary>
    /// Disables dragging again half a second after a page turn.
    /// </summary>
    private static IEnumerator LockScrollView()
    {
        yield return new WaitForSeconds(0.5f);
        ScrollObject.GetComponent<UIScrollView>().enabled = false;
    }
    private static IVFPanelBuilder CreateEvidenceScrollViewPanel()
    {
        // margin is the fit width minus one page, so Width below works out to UpdatePagePositionX
        // (360) and the view shows one page at a time.
        var margin = (int)(VFDisplayFitType.FitWidth.Right - VFDisplayFitType.FitWidth.Left - UpdatePagePositionX);
        var builder = new VFScrollViewBuilder(null);
        builder.NameAndDepth = PanelDepth.EvidenceBoxScrollView;
        builder.Height = 188;
        builder.Position = new VFPosition(0, -160, 0);
        builder.Width = (int)(VFDisplayFitType.FitWidth.Right - VFDisplayFitType.FitWidth.Left) - margin;
        builder.Movement = UIScrollView.Movement.Horizontal;
        builder.DisableDragIfFits = false;
        builder.DragEffect = UIScrollView.DragEffect.Momentum;
        builder.Children.AddRange(CreateEvidenceBuilderList());
        builder.Children.Add(CreateEvidenceSelectFrameBuilder());
        builder.AddSetting += (GameObject gameObject) =>
        {
            ScrollObject = gameObject;
        };
        // While a page turn runs, each call moves CurrentOffset by OffsetDiff and returns it; once
        // JudgeOffset reports the target passed, the status returns to Center and the exact target
        // is returned. Example going right from page 0: 20, 40 and on to 360, then 380 passes 360,
        // so 360 is returned and later calls return null.
        builder.UpdateOffset += () =>
        {
            if (OffsetChangeStatus != Status.Center)
            {
                CurrentOffset += OffsetDiff;
                if (JudgeOffset())
                {
                    OffsetChangeStatus = Status.Center;
                    return new Vector2(TargetOffset, 0);
                }
                return new Vector2(CurrentOffset, 0);
            }
            return null;
        };
        return builder;
    }
    /// <summary>
    /// Strict comparison: reaching the target exactly does not end the turn; the next step
    /// overshoots and UpdateOffset snaps back to the target.
    /// </summary>
    private static bool JudgeOffset()
    {
        if (OffsetChangeStatus == Status.Left)
        {
            return CurrentOffset < TargetOffset;
        }
        if (OffsetChangeStatus == Status.Right)
        {
            return CurrentOffset > TargetOffset;
        }
        return false;
    }
    /// <summary>
    /// Icon for one row, placed by its 1-based sort_number. Unselectable rows use the default icon
    /// and a grey tint, but their click handler still runs, so their info can be viewed.
    /// </summary>
    private static IVFGameObjectBuilder CreateSmallIconButtonBuilder(int evidenceId, IVFTexture smallIcon, IVFTexture defaultSmallIcon, int sort_number, bool select)
    {
        var positionX = StartPositionX;
        float PageIndexNum = 0;
        // Integer division happens before the float store: sort_number 10 gives page 1, so
        // positionX = -140 + 360 = 220.
        PageIndexNum = (sort_number - 1) / PageEvidenceCount;
        positionX += UpdatePagePositionX * PageIndexNum;
        var builder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.SmallIcon,
            SE = ResourceSE.SE_01
        };
        if (select)
        {
            builder.Texture = smallIcon;
        }
        else
        {
            builder.Texture = defaultSmallIcon;
        }
        builder.AddSetting += (GameObject gameObject) =>
        {
            var b = gameObject.GetComponent<UIButton>();
            if (!select)
            {
                b.hover = Color.grey;
                b.pressed = Color.grey;
                b.defaultColor = Color.grey;
            }
        };
        builder.Children.Add(CreateNoSelectIconBuilder());
        builder.LocalPosition = IconPositionCalc(sort_number, positionX);
        // Points the shared look state at this icon and requests an info rebuild; the frame
        // follows through LookPosition.
        builder.OnClick += () =>
        {
            LookEvidenceId = evidenceId;
            LookIndexNum = sort_number - 1;
            LookPageNum = (int)PageIndexNum;
            LookPosition = builder.LocalPosition;
            NextInfoPanel = CreateEvidenceInfoBuilder();
        };
        return builder;
    }
    /// <summary>
    /// Maps a 1-based number to its slot: the zero-based index divided by 4 picks the row by
    /// parity, and the column comes from the index within the page. Example: 6 gives index 5, odd
    /// row, x = -140 + 90 * 1 = -50, y = -45; 13 gives index 12, odd row, (12 - 4) % 8 = 0, so x is
    /// page 1's start, 220.
    /// </summary>
    private static VFPosition IconPositionCalc(int indexNum, float startPosX)
    {
        indexNum -= 1;
        if (((indexNum / RowEvidenceCount) % 2) == 0)
        {
            var pos = new VFPosition(startPosX + (UpdateEvidencePositionX * (indexNum % PageEvidenceCount)), UpperPositoinY, 0);
            return pos;
        }
        else if (((indexNum / RowEvidenceCount) % 2) == 1)
        {
            var pos = new VFPosition(startPosX + (UpdateEvidencePositionX * ((indexNum - RowEvidenceCount) % PageEvidenceCount)), LowerPositoinY, 0);
            return pos;
        }
        // Reached only for negative indexes whose row parity is -1, such as sort_number -4.
        return null;
    }
    private static IVFGameObjectBuilder CreateNoSelectIconBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.NoSelectIcon,
            Width = 84,
            Height = 84
        };
    }
    private static IVFGameObjectBuilder CreateEvidenceSelectFrameBuilder()
    {
        var builder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.EvidenceSelectFrame,
            Sprite = EvidenceBoxAtlas.EvidenceSelectFrame,
            Height = 84,
            Width = 84,
            LocalPosition = new VFPosition(StartPositionX, UpperPositoinY, 0)
        };
        // Re-reads LookPosition on each update, so icon clicks and page turns move the frame.
        builder.UpdatePosition += () => LookPosition;
        return builder;
    }
    private static IVFGameObjectBuilder CreateStoryBackButtonBuilder()
    {
        var builder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.StoryBackButton,
            Sprite = EvidenceBoxAtlas.StoryBackButton,
            Position = new VFPosition(1.5f, -298.5f, 0),
        };
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        // Closes the viewing screen and restores the footer buttons.
        builder.OnClick += () =>
        {
            IsDestroy = true;
            IsDisplay = false;
            FooterBuildHelper.RevertFooterButtonsState();
        };
        builder.SE = ResourceSE.SE_02;
        return builder;
    }
    private static IVFGameObjectBuilder CreateSelectButtonBuilder()
    {
        var builder = new VFButtonBuilder(null);
        builder.NameAndDepth = Depth.SelectButton;
        // These three seasons get an alternative sprite; position and behaviour stay the same.
        if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo
         || SessionManager.Story.SeasonId == SeasonId.DoubtThree
         || SessionManager.Story.SeasonId == SeasonId.Event)
        {
            builder.Sprite = EvidenceBoxAtlas.DoubtTwoSelectButton;
        }
        else
        {
            builder.Sprite = EvidenceBoxAtlas.SelectButton;
        }
        builder.Position = new VFPosition(1.5f, -298.5f, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (GameObject gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            IsDestroy = true;
            IsDisplay = false;
            // The id is read by LookIndexNum; only a positive id is written as the story choice,
            // and the story continues either way.
            LookEvidenceId = EvidenceIdList[LookIndexNum];
            if (0 < LookEvidenceId)
            {
                SessionManager.Story.ChoiceNumber = LookEvidenceId;
            }
            LookEvidenceId = 0;
            StoryManager.ContinueStory(null);
        };
        // The button is enabled only while the viewed evidence is selectable.
        builder.IsEnabled += () => EvidenceList[LookIndexNum].Select;
        return builder;
    }
}
