/*
 * Builds and animates the my page's slide-in menu. Create resets the row position and builds a
 * panel holding a background with eight item buttons and a full-body mask button, then sets
 * Waiting. Show and Hide only change the shared Status. The background's UpdatePosition delegate
 * reads Status, moves the shared Position and switches to Apparent or Waiting at each end. Each
 * item's action opens a popup or moves to a scene, then calls CloseMenu. Create must run before
 * Show, because it sets Position and the waiting X.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class MyPageMenuBuildHelper
{
    /// <summary>
    /// These hold the game objects built for the news and change-route items. The builders'
    /// AddSetting callbacks assign them so other code can reach them, and they are null before
    /// those callbacks run.
    /// </summary>
    public static GameObject NewsMenuBase;
    public static GameObject ChangeRouteMenuBase;
    /// <summary>
    /// Shared local position of the menu background. It is created in CreateMenuBackgroundBuilder,
    /// its X is snapped by Show, and the update delegate steps it and returns it.
    /// </summary>
    private static VFPosition Position;

    public enum Depth
    {
        Mask,
        Background,
        MenuBase,
        ItemParts,
        ItemLabel,
        Logo,
    }

    /// <summary>
    /// メニューのステータス
    /// </summary>
    public enum MyPageMenuStatus
    {
        Waiting,
        SlideIn,
        Apparent,
        SlideOut,
    }

    /// <summary>
    /// メニューのステータス
    /// </summary>
    public static MyPageMenuStatus Status { get; set; }

    /// <summary>
    /// The mask button's IsEnabled callback reads this. It is set true on each SlideIn update and
    /// false on each SlideOut update, so the mask stays on while Apparent and off while Waiting.
    /// </summary>
    public static bool IsMaskEnabled { get; set; }

    private static float WaitingPositionX;
    private static float DisplayPositionX = -121;

    /// <summary>
    /// Local units per second, scaled by Time.deltaTime. The 249-unit trip from -370 to -121 takes
    /// about a quarter of a second.
    /// </summary>
    private const float SlideSpeed = 1000;
    private const int MenuBaseWidth = 239;
    private const int MenuBaseHeight = 59;
    private const float PositionDefaultZero = 0;

    /// <summary>
    /// Y of the next item button. Each parts builder places its button here, then lowers the value
    /// by 57.4, so the eight buttons sit at 0, -57.4, -114.8 and so on down to -401.8.
    /// </summary>
    private static float CurrentItemPartsPosiyionY;

    /// <summary>
    /// 生成する
    /// </summary>
    public static void Create()
    {
        // This reset is needed on a rebuild: without it, new rows would continue below wherever
        // the last build or close left off.
        CurrentItemPartsPosiyionY = PositionDefaultZero;
        CreateBackgroundPanel().Create();
        Status = MyPageMenuStatus.Waiting;
    }
    /// <summary>
    /// 表示
    /// </summary>
    public static void Show()
    {
        // Snapping to the waiting X makes every slide start from the same point, even if Show
        // interrupts a slide-out halfway.
        Position.X = WaitingPositionX;
        Status = MyPageMenuStatus.SlideIn;
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public static void Hide()
    {
        // The update delegate does the actual slide back and turns the mask off.
        Status = MyPageMenuStatus.SlideOut;
    }

    /// <summary>
    /// メニューパネル作成
    /// </summary>
    private static IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.MyPageSlideMenu,
            Children =
            {
                CreateMenuBackgroundBuilder(),
                CreateMaskBuilder(),
            }
        };
    }

    /// <summary>
    /// 背景構築
    /// </summary>
    private static IVFGameObjectBuilder CreateMenuBackgroundBuilder()
    {
        // The waiting X is derived here from the constants: -121 - 239 - 10 = -370. That is the
        // width of the menu base plus a 10 margin to the left of the display X.
        WaitingPositionX = DisplayPositionX - MenuBaseWidth - 10;
        // The background holds the item buttons as children, so this Y of 326 is the top row's
        // position, and rows stack downward from it.
        Position = new VFPosition(0, 326, 0);

        string reciveableCount = SessionManager.MyPage.StockReceivableCount.ToString();
        if (SessionManager.MyPage.StockReceivableCount > 5)
        {
            reciveableCount = "+5";
        }

        string missionCount = SessionManager.MyPage.ChallengeReceivableCount.ToString();
        if (SessionManager.Challenge.ChallengeAchievementCount > 5)
        {
            missionCount = "+5";
        }

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.LocalPosition = Position;
        // Children are added in display order. Each parts builder reads and lowers the shared row
        // Y, so reordering these calls reorders the buttons on screen.
        builder.Children.Add(CreateNewsPartsBuilder(NewsAction, MyPageMenuAtlas.NewsIcon, Message.MyPageMenuNews));
        builder.Children.Add(CreateRecieveCountPartsBuilder(PresentBoxAction, MyPageMenuAtlas.PresentBoxIcon, reciveableCount));
        builder.Children.Add(CreateItemPartsBuilder(StatusAction, MyPageMenuAtlas.StatusIcon, Message.MyPageMenuStatus));
        builder.Children.Add(CreateItemPartsBuilder(StoryMapAction, MyPageMenuAtlas.StoryMapIcon, Message.MyPageMenuStoryMap));
        builder.Children.Add(CreateChangeRouteActionPartsBuilder(ChangeRouteAction, MyPageMenuAtlas.ChangeRouteIcon, Message.MyPageMenuChangeRoute));
        builder.Children.Add(CreateItemPartsBuilder(ZukanAction, MyPageMenuAtlas.ZukanIcon, Message.MyPageMenuZukan));
        builder.Children.Add(CreateMissionCountPartsBuilder(MissionAction, MyPageMenuAtlas.MissionIcon, missionCount));
        builder.Children.Add(CreateItemPartsBuilder(HelpAction, MyPageMenuAtlas.HelpIcon, Message.MyPageMenuHelp));

        // Each call applies the current Status and returns Position. SlideIn adds deltaTime * 1000
        // until X reaches -121, then clamps there and switches to Apparent; at 60 fps that is
        // about 16.7 per call, roughly 15 calls from -370. SlideOut subtracts the same step until
        // X is at or left of -370, then switches to Waiting, and Waiting snaps X back to -370.
        // Apparent falls into the default case and leaves X unchanged.
        builder.UpdatePosition += () =>
        {
            switch (Status)
            {
                case MyPageMenuStatus.SlideIn:
                    if (Position.X < DisplayPositionX)
                    {
                        Position.X += Time.deltaTime * SlideSpeed;
                    }
                    else
                    {
                        Position.X = DisplayPositionX;
                        Status = MyPageMenuStatus.Apparent;

                        //TA00：ストーリーマップ升アニメーション開始
                        if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA00)
                        {
                            MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00Arrow1_2);
                        }
                    }
                    // This is set on every SlideIn call, including the one that reaches Apparent,
                    // so the mask is already on when the menu is open.
                    IsMaskEnabled = true;
                    break;
                case MyPageMenuStatus.SlideOut:
                    if (WaitingPositionX < Position.X)
                    {
                        Position.X -= Time.deltaTime * SlideSpeed;
                    }
                    else
                    {
                        Status = MyPageMenuStatus.Waiting;
                    }
                    IsMaskEnabled = false;
                    break;
                case MyPageMenuStatus.Waiting:
                    Position.X = WaitingPositionX;
                    break;
                default:
                    break;
            }
            return Position;
        };

        return builder;
    }

    /// <summary>
    /// Builds the standard item: a 239 x 59 button on the menu background sprite at the current row
    /// Y, with an icon-and-label child. MoveNextPosition runs after the position has been read, so
    /// the next item lands 57.4 lower. Because 57.4 is less than the 59 height, neighbouring
    /// buttons overlap by 1.6.
    /// </summary>
    private static IVFGameObjectBuilder CreateItemPartsBuilder(Action clickAction, IVFSprite sprite, IVFMessage message)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = MyPageMenuBuildHelper.Depth.MenuBase;
        builder.LocalPosition = new VFPosition(PositionDefaultZero, CurrentItemPartsPosiyionY, PositionDefaultZero);
        builder.Width = MenuBaseWidth;
        builder.Height = MenuBaseHeight;
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Sprite = MyPageMenuAtlas.Background;
        builder.OnClick += clickAction;
        MoveNextPosition();

        builder.Children.Add(CreateItemIconBuilder(sprite, message));

        return builder;
    }

    /// <summary>
    /// Same as the standard item, but AddSetting also stores the built game object in NewsMenuBase.
    /// </summary>
    private static IVFGameObjectBuilder CreateNewsPartsBuilder(Action clickAction, IVFSprite sprite, IVFMessage message)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = MyPageMenuBuildHelper.Depth.MenuBase;
        builder.LocalPosition = new VFPosition(PositionDefaultZero, CurrentItemPartsPosiyionY, PositionDefaultZero);
        builder.Width = MenuBaseWidth;
        builder.Height = MenuBaseHeight;
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Sprite = MyPageMenuAtlas.Background;
        builder.OnClick += clickAction;
        MoveNextPosition();

        builder.Children.Add(CreateItemIconBuilder(sprite, message));
        builder.AddSetting += delegate(GameObject gameObject) { NewsMenuBase = gameObject; };

        return builder;
    }
    /// <summary>
    /// Same row layout, but the child label's text follows the live receivable stock count.
    /// </summary>
    private static IVFGameObjectBuilder CreateRecieveCountPartsBuilder(Action clickAction, IVFSprite sprite, string stockCount)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = MyPageMenuBuildHelper.Depth.MenuBase;
        builder.LocalPosition = new VFPosition(PositionDefaultZero, CurrentItemPartsPosiyionY, PositionDefaultZero);
        builder.Width = MenuBaseWidth;
        builder.Height = MenuBaseHeight;
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Sprite = MyPageMenuAtlas.Background;
        builder.OnClick += clickAction;
        MoveNextPosition();

        builder.Children.Add(CreatePresentBoxButtonBuilder(sprite, stockCount));

        return builder;
    }

    /// <summary>
    /// Same row layout, but the child label's text follows the live receivable challenge count.
    /// </summary>
    private static IVFGameObjectBuilder CreateMissionCountPartsBuilder(Action clickAction, IVFSprite sprite, string missionCount)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = MyPageMenuBuildHelper.Depth.MenuBase;
        builder.LocalPosition = new VFPosition(PositionDefaultZero, CurrentItemPartsPosiyionY, PositionDefaultZero);
        builder.Width = MenuBaseWidth;
        builder.Height = MenuBaseHeight;
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Sprite = MyPageMenuAtlas.Background;
        builder.OnClick += clickAction;
        MoveNextPosition();

        builder.Children.Add(CreateMissionButtonBuilder(sprite, missionCount));

        return builder;
    }

    /// <summary>
    /// Same as the standard item, but AddSetting also stores the built game object in
    /// ChangeRouteMenuBase.
    /// </summary>
    private static IVFGameObjectBuilder CreateChangeRouteActionPartsBuilder(Action clickAction, IVFSprite sprite, IVFMessage message)
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = MyPageMenuBuildHelper.Depth.MenuBase;
        builder.LocalPosition = new VFPosition(PositionDefaultZero, CurrentItemPartsPosiyionY, PositionDefaultZero);
        builder.Width = MenuBaseWidth;
        builder.Height = MenuBaseHeight;
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Sprite = MyPageMenuAtlas.Background;
        builder.OnClick += clickAction;
        MoveNextPosition();

        builder.Children.Add(CreateItemIconBuilder(sprite, message));
        builder.AddSetting += delegate(GameObject gameObject) { ChangeRouteMenuBase = gameObject; };

        return builder;
    }

    /// <summary>
    /// 項目間の位置を移動する
    /// </summary>
    private static void MoveNextPosition()
    {
        // The row pitch is 57.4. Rows run downward, so Y decreases with each item.
        CurrentItemPartsPosiyionY -= 57.4f;
    }

    /// <summary>
    /// 項目ビルダー作成
    /// </summary>
    /// <param name="sprite">項目ビルダーアイコンスプライト</param>
    /// <param name="message">項目ビルダーメッセージ</param>
    private static IVFGameObjectBuilder CreateItemIconBuilder(IVFSprite sprite, IVFMessage message)
    {
        // The icon sits at x -90 inside the 239-wide button, and its label sits a further 105 to
        // the right of the icon.
        return new VFGameObjectBuilder
        {
            NameAndDepth = MyPageMenuBuildHelper.Depth.ItemParts,
            Sprite = sprite,
            LocalPosition = new VFPosition(-90, 0, 0),
            Children =
            {
                CreateLabelBuilder(message)
            }
        };
    }

    private static IVFGameObjectBuilder CreatePresentBoxButtonBuilder(IVFSprite sprite, string stockCount)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = MyPageMenuBuildHelper.Depth.ItemParts,
            Sprite = sprite,
            LocalPosition = new VFPosition(-90, 0, 0),
            Children =
            {
                CreatePresentBoxLabelBuilder(stockCount)
            }
        };
    }

    private static IVFGameObjectBuilder CreateMissionButtonBuilder(IVFSprite sprite, string missionCount)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = MyPageMenuBuildHelper.Depth.ItemParts,
            Sprite = sprite,
            LocalPosition = new VFPosition(-90, 0, 0),
            Children =
            {
                CreateMissionLabelBuilder(missionCount)
            }
        };
    }

    /// <summary>
    /// Fixed-text label, 148 x 40, on one left-aligned line. Text that is too long shrinks to fit
    /// instead of wrapping.
    /// </summary>
    private static IVFGameObjectBuilder CreateLabelBuilder(IVFMessage message)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = MyPageMenuBuildHelper.Depth.ItemLabel,
            Message = message,
            LocalPosition = new VFPosition(105, -3.5f, 0),
            Font = ResourceFont.MainFont,
            FontSize = 20,
            FontColor = Color.black,
            Width = 148,
            Height = 40,
            Alignment = NGUIText.Alignment.Left,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
    }

    private static IVFGameObjectBuilder CreatePresentBoxLabelBuilder(string stockCount)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = MyPageMenuBuildHelper.Depth.ItemLabel;

        // The text is rebuilt from the session each time UpdateText is invoked. With 3 receivable
        // items, the count template is formatted with 3; with 0 or fewer, the plain present box
        // message is shown.
        builder.UpdateText += () =>
        {
            if (SessionManager.MyPage.StockReceivableCount > 0)
            {
                return new VFMessage(string.Format(Message.MyPageMenuPresentBoxStockCount.Message, SessionManager.MyPage.StockReceivableCount));
            }
            else
            {
                return Message.MyPageMenuPresentBox;
            }
        };
        builder.LocalPosition = new VFPosition(105, -3.5f, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.FontColor = Color.black;
        builder.Width = 148;
        builder.Height = 40;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        return builder;
    }

    private static IVFGameObjectBuilder CreateMissionLabelBuilder(string missionCount)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = MyPageMenuBuildHelper.Depth.ItemLabel;

        // Follows the same rule as the present box label: a positive receivable challenge count
        // fills the count template, otherwise the plain mission message is shown.
        builder.UpdateText += () =>
        {
            if (SessionManager.MyPage.ChallengeReceivableCount > 0)
            {
                return new VFMessage(string.Format(Message.MypageMenuMissionClearCount.Message, SessionManager.MyPage.ChallengeReceivableCount));
            }
            else
            {
                return Message.MypageMenuMission;
            }
        };
        builder.LocalPosition = new VFPosition(105, -3.5f, 0);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.FontColor = Color.black;
        builder.Width = 148;
        builder.Height = 40;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        return builder;
    }

    /// <summary>
    /// マスクを作成
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Starts disabled, so the mask stays off until the first slide-in turns it on.
        IsMaskEnabled = false;
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Mask;
        // Covers the body area across the full display width. The sizes are cast to int, so any
        // fraction is dropped.
        builder.LocalPosition = ScreenUtil.BodyAreaPosition;
        builder.Height = (int)ScreenUtil.BodyAreaHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.IsEnabled = () => IsMaskEnabled;
        // A click, or a leftward flick past the threshold of 20, starts the slide-out. Flicks to
        // the right are detected but change nothing.
        builder.OnClick += delegate { Status = MyPageMenuStatus.SlideOut; };
        builder.OnFlick += delegate(VFFlickDirection direction)
        {
            if (direction == VFFlickDirection.Left)
            {
                Status = MyPageMenuStatus.SlideOut;
            }
        };
        builder.FlickType = VFFlickType.LeftRight;
        builder.FlickThreshold = 20;
        return builder;
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    private static void CloseMenu()
    {
        // The row Y is reset here too, so items built next start again at 0.
        Status = MyPageMenuStatus.SlideOut;
        CurrentItemPartsPosiyionY = PositionDefaultZero;
    }

    #region action

    /// <summary>
    /// Marks the current one-time badge as shown before the news view opens. These static action
    /// fields are set by C# static initialization before CreateMenuBackgroundBuilder first passes
    /// them to the builders.
    /// </summary>
    private static Action NewsAction = () =>
    {
        MyPagePrefs.SaveShowedBadgeId(SessionManager.MyPage.OneTimeBadgeId);
        NewsBuildHelper.Create();
        CloseMenu();
    };

    /// <summary>
    /// During the TA00 registration step, the tutorial moves to its popup stage once the receive
    /// box has opened.
    /// </summary>
    private static Action PresentBoxAction = () =>
    {
        ReceiveBoxBuildHelper.Create();
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA00)
        {
            MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00Popup2_1);
        }
        CloseMenu();
    };

    /// <summary>
    /// Picks the status popup by story season. DoubtPart and any season not listed here share the
    /// default popup.
    /// </summary>
    private static Action StatusAction = () =>
    {
        if (SessionManager.Story.SeasonId == SeasonId.DoubtPart)
        {
            StatusPopupBuildHelper.Create();
        }
        else if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            DoubtTwoStatusPopupBuildHelper.Create();
        }
        else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            DoubtThreeStatusPopupBuildHelper.Create();
        }
        else
        {
            StatusPopupBuildHelper.Create();
        }

        CloseMenu();
    };

    /// <summary>
    /// The story-map session is set to DoubtPart with episode type 0, whatever the current season.
    /// The target scene is then chosen by story season, in the same way as in StatusAction.
    /// </summary>
    private static Action StoryMapAction = () =>
    {
        SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
        SessionManager.StoryMap.EpisodeTypeId = 0;

        if (SessionManager.Story.SeasonId == SeasonId.DoubtPart)
        {
            Scene.StoryMap.Move();
        }
        else if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
        {
            Scene.DoubtTwoStoryMap.Move();
        }
        else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
            Scene.DoubtThreeStoryMap.Move();
        }
        else
        {
            Scene.StoryMap.Move();
        }

        CloseMenu();
    };

    //変更メニュー
    private static Action ChangeRouteAction = () =>
    {
        // Like every item action, this starts its scene move or popup and then closes the menu.
        Scene.SelectDoubt.Move();
        CloseMenu();
    };

    private static Action ZukanAction = () =>
    {
        Scene.OtokoZukan.Move();
        CloseMenu();
    };

    /// <summary>
    /// Shares the present box action's tutorial step when the user is at TA00.
    /// </summary>
    private static Action MissionAction = () =>
    {
        ChallengePopupBuildHelper.CreatePopup();
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA00)
        {
            MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00Popup2_1);
        }
        CloseMenu();
    };

    private static Action HelpAction = () =>
    {
        // Moves to the help-and-settings scene, then closes the menu.
        Scene.HelpAndSetting.Move();
        CloseMenu();
    };

    #endregion
}
