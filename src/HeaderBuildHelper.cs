/*
 * Builds the top header panel used on several screens and keeps its state in static fields shared
 * by every build. One of three public entry points picks which buttons to include.
 * CreateCommonHeader then makes a background object whose setup delegate attaches icons, buttons,
 * five empty gauge slots and an update-parts group holding the labels and filled gauges. Hide and
 * Show only change Status, and the background's UpdatePosition delegate moves the shared Position
 * between the shown and hidden heights. Update rebuilds the update-parts group under the stored
 * background, so counts and names are read again from the session.
 */
using LANNEZO.Core;
using UnityEngine;

public static class HeaderBuildHelper
{
    /// <summary>
    /// Horizontal step between gauge slots. Slot i sits at x = -98 + i × 17, so slots 0 to 4 land
    /// at -98, -81, -64, -47 and -30.
    /// </summary>
    private const int GageInterval = 17;
    private const float PositionDefaultZero = 0f;
    /// <summary>
    /// Units per second, scaled by Time.deltaTime while sliding. A header 80 high would take about
    /// 0.62 seconds to slide fully out.
    /// </summary>
    private const float SlideSpeed = 130f;
    /// <summary>
    /// One instance is shared with the UpdatePosition delegate, which changes its Y and returns it
    /// on every call. Each CreateCommonHeader replaces it.
    /// </summary>
    private static VFPosition Position;
    private static float DisplayPositionY;
    private static float WaitingPositionY;
    /// <summary>
    /// Polled by the IsDestroy of each update-parts group. Update sets it to true so the current
    /// group is removed, and AfterDestroy clears it again.
    /// </summary>
    private static bool IsUpdatePartsDestroy;

    /// <summary>
    /// Holds the background object captured during setup. Update builds under it, so before any
    /// header has been set up Update passes null to Create.
    /// </summary>
    private static GameObject ParentGameObject;

    /// <summary>
    /// Set only by CreateMypageHeaderPanel and read when the status button is built, which happens
    /// only on the my-page path.
    /// </summary>
    private static MyPageDto MyPageDto;

    /// <summary>
    /// Both flags are read inside the background's setup delegate, so they must be set before that
    /// object is created. Each entry point sets both.
    /// </summary>
    private static bool ShopButtonCreate = true;

    private static bool StatusButtonCreate = true;

    /// <summary>
    /// Read through IsEnabled lambdas at the moment a button asks, and reset to true by every
    /// CreateCommonHeader.
    /// </summary>
    public static bool IsShopButtonEnabled { get; set; }
    public static bool IsStatusButtonEnabled { get; set; }

    private static HeaderStatus Status { get; set; }

    /// <summary>
    /// Member order gives the values 0 to 11, which are passed through NameAndDepth. The blue gauge
    /// overrides its depth to 8, one above GageOn's 7.
    /// </summary>
    public enum Depth
    {
        Background,
        GageOff,
        ValueBase,
        Ticket,
        Coin,
        Button,
        UpdateParts,
        GageOn,
        PlayerNameLabel,
        NowPlayEpisodeLabel,
        TicketNumLabel,
        CoinNumLabel,
    }

    /// <summary>
    /// Apparent and Waiting are resting states. SlideOut and SlideIn move the header and end in
    /// Waiting and Apparent respectively.
    /// </summary>
    private enum HeaderStatus
    {
        Apparent,
        SlideOut,
        Waiting,
        SlideIn,
    }

    /// <summary>
    /// Story variant with neither the shop nor the status button. Status is set to Apparent so the
    /// new header starts in place without sliding.
    /// </summary>
    public static IVFPanelBuilder CreateStoryHeaderPanel()
    {
        IsUpdatePartsDestroy = false;
        ShopButtonCreate = false;
        StatusButtonCreate = false;

        VFPanelBuilder builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.Header;
        builder.Children.Add(CreateCommonHeader());

        Status = HeaderStatus.Apparent;

        return builder;
    }

