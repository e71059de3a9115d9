/*
 * Builds the main my-page screen and drives what happens once it appears. DaoList fetches the page
 * data into MyPageDto, which PanelList and Init then read, so the data callback has to have run
 * first. PanelList stacks header, banner, background, menu, pattern, foreground and effect panels,
 * plus a web view when the page carries a URL. Init waits for every listed image download, then
 * walks the popup list one popup at a time. The end of that chain sets the static
 * IsSlideEffectStart flag, which the effect prefab's Update polls to start the slide animation
 * and, once, the tutorial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class DoubtTwoMyPageScene : AbstractVFScene {

  /// <summary>
  /// Offset of the menu base texture inside its panel, used only by CreateMenuBaseBuilder.
  /// </summary>
  private const int MenuBaseLocalX = -80;
  private const int MenuBaseLocalY = -47;
  /// <summary>
  /// Position of the next entry in MyPagePopupList to show; Init resets it to 0.
  /// </summary>
  private int PopupIndex;
  /// <summary>
  /// Captured by the creation callbacks of the menu and pattern panels, then handed to the
  /// animation controller in CreateMyPageEffectPrefabBuilder; null until those callbacks run.
  /// </summary>
  private GameObject BasePanel;
  private GameObject PortionPanel;

  /// <summary>
  /// Set only when the event button is built, which happens only while the event is open; every
  /// Play call sits behind the same IsEventOpen check.
  /// </summary>
  private UISpriteAnimationEx SpriteAnim;

  /// <summary>
  /// Raised when the intro animation has ended, or at once when no animation controller is found;
  /// Init clears it.
  /// </summary>
  public static bool IsSlideEffectEnd;

  private MyPageDto MyPageDto { get; set; }

  /// <summary>
  /// Set when everything before the slide is done, and cleared again by the effect prefab's Update
  /// after it reacts, so each setting triggers the slide work only once.
  /// </summary>
  public static bool IsSlideEffectStart { get; set; }

  protected override IList<IVFDao> DaoList {
    get {
      // Starts from the my-page banner requests and appends the page-data request.
      var list = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.MypageAndroid);

      // The page-data callback stores the result for PanelList and Init. When a lead popup is
      // needed, it also queues the popup banner requests through AddDaoList.
      list.Add(new DoubtTwoMypageDao(myPageDto => {
        MyPageDto = myPageDto;
        if (SessionManager.MyPage.IsLeadPopupNeed) {
          var popuplist = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.PopupAndroid);
          foreach (var dao in popuplist) {
            AddDaoList(dao);
          }
        }
      }));
      return list;
    }
  }

  public override IVFResourceBGM BGM {
    get {
      return ResourceBGM.BGM01;
    }
  }

  public override IList<IVFPanelBuilder> PanelList {
    get {
      // MyPageDto is dereferenced here without a null check, so the page data must already be
      // loaded when PanelList is read.
      var list = new List<IVFPanelBuilder>();
      list.Add(HeaderBuildHelper.CreateMypageHeaderPanel(MyPageDto));
      list.Add(BannerBuildHelper.CreateBannerPanel(BannerType.MypageAndroid));
      list.Add(CreateBackgroundPanel());
      list.Add(CreateMenuBasePanel());
      list.Add(CreatePortionPanel());
      list.Add(CreateForegroundPanel());
      list.Add(CreateEffectPanel());

      // The back web view panel exists only when the page data carries a non-empty URL.
      if (!string.IsNullOrEmpty(MyPageDto.WebViewUrl)) {
        list.Add(CreateReturnWebViewBuilder());
      }
      return list;
    }
  }

  public override void Init() {
    // Counts finished image downloads. Callback acts only on the call that brings the count to the
    // list size; with three images, only the third completion moves on to the popups.
    int count = 0;
    Action Callback = () => {
      count = count + 1;
      if (count == MyPageDto.DownloadImageList.Count) {
        if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0) {
          ShowPopupInOrder();
        }
        else {
          IsSlideEffectStart = true;
        }
      }
    };

    // Resets the popup cursor, both slide flags and several session flags before the page's start
    // work begins.
    this.PopupIndex = 0;
    SessionManager.Story.LoveMeterStartAngle = 0;
    SessionManager.Story.IsFromBetweenStory = false;
    IsSlideEffectStart = false;
    IsSlideEffectEnd = false;
    SessionManager.Shop.IsEventMotedoTabSelect = false;
    SessionManager.Shop.IsStaminaTabSelect = false;
    SessionManager.Event.IsEventSceneDisplay = false;
    SessionManager.Story.IsEventAllRouteClearStoryRead = false;

    // With no images to fetch, Callback would never run, so the same popup-or-slide choice is made
    // here at once.
    if (MyPageDto.DownloadImageList.Count == 0) {
      if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0) {
        ShowPopupInOrder();
      }
      else {
        IsSlideEffectStart = true;
      }
    }
    else {
      foreach (IVFTexture texture in MyPageDto.DownloadImageList) {
        new VFDownloadDao(
          texture, (resorce, ret) => {
            // Each completion marks the persistent download folder and counts toward the total;
            // ret is not inspected, so a failed download counts too.
            NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
            Callback.Invoke();
          }).Execute();
      }
    }
  }

  /// <summary>
  /// Shows the popups one by one. Each popup's Create receives this method as its callback, which
  /// is taken as the signal to show the next popup, while the cursor moves past the one just
  /// opened.
  /// </summary>
  private void ShowPopupInOrder() {
    // Once the cursor is past the end (PopupIndex >= Count), the chain finishes: an offer
    // animation starts if an offer is pending, otherwise the slide is requested. With two popups,
    // the third call finds 2 >= 2 and ends here.
    if (MyPageDto.MyPagePopupList.Count < PopupIndex + 1) {
      if (SessionManager.Offer.CurrentOfferDto != null) {
        SessionManager.Offer.IsOffer = true;
        OfferAnimationBuildHelper.LoadAndStartInitialAnimation();
      }
      else {
        IsSlideEffectStart = true;
      }
      return;
    }
    // Null entries are skipped by advancing the cursor and recursing.
    if (MyPageDto.MyPagePopupList[PopupIndex] == null) {
      PopupIndex++;
      ShowPopupInOrder();
      return;
    }
    MyPageDto.MyPagePopupList[PopupIndex].Create(ShowPopupInOrder);
    PopupIndex++;
  }

  /// <summary>
  /// Depth enums passed to NameAndDepth; their members get the implicit values 0, 1, 2 and so on,
  /// in declaration order.
  /// </summary>
  private enum BackgroundDepth {
    Background
  }

  private enum BannerDepth {
    Banner
  }

  public enum MenuBaseDepth {
    MenuBase,
    Logo,
    NewsButton,
    StoryMapButton,
    PresentBoxButton,
    HelpButton,
    NewsBadge,
    PresentBoxBadgeBase,
    PresentBoxBadgeLabel,
  }

  private enum PortionDepth {
    HeroineHair
  }

  public enum ForegroundDepth {
    StartButtonForeground,
    StartButton,
    AppealTimeButton,
    StaminaBadgeBase,
    StaminaBadgeLabel,
    FeverIconBadgeOn,
    FeverIconBadgeOff,
    NoticeBackground,
    NoticeLabel,
    EventMyPageButton,
    EventOtokozukanButton
  }

  /// <summary>
  /// Also calls MyPageMenuBuildHelper.Create, so reading PanelList sets up the menu as a side
  /// effect.
  /// </summary>
  private IVFPanelBuilder CreateBackgroundPanel() {
    var panel = new VFPanelBuilder();
    panel.NameAndDepth = PanelDepth.Background;
    panel.Children.Add(CreateBackgroundBuilder());
    MyPageMenuBuildHelper.Create();
    return panel;
  }

  private IVFGameObjectBuilder CreateBackgroundBuilder() {
    var builder = new VFGameObjectBuilder();
    builder.NameAndDepth = BackgroundDepth.Background;
    // A character still replaces the default background. A copy already in the persistent
    // still_doubt_two folder is used directly; otherwise a transparent placeholder is shown and
    // the image is drawn from the server once the object is set up.
    if (!string.IsNullOrEmpty(MyPageDto.CharaFileName)) {
      var isFile = new VFTexture(MyPageDto.CharaFileName, new VFDownloadDirectory(VFDownloadDirectory.Persistent, "still_doubt_two"), null).IsExist;
      if (isFile) {
        builder.Texture = new VFTexture(MyPageDto.CharaFileName, new VFDownloadDirectory(VFDownloadDirectory.Persistent, "still_doubt_two"), null);
      }
      else {
        builder.Texture = new VFTexture("TransparencyBG.png", null, null);
        builder.AddSetting += (gameObject) => {
          // Joins the server base and the file name; for example, base X and file a.png give
          // X/a.png.
          var url = string.Format("{0}/" + MyPageDto.CharaFileName, SrcServer.OtokoFile);
          var stillTexture = gameObject.GetComponent<UITexture>();
          VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, stillTexture));
        };
      }
      // Character stills are 783 high, stretched to the display width and placed at the panel
      // origin; the default background keeps its own size and is centred.
      builder.Height = 783;
      builder.Width = (int)ScreenUtil.DisplayWidth;
      builder.LocalPosition = new VFPosition(0, 0, 0);
    }
    else {
      builder.Texture = DoubtTwoMyPageTexture.Background;
      builder.LocalPosition = new VFPosition(VFPositionType.Center, null, 0);
    }
    return builder;
  }

  private IVFPanelBuilder CreateMenuBasePanel() {
    return new VFPanelBuilder((basePanel) => {
      BasePanel = basePanel;
    }) {
      // Starts at ScreenUtil.OffscreenPosition; the panel itself is kept in BasePanel for the
      // animation controller.
      NameAndDepth = PanelDepth.Base,
      LocalPosition = ScreenUtil.OffscreenPosition,
      Children = {
                CreateMenuBaseBuilder()
            }
    };
  }

  private IVFGameObjectBuilder CreateMenuBaseBuilder() {
    return new VFGameObjectBuilder() {
      NameAndDepth = MenuBaseDepth.MenuBase,
      Texture = DoubtTwoMyPageTexture.MenuBase,
      LocalPosition = new VFPosition(MenuBaseLocalX, MenuBaseLocalY)
    };
  }

  private IVFPanelBuilder CreateReturnWebViewBuilder() {
    var webViewBuilder = new WebViewBuilder((int)SessionManager.MyPage.BackWebViewSize);
    // The access-code suffix goes after the page URL. When the URL already has a query string,
    // every '?' in the suffix becomes '&', so a?b=1 plus ?c=2 gives a?b=1&c=2.
    if (MyPageDto.WebViewUrl.Contains("?")) {
      webViewBuilder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt.Replace('?', '&');
    }
    else {
      webViewBuilder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt;
    }
    webViewBuilder.IsStatusUpdate = true;
    return webViewBuilder;
  }

  private IVFPanelBuilder CreatePortionPanel() {
    return new VFPanelBuilder((portionPanel) => {
      PortionPanel = portionPanel;
    }) {
      // Built like the menu panel, starting offscreen, with the panel kept in PortionPanel and
      // later passed to the controller as PatternPanel.
      NameAndDepth = PanelDepth.Portion,
      LocalPosition = ScreenUtil.OffscreenPosition,
      Children = {
                CreateHeroinePortionBuilder()
            }
    };
  }

  private IVFGameObjectBuilder CreateHeroinePortionBuilder() {
    return new VFGameObjectBuilder() {
      NameAndDepth = PortionDepth.HeroineHair,
      Texture = DoubtTwoMyPageTexture.HeroinePortion,
      LocalPosition = new VFPosition(0, 0)
    };
  }

  private IVFPanelBuilder CreateForegroundPanel() {
    var panelBuilder = new VFPanelBuilder();
    panelBuilder.NameAndDepth = PanelDepth.Foreground;
    // The notice bar is added only for a non-empty list, and the event button only while the event
    // is open.
    if (MyPageDto.NoticeBarDtoList != null && MyPageDto.NoticeBarDtoList.Count != 0) {
      panelBuilder.Children.Add(MyPageNoticeBarHelper.Create(MyPageDto));
    }
    panelBuilder.Children.Add(CreateAppealTimeButtonBuilder());
    panelBuilder.Children.Add(CreateStartButtonBuilder());
    if (SessionManager.Event.IsEventOpen) {
      panelBuilder.Children.Add(CreateGoEventMyPageButtonBuilder());
    }

    // For each badge id not yet marked as shown, a new-badge object is created right away on the
    // news menu base instead of being added to this panel. Three unseen ids therefore create three
    // badges.
    if (MyPageDto.BadgeDtoList != null && MyPageDto.BadgeDtoList.Count != 0) {
      foreach (MyPageBadgeDto badgeDto in MyPageDto.BadgeDtoList) {
        if (!MyPagePrefs.IsShowedBadgeId(badgeDto.BadgeId)) {
          MyPageBadgeHelper.CreateMyPageMenuNewBadge().Create(MyPageMenuBuildHelper.NewsMenuBase);
        }
      }
    }
    return panelBuilder;
  }

  private IVFGameObjectBuilder CreateAppealTimeButtonBuilder() {
    var builder = new VFButtonBuilder();
    builder.Sprite = MyPageAtlas.AppealTimeButton;
    builder.LocalPosition = new VFPosition(174, -144);
    builder.SE = ResourceSE.SE_01;
    builder.AddSetting += (gameObject) => {
      ButtonUtility.PressedScaleUpEffect(gameObject);
    };
    builder.OnClick = () => {
      Scene.DoubtTwoAppealTime.Move();
    };
    // Badges are children of the button: the stamina badge appears when stamina is above zero, and
    // both fever icons appear while the fever flag is set.
    if (SessionManager.UserStatus.Stamina > 0) {
      builder.Children.Add(MyPageBadgeHelper.CreateStaminaBadge());
    }
    if (SessionManager.DoubtTwoAppealTime.FeverStartFlag) {
      builder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOn());
      builder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOff());
    }
    builder.IsEnabled += () => {
      return MyPageDto.AppealTimeReleaseFlagFromWeb;
    };
    return builder;
  }

  private IVFGameObjectBuilder CreateStartButtonBuilder() {
    // Building the button sets IsBytesDownload to true, and IsEnabled reads that flag on every
    // check, so the button stays usable unless other code clears the flag.
    SessionManager.Download.IsBytesDownload = true;
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = ForegroundDepth.StartButton;
    builder.Sprite = MyPageAtlas.StartButton;
    // Shifted 40 to the right while the event button is also shown.
    builder.LocalPosition = (SessionManager.Event.IsEventOpen) ? new VFPosition(40, -267) : new VFPosition(0, -267);
    builder.SE = ResourceSE.SE_01;
    builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
    builder.IsEnabled += () => {
      return SessionManager.Download.IsBytesDownload;
    };
    builder.Disabled = Color.white;
    // When the save-slot flag is set, the slot picker opens instead of starting the story
    // directly.
    builder.OnClick = () => {
      if (MyPageDto.SaveSlotFlagFromWeb) {
        SaveSlotBuildHelper.Create();
      }
      else {
        StoryManager.StartStory();
      }
    };
    return builder;
  }

  private IVFGameObjectBuilder CreateGoEventMyPageButtonBuilder() {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = ForegroundDepth.EventMyPageButton;
    builder.Sprite = MyPageAtlas.EventLinkButton;
    builder.LocalPosition = new VFPosition(-242, -354);
    builder.SE = ResourceSE.SE_01;
    // Adds a sprite animation that plays once, using frames named from the prefix, and sets a
    // bottom-left pivot. It stays paused until the effect prefab plays it at the end of the intro.
    builder.AddSetting += gameObject => {
      SpriteAnim = gameObject.AddComponent<UISpriteAnimationEx>() as UISpriteAnimationEx;
      var widget = gameObject.GetComponent<UIWidget>() as UIWidget;
      widget.pivot = UIWidget.Pivot.BottomLeft;
      SpriteAnim.namePrefix = "button_mypage_link_event_";
      SpriteAnim.loop = false;
      SpriteAnim._frames = new int[] { 6, 2, 2, 2, 2, 2, 2, 2 };
      SpriteAnim.Pause();
    };
    // Each click runs a new entry flow with its own counter.
    builder.OnClick = () => ExecutEntry();
    return builder;
  }
  /// <summary>
  /// Enters the event. Once every event texture has been handled, this goes through the download
  /// scene if event data was never fetched (0) or is older than LastUpdate, and straight to the
  /// event page otherwise. With an empty TextureList, callback is run once directly so the scene
  /// change still happens.
  /// </summary>
  private void ExecutEntry() {
    // Counts handled textures; the scene change happens on the call where the count reaches
    // TextureList.Count, for example the fourth call when there are four textures.
    int count = 0;
    Action callback = () => {
      count++;
      if (count >= SessionManager.Event.TextureList.Count) {
        SessionManager.Event.IsEventSceneDisplay = true;
        StorySnsPrefs.ResetPrefs();
        EvidenceBarPrefs.ResetPrefs();
        SessionManager.Story.SeasonId = SeasonId.Event;
        long eventUpdate = DownloadPrefs.GetEventLastUpdate();
        if (eventUpdate == 0) {
          SessionManager.Download.NextSceneName = "EventMypage";
          Scene.InitDownload.Move();
        }
        else if (eventUpdate < SessionManager.Download.LastUpdate) {
          SessionManager.Download.NextSceneName = "EventMypage";
          Scene.InitDownload.Move();
        }
        else {
          Scene.EventMypage.Move();
        }
      }
    };
    SessionManager.Event.EntryExecuteFlag = false;
    new EventEntryDao((result) => {
      if (result) {
        long eventUpdate = DownloadPrefs.GetEventLastUpdate();
        bool checkEventUpdate = false;
        // Downloads happen only when the stored event date calls for fresh data and the file is
        // missing; every other texture counts immediately.
        if (eventUpdate == 0 || eventUpdate < SessionManager.Download.LastUpdate) {
          checkEventUpdate = true;
        }
        foreach (IVFTexture texture in SessionManager.Event.TextureList) {
          if (checkEventUpdate && !texture.IsExist) {
            new VFDownloadDao(
            texture, (resource, ret) => {
              callback();
            }).Execute();
          }
          else {
            callback();
          }
        }
        if (SessionManager.Event.TextureList.Count == 0) {
          callback();
        }
      }
      else {
        // On failure, the entry popup is shown only when a network is reachable; offline, nothing
        // happens.
        if (ConnectionUtil.GetConnectionType() != NetworkReachability.NotReachable) {
          var popup = new EventEntryPopup();
          popup.Create();
        }
      }
    }).Execute();
  }

  /// <summary>
  /// The effect panel sits at depth 2 and holds only the my-page effect prefab.
  /// </summary>
  private IVFPanelBuilder CreateEffectPanel() {
    return new VFPanelBuilder {
      Name = "EffectAnimation",
      Depth = 2,
      Children = {
                CreateMyPageEffectPrefabBuilder()
            }
    };
  }

  private IVFGameObjectBuilder CreateMyPageEffectPrefabBuilder() {
    DoubtTwoMypageAnimationController controller = null;
    VFAnimationController animController = null;
    // Once the prefab exists, its controller receives both offscreen panels.
    var builder = new VFPrefabBuilder((gameObject) => {
      controller = gameObject.GetComponent<DoubtTwoMypageAnimationController>();
      controller.BasePanel = BasePanel;
      controller.PatternPanel = PortionPanel;
      // Only the default background, with no character still, looks for a child animation
      // controller. With a still, animController stays null and the end-of-intro work below runs
      // immediately.
      if (string.IsNullOrEmpty(MyPageDto.CharaFileName)) {
        animController = gameObject.GetComponentInChildren<VFAnimationController>();
      }
      if (animController != null) {
        // When the intro animation ends, the event button animation and its balloon start and
        // IsSlideEffectEnd is raised.
        animController.OnAnimationEnd = () => {
          if (SessionManager.Event.IsEventOpen) {
            SpriteAnim.Play();
            MyPageEventButtonBalloonBuildHelper.Create(
            MyPageDto.EventTermNoticeBalloonText,
            MyPageDto.EventTermNoticeBalloonImageFile);
            MyPageEventButtonBalloonBuildHelper.Controller.PlayStart();
          }
          IsSlideEffectEnd = true;
        };
      }
      else {
        if (SessionManager.Event.IsEventOpen) {
          SpriteAnim.Play();
          MyPageEventButtonBalloonBuildHelper.Create(
            MyPageDto.EventTermNoticeBalloonText,
            MyPageDto.EventTermNoticeBalloonImageFile);
          MyPageEventButtonBalloonBuildHelper.Controller.PlayStart();
        }
        IsSlideEffectEnd = true;
      }
    });
    builder.Prefab = new DoubtTwoMypageEffectPrefab();
    builder.Name = "DoubtTwoMyPageEffectPrefab";
    Vector3 scale = new Vector3();
    // The prefab is shown at full scale for the default background and collapsed to zero scale
    // when a character still is used.
    builder.UpdateScale += () => {
      if (string.IsNullOrEmpty(MyPageDto.CharaFileName)) {
        scale = Vector3.one;
      }
      else {
        scale = Vector3.zero;
      }
      return scale;
    };
    // Polls IsSlideEffectStart on every update. The slide plays only for the default background,
    // the tutorial shows once and its pref is cleared, and the flag is reset so this work runs
    // once per request.
    builder.Update += () => {
      if (!IsSlideEffectStart) {
        return;
      }
      if (string.IsNullOrEmpty(MyPageDto.CharaFileName)) {
        controller.PlaySlide();
      }
      if (DoubtTwoMyPagePrefs.IsTutorialShow) {
        DoubtTwoMypageTutorial.CreatePanelBuilder().Create();
        DoubtTwoMyPagePrefs.IsTutorialShow = false;
      }
      IsSlideEffectStart = false;
    };
    return builder;
  }
}