    /// <summary>
    /// Common variant with the shop button only.
    /// </summary>
    public static IVFPanelBuilder CreateCommonHeaderPanel()
    {
        IsUpdatePartsDestroy = false;
        ShopButtonCreate = true;
        StatusButtonCreate = false;

        VFPanelBuilder builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.Header;
        builder.Children.Add(CreateCommonHeader());

        Status = HeaderStatus.Apparent;

        return builder;
    }

    /// <summary>
    /// マイページヘッダーを作成する
    /// </summary>
    /// <param name="dto"></param>
    /// <returns></returns>
    public static IVFPanelBuilder CreateMypageHeaderPanel(MyPageDto dto)
    {
        // My-page variant with both buttons. The dto is stored before the build so the status
        // button's badge check can read it when the header is set up.
        IsUpdatePartsDestroy = false;
        ShopButtonCreate = true;
        StatusButtonCreate = true;

        MyPageDto = dto;

        VFPanelBuilder builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.Header;
        builder.Children.Add(CreateCommonHeader());

        Status = HeaderStatus.Apparent;

        return builder;
    }

    /// <summary>
    /// Only starts the slide; the UpdatePosition delegate does the moving. Calling this while
    /// Waiting leaves the header where it is, because Y already equals the waiting height.
    /// </summary>
    public static void Hide()
    {
        Status = HeaderStatus.SlideOut;
    }

    /// <summary>
    /// If the header is already Apparent, the next UpdatePosition finds Y not above the display
    /// height and sets Apparent again without moving it.
    /// </summary>
    public static void Show()
    {
        Status = HeaderStatus.SlideIn;
    }

    public static void Update()
    {
        // Raising the flag makes the existing group's IsDestroy report true. A fresh group is then
        // built from the current session values under the stored background.
        IsUpdatePartsDestroy = true;
        CreateUpdatePartsBuilder().Create(ParentGameObject);
    }

    private static IVFGameObjectBuilder CreateCommonHeader()
    {
        IsShopButtonEnabled = true;
        IsStatusButtonEnabled = true;

        // The header's centre sits half its height below the display top, so its top edge meets
        // that line, and the waiting height is one header height higher. For example, a top of 480
        // and a height of 80 give 440 when shown and 520 when hidden.
        DisplayPositionY = (ScreenUtil.DisplayTop - ScreenUtil.HeaderHeight/2);
        WaitingPositionY = DisplayPositionY + ScreenUtil.HeaderHeight;
        Position = new VFPosition(PositionDefaultZero, DisplayPositionY);

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        // Season-two stories use a texture instead of the atlas sprite. It is sliced with a border
        // of 69 on x and z, so only its middle part stretches to the display width.
        if (SessionManager.Story.IsDoubtTwoSeason)
        {
            //SEASON2
            builder.Texture = HeaderTexture.DoubtTwoHeaderBg;
            builder.AddSetting += delegate(GameObject gameObject)
            {
                UITexture texture = gameObject.GetComponent<UITexture>();
                texture.type = UIBasicSprite.Type.Sliced;
                texture.border = new UnityEngine.Vector4(69.0f,0,69,0);
            };
        }
        else
        {
            builder.Sprite = HeaderAtlas.HeaderBackground;
            builder.SpriteType = UIBasicSprite.Type.Sliced;
        }
        builder.Height = (int)ScreenUtil.HeaderHeight;
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Position = Position;
        // Runs when the background object is set up and attaches the children in this order. The
        // two value bases have widths 63 and 87, matching the ticket and coin labels that sit over
        // them.
        builder.AddSetting += delegate(GameObject gameObject)
                              {
                                  ParentGameObject = gameObject;
                                  CreateTicketBuilder().Create(gameObject);
                                  CreateCoinBuilder().Create(gameObject);
                                  if (ShopButtonCreate)
                                  {
                                      CreateShopButtonBuilder().Create(gameObject);
                                  }

                                  // The five empty slots are always drawn; filled gauges from the
                                  // update-parts group are placed over them.
                                  for (int i = 0; i < 5; i++)
                                  {
                                      CreateGageOffBuilder(i).Create(gameObject);
                                  }

                                  if (StatusButtonCreate)
                                  {
                                      CreateStatusButtonBuilder().Create(gameObject);
                                  }
                                                           
                                  CreateValueBaseBuilder(new VFPosition(12, -15), 63).Create(gameObject);
                                  CreateValueBaseBuilder(new VFPosition(118, -15), 87).Create(gameObject);                                  
                                  CreateUpdatePartsBuilder().Create(gameObject);
                              };
        // Each call moves Y by deltaTime × SlideSpeed toward the target, clamps it on the call
        // that reaches or passes the target, then switches state. In Apparent and Waiting the
        // delegate returns Position unchanged.
        builder.UpdatePosition = delegate
                                 {
                                     switch (Status)
                                     {
                                         case HeaderStatus.SlideOut:
                                             // Moving up can overshoot by up to one step before
                                             // the else branch clamps Y to the waiting height.
                                             if (Position.Y < WaitingPositionY)
                                             {
                                                 Position.Y += Time.deltaTime * SlideSpeed;
                                             }
                                             else
                                             {
                                                 Position.Y = WaitingPositionY;
                                                 Status = HeaderStatus.Waiting;
                                             }
                                             break;
                                         case HeaderStatus.SlideIn:
                                             if (DisplayPositionY < Position.Y)
                                             {
                                                 Position.Y -= Time.deltaTime * SlideSpeed;
                                             }
                                             else
                                             {
                                                 Position.Y = DisplayPositionY;
                                                 Status = HeaderStatus.Apparent;
                                             }
                                             break;
                                     }

                                     return Position;
                                 };
        return builder;
    }

    private static IVFGameObjectBuilder CreateTicketBuilder()
    {
        return new VFGameObjectBuilder { NameAndDepth = Depth.Ticket, Sprite = HeaderAtlas.Ticket, Position = new VFPosition(-135, -16), };
    }

    private static IVFGameObjectBuilder CreateCoinBuilder()
    {
        return new VFGameObjectBuilder { NameAndDepth = Depth.Coin, Sprite = HeaderAtlas.Coin, Position = new VFPosition(61, -16), };
    }

    /// <summary>
    /// Indexes 0 to 4 fill the normal slots. From 5 up, the blue sprite is used, the index is
    /// shifted back by 5 so the sixth gauge covers slot 0, and depth 8 draws it above the normal
    /// fills. For example, 7 gauges give five normal fills plus blue ones at x -98 and -81.
    /// </summary>
    private static IVFGameObjectBuilder CreateGageOnBuilder(int gageCount)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.GageOn;

        if (gageCount < 5)
        {
            builder.Sprite = HeaderAtlas.GagetOn;
        }
        else
        {
            // 6つ目以降のスタミナは青色表示に変更
            builder.Sprite = HeaderAtlas.GagetBlue;
            builder.Width = 16;
            builder.Height = 21;
            gageCount -= 5;
            builder.Depth = 8;
        }

        builder.LocalPosition = new VFPosition(-98 + gageCount * GageInterval, -15);

        return builder;
    }

    private static IVFGameObjectBuilder CreateGageOffBuilder(int gageCount)
    {
        return new VFGameObjectBuilder { NameAndDepth = Depth.GageOff, Sprite = HeaderAtlas.GageOff, LocalPosition = new VFPosition(-98 + gageCount * GageInterval, -15), };
    }

    private static IVFGameObjectBuilder CreateValueBaseBuilder(VFPosition position, int width)
    {
        return new VFGameObjectBuilder
               {
                   NameAndDepth = Depth.ValueBase,
                   Sprite = HeaderAtlas.ValueBase,
                   SpriteType = UIBasicSprite.Type.Sliced,
                   Position = position,
                   Width = width,
               };
    }

    /// <summary>
    /// Groups everything that shows session values, placed at the parent's origin, so Update can
    /// replace it as one unit.
    /// </summary>
    private static IVFGameObjectBuilder CreateUpdatePartsBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.UpdateParts;
        builder.LocalPosition = new VFPosition(PositionDefaultZero, PositionDefaultZero);
        builder.Children.Add(CreateTicketNumLabelBuilder());
        builder.Children.Add(CreateCoinNumLabelBuilder());
        builder.Children.Add(CreatePlayerNameLabelBuilder());
        builder.Children.Add(CreateGageBuilder());
        builder.Children.Add(CreateNowPlayEpisodeLabelBuilder());
        // Every group built here shares this flag. AfterDestroy resets it so later Update calls
        // can raise it again.
        builder.IsDestroy += delegate { return IsUpdatePartsDestroy; };
        builder.AfterDestroy += delegate { IsUpdatePartsDestroy = false; };
        return builder;
    }

    private static IVFGameObjectBuilder CreateTicketNumLabelBuilder()
    {
        // The ticket count gets a + prefix and the coin label does not. Both single-line labels
        // shrink any text that does not fit.
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.TicketNumLabel,
                   Message = new VFMessage(StringUtil.AddBoldTags("+" + StringUtil.FormatNumber(SessionManager.UserStatus.TicketCount))),
                   Font = ResourceFont.MainFont,
                   FontSize = 15,
                   FontColor = Color.black,
                   Width = 63,
                   Height = 20,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 1,
                   Overflow = UILabel.Overflow.ShrinkContent,
                   LocalPosition = new VFPosition(12, -16)
               };
    }

    private static IVFGameObjectBuilder CreateCoinNumLabelBuilder()
    {
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.CoinNumLabel,
                   Message = new VFMessage(StringUtil.AddBoldTags(StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
                   Font = ResourceFont.MainFont,
                   FontSize = 15,
                   FontColor = Color.black,
                   Width = 87,
                   Height = 20,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 1,
                   Overflow = UILabel.Overflow.ShrinkContent,
                   LocalPosition = new VFPosition(117, -16)
               };
    }

    /// <summary>
    /// The gauge count is read from DailyFreeTicket when the setup delegate runs, not when this
    /// builder is made. A count of zero adds no children.
    /// </summary>
    private static IVFGameObjectBuilder CreateGageBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.GageOn;
        builder.AddSetting += delegate(GameObject gameObject)
                              {
                                  for (int i = 0; i < SessionManager.UserStatus.DailyFreeTicket; i++)
                                  {
                                      builder.Children.Add(CreateGageOnBuilder(i));
                                  }
                              };
        return builder;
    }

    private static IVFGameObjectBuilder CreatePlayerNameLabelBuilder()
    {
        var message = string.Empty;
        var bold = string.Empty;

        // The name is shown only when both parts are non-empty; otherwise the label gets empty
        // text. The bolded first name is passed as VFMessage's second argument.
        if (!string.IsNullOrEmpty(SessionManager.UserStatus.UserLastName) && !string.IsNullOrEmpty(SessionManager.UserStatus.UserFirstName))
        {
            message = StringUtil.AddBoldTags(SessionManager.UserStatus.UserLastName + SessionManager.UserStatus.UserFirstName + "さん");
            bold = StringUtil.AddBoldTags(SessionManager.UserStatus.UserFirstName);
        }

        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.PlayerNameLabel,
                   Message = new VFMessage(message, bold),
                   Font = ResourceFont.MainFont,
                   FontSize = 17,
                   FontColor = Color.white,
                   Width = 126,
                   Height = 20,
                   Alignment = NGUIText.Alignment.Left,
                   MaxLine = 1,
                   Overflow = UILabel.Overflow.ShrinkContent,
                   LocalPosition = new VFPosition(-98, 13)
               };
    }

    private static IVFGameObjectBuilder CreateNowPlayEpisodeLabelBuilder()
    {
        // A null episode name gives an empty label. Unlike the other labels, this one grows in
        // height instead of shrinking its text.
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.NowPlayEpisodeLabel,
                   Message = SessionManager.Story.EpisodeName != null ? new VFMessage(StringUtil.AddBoldTags(SessionManager.Story.EpisodeName)) : new VFMessage(string.Empty),
                   Font = ResourceFont.MainFont,
                   FontSize = 16,
                   FontColor = Color.white,
                   Width = 194,
                   Height = 20,
                   Alignment = NGUIText.Alignment.Left,
                   MaxLine = 1,
                   Overflow = UILabel.Overflow.ResizeHeight,
                   LocalPosition = new VFPosition(73, 13)
               };
    }

    private static IVFGameObjectBuilder CreateStatusButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HeaderAtlas.MenuButton;
        builder.Position = new VFPosition(-204, 2);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += delegate(GameObject gameObject)
                              {
                                  ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
                              };
        // Toggles the my-page menu: it opens from Waiting and closes from Apparent, and any other
        // menu state ignores the click. At tutorial step TA00 the tutorial number is advanced
        // before the menu opens.
        builder.OnClick += delegate
                           {
                               switch (MyPageMenuBuildHelper.Status)
                               {
                                   case MyPageMenuBuildHelper.MyPageMenuStatus.Waiting:
                                       if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA00)
                                       {
                                           MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TD00WaitTriggerArrow1);
                                       }
                                       MyPageMenuBuildHelper.Show();
                                       break;
                                   case MyPageMenuBuildHelper.MyPageMenuStatus.Apparent:
                                       MyPageMenuBuildHelper.Hide();
                                       break;
                               }
                           };
        builder.IsEnabled = () => IsStatusButtonEnabled;

        // At most one new icon is added, because each check that finds something returns or breaks
        // at once. The checks run in this order: receivable stock, the select popup not yet
        // disabled, then any badge not yet marked as shown.
        if (SessionManager.MyPage.StockReceivableCount != 0)
        {
            builder.Children.Add(CreateNewIconBuilder());
            return builder;
        }
        if (MyPagePrefs.DisableDoubtSelectPopup == false)
        {
            builder.Children.Add(CreateNewIconBuilder());
            return builder;
        }
        // MyPageDto is dereferenced here, so this relies on CreateMypageHeaderPanel having set it.
        if (MyPageDto.BadgeDtoList != null && MyPageDto.BadgeDtoList.Count != 0)
        {
            foreach (var badge in MyPageDto.BadgeDtoList)
            {
                if (MyPagePrefs.IsShowedBadgeId(badge.BadgeId)==false)
                {
                    builder.Children.Add(CreateNewIconBuilder());
                    break;
                }
            }
        }

        return builder;
    }

    private static IVFGameObjectBuilder CreateNewIconBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Button,
            Texture = new VFTexture("button_new_3.png", ResourceDirectory.MyPageTexture),
            Position = new VFPosition(-176, -3),

            Animation = new MypageAttentionBalloonAnimation(),
        };
    }

    private static IVFGameObjectBuilder CreateShopButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.Button;
        builder.Sprite = HeaderAtlas.ShopButton;
        builder.Position = new VFPosition(206, 2);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += delegate(GameObject gameObject)
                              {
                                  // Cycles at 2 frames per second through atlas sprites whose
                                  // names start with this prefix, such as the _01 frame used as
                                  // the base sprite.
                                  UISpriteAnimation anime = gameObject.AddComponent<UISpriteAnimation>();
                                  anime.namePrefix = "button_header_shop_";
                                  anime.framesPerSecond = 2;
                                  ButtonUtility.PressedScaleUpEffect.Invoke(gameObject);
                              };
        // Clears the between-story marker before moving to the shop scene.
        builder.OnClick += delegate
                           {
                               if (SessionManager.Story.IsFromBetweenStory)
                               {
                                   SessionManager.Story.IsFromBetweenStory = false;
                               }
                               Scene.Shop.Move();
                           };
        // Relies on UStatusRegStep ordering: the shop opens only from tutorial step TA00 onward.
        builder.IsEnabled = () => IsShopButtonEnabled && SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TA00;

        return builder;
    }
}
