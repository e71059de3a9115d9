/*
 * Runs the event's my-page screen. The DaoList getter registers the banner loaders and the event
 * my-page loader, whose callback stores its result in MyPageDto; both Init and the control panel
 * dereference that field, so they need the loader to have set it. Init resets some session state,
 * downloads each story image and, once the download callbacks have counted up to the list size,
 * may open an entry web page once per event and then walks the popup list one at a time through
 * ShowPopupInOrder. The control panel assembles buttons and badges whose presence depends on
 * session flags at build time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventMyPageScene : AbstractVFScene
{
    /// <summary>
    /// Set only by the loader callback in DaoList; null until that callback runs.
    /// </summary>
    private EventMyPageDto MyPageDto;

    protected override IList<IVFDao> DaoList
    {
        get {

            // The banner helper supplies the loaders for the Android my-page banner type, and the
            // lambda forwards any extra loader it hands over to AddDaoList.
            var daoList = BannerBuildHelper.GetDaoList(((IVFDao dao) => { AddDaoList(dao); }), new[] { BannerType.MypageAndroid });

            // Added after the banner loaders; its callback is the only place that assigns
            // MyPageDto.
            daoList.Add(new EventMyPageDao(myPageDto => MyPageDto = myPageDto));

            return daoList;
        }
    }

    public override IVFResourceBGM BGM { get { return ResourceBGM.BGM01; } }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>() { HeaderBuildHelper.CreateCommonHeaderPanel(),
                                                 BannerBuildHelper.CreateBannerPanel(new[]{BannerType.MypageAndroid}),
                                                 CreateBackgroundPanel(),
                                                 CreateControlPanel()};
        }
    }

    public override void Init()
    {
        // Counts finished downloads; shared by every download callback through the closure.
        int count = 0;
        Action Callback = () =>
        {
            count++;
            // The post-load work runs only once the count reaches the number of story images. With
            // three images the first two callbacks only increment, and the third (count 3, size 3)
            // proceeds. With an empty list Init calls this once directly, and 0 <= 1 lets it
            // proceed.
            if (MyPageDto.CharaFileImageList.Count <= count)
            {
                // After an entry, if this event has not yet been recorded, the entry web page
                // opens first and the popup queue starts only from its callback, which also saves
                // the event id so the page appears once per event.
                if (SessionManager.Event.EntryExecuteFlag)
                {
                    if (SessionManager.Event.EventId != EventMyPagePrefs.ShowedInitialPopupEventId)
                    {
                        // The page URL gets a tf parameter made by encrypting a fixed key.
                        WebViewPopupBuildHelper.Create($"{WebCgi.FlickBannerToWeb.Url}&tf=" + VFEncryptType.Cryption.Encrypt("event_mypage_after_entry_lp"),
                        () =>
                        {
                            EventMyPagePrefs.ShowedInitialPopupEventId = SessionManager.Event.EventId;

                            if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
                            {
                                ShowPopupInOrder();
                            }
                        });
                    }
                    else if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
                    {
                        ShowPopupInOrder();
                    }
                }
                else {
                    // Without an entry the event is still recorded as seen, so a later entry in
                    // the same event goes to the popup branch above and skips the entry page.
                    if (SessionManager.Event.EventId != EventMyPagePrefs.ShowedInitialPopupEventId)
                    {
                        EventMyPagePrefs.ShowedInitialPopupEventId = SessionManager.Event.EventId;
                    }

                    if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
                    {
                        ShowPopupInOrder();
                    }
                }



                //イベントのファイル消す前にリストアップ
                if(SessionManager.Story.EventFileList != null)
                {
                    // Stores each event story file name together with the current event id, so
                    // that every name is mapped to this event.
                    foreach (var item in SessionManager.Story.EventFileList)
                    {
                        //ファイル名でイベントIDを登録
                        EventMyPagePrefs.SetDelFileList(item.FileName, SessionManager.Event.EventId);
                    }
                }
            }
        };

        // Resets story and shop session state on entering this page: love meter angle, the
        // between-story flag and the shop tab selection.
        SessionManager.Story.LoveMeterStartAngle = 0;
        SessionManager.Story.IsFromBetweenStory  = false;

        SessionManager.Shop.IsEventMotedoTabSelect = true;
        SessionManager.Shop.IsStaminaTabSelect = false;

        // Raised here and cleared by the normal my-page button when leaving the event page.
        SessionManager.Event.IsEventSceneDisplay = true;

        //再挑戦リセット
        SessionManager.Offer.ResetSession();

        // With no images nothing would ever trigger the callback, so it is invoked once directly.
        if (MyPageDto.CharaFileImageList.Count == 0)
        {
            Callback.Invoke();
        }
        else
        {
            foreach (var item in MyPageDto.CharaFileImageList)
            {
                // One download per image. Each completion sets the backup attribute on the
                // persistent download directory and advances the shared counter, whatever value
                // ret holds.
                new VFDownloadDao(item, (VFResorce, ret) =>
                {
                    NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);

                    Callback.Invoke();
                }).Execute();
            }
        }
    }

    /// <summary>
    /// Next position in MyPagePopupList. It is never reset in this class, so the queue moves
    /// forward one entry per popup shown.
    /// </summary>
    private int PopupIndex = 0;
    private void ShowPopupInOrder()
    {
        // Stops once past the end: with 2 popups, index 2 gives 2 < 3 and returns.
        if (MyPageDto.MyPagePopupList.Count < PopupIndex + 1)
        {
            return;
        }

        // Null entries are skipped by recursing with the next index.
        if (MyPageDto.MyPagePopupList[PopupIndex] == null)
        {
            PopupIndex++;
            ShowPopupInOrder();
            return;
        }

        // The callback shows the next popup, but the index only moves forward after Create
        // returns. If Create ran the callback synchronously, the same entry would be shown again.
        MyPageDto.MyPagePopupList[PopupIndex].Create(() =>
        {
            ShowPopupInOrder();
        });

        PopupIndex++;
    }

    // ----- ----- ----- ----- -----
    //    パネル作成
    // ----- ----- ----- ----- -----

    // 背景
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Background,

            Children = { CreateBackgroundBuilder() }
        };
    }
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = BackgroundDepth.Background,

            Texture = EventMypageTexture.Background,
            LocalPosition = new VFPosition(VFPositionType.Center),
        };
    }

    // コントロール
    private IVFPanelBuilder CreateControlPanel()
    {
        // Children are added in a fixed order; the ranking button, notice bar and flick banner are
        // added only when their conditions hold.
        var panelBuilder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Control,
        };

        panelBuilder.Children.Add(CreateStoryMapButtonBuilder());
        panelBuilder.Children.Add(CreateEventInfoButtonBuilder());

        // The ranking button appears only when the session's event ranking flag is set.
        if (SessionManager.EventRanking.EventRankingFlag)
        {
            panelBuilder.Children.Add(CreateRankingButtonBuilder());
        }

        panelBuilder.Children.Add(CreateOtokoZukanButtonBuilder());


        //お知らせバーをパネルに追加
        if(MyPageDto.NoticeBarDtoList != null && MyPageDto.NoticeBarDtoList.Count > 0) {
            panelBuilder.Children.Add(NoticeBarBuildHelper.Create(this.MyPageDto.NoticeBarDtoList));
        }

        //フリックバナーをパネルに追加
        if (MyPageDto.FlickBannerDtoList != null && MyPageDto.FlickBannerDtoList.Count > 0 && !SessionManager.UserStatus.SubmissionFlag)
        {
            panelBuilder.Children.Add(MyPageFlickBannerHelper.Create(this.MyPageDto.FlickBannerDtoList, new VFPosition(-81f, -47f, 0f)));
        }

        panelBuilder.Children.Add(CreateAppealTimeButtonBuilder());
        panelBuilder.Children.Add(CreateStartButtonBuilder());
        panelBuilder.Children.Add(CreateNormalMypageButtonBuilder());

        return panelBuilder; 
    }
    private IVFGameObjectBuilder CreateNormalMypageButtonBuilder()
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = ControlDepth.NormalMypageButton,

            Sprite = EventMypageAtlas.NormalMypage,
            LocalPosition = new VFPosition(-242, -354),
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                // Plays the link button as a non-looping sprite animation built from sprites with
                // the given name prefix. The BottomLeft pivot makes LocalPosition refer to the
                // sprite's bottom-left corner.
                UISpriteAnimationEx spriteAnimationEx = gameObject.AddComponent<UISpriteAnimationEx>();
                UIWidget widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.BottomLeft;
                spriteAnimationEx.namePrefix = "button_event_mypage_link_normal_";
                spriteAnimationEx.loop = false;
                spriteAnimationEx._frames = new int[]{18,2,2,2,2,2,2,2};
            },
            OnClick = () =>
            {
                // Clears the event display flag and resets two sets of prefs before moving back to
                // the normal my-page.
                SessionManager.Event.IsEventSceneDisplay = false;
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();
                SceneMoveUtil.MyPageSceneMoveFromEvent();
            },
        };
    }

    private IVFGameObjectBuilder CreateStoryMapButtonBuilder()
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = ControlDepth.StoryMapButton,

            Texture = EventMypageTexture.StoryMap,
            LocalPosition = new VFPosition(-150, -19),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,

            OnClick = () =>
            {
                EventStorymapDetailPopup.Create(SessionManager.Event.EventId);
            },
        };
   }

    private IVFGameObjectBuilder CreateEventInfoButtonBuilder()
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = ControlDepth.EventInfo,

            Texture = EventMypageTexture.EventInfo,
            LocalPosition = new VFPosition(-150, -85),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,

            OnClick = () =>
            {
                WebViewPopupBuildHelper.Create(WebCgi.EventInfo.UrlWithParams, null);
            },
        };
    }

    private IVFGameObjectBuilder CreateRankingButtonBuilder()
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = ControlDepth.Ranking,

            Texture = EventMypageTexture.Ranking,
            LocalPosition = new VFPosition(-150, 47),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,

            OnClick = () =>
            {
                Scene.EventRanking.Move();
            },
        };
    }

    private IVFGameObjectBuilder CreateOtokoZukanButtonBuilder()
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = ControlDepth.OtokoZukan,

            Texture = EventMypageTexture.OtokoZukan,
            LocalPosition = new VFPosition(-159, -163),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,

            OnClick = () =>
            {
                Scene.OtokoZukan.Move();
            },
        };
    }

    private IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
    {
        var button = new VFButtonBuilder()
        {
            NameAndDepth = ControlDepth.AppealTimeButton,

            Texture = EventMypageTexture.AppealTime,
            LocalPosition = new VFPosition(167, -131),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,

            OnClick = () =>
            {
                Scene.EventAppealTime.Move();
            },
        };

        // The stamina badge is added only when stamina is above zero, and the fever badge only
        // when either fever start flag is set.
        if(SessionManager.UserStatus.Stamina > 0)
            button.Children.Add(EventMyPageBadgeBuildHelper.CreateStaminaBadge());

        if (SessionManager.EventAppealTime.EventFeverStartFlag || SessionManager.EventAppealTime.EventEntryFeverStartFlag)
            button.Children.Add(EventMyPageBadgeBuildHelper.CreateFeverBadge());

        return button;
    }

    private IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        // Sets the flag to true every time the start button is built. The IsEnabled delegate reads
        // it on demand, so the button stays enabled until something clears the flag.
        SessionManager.Download.IsBytesDownload = true;

        return new VFButtonBuilder()
        {
            NameAndDepth = ControlDepth.StartButton,

            Texture = EventMypageTexture.StartButton,
            LocalPosition = new VFPosition(76, -273),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            IsEnabled = () => SessionManager.Download.IsBytesDownload,
            Disabled = Color.white,

            OnClick = () =>
            {
                // Sets the story season to the event before starting, so StartStory runs with the
                // event season selected.
                SessionManager.Story.SeasonId = SeasonId.Event;
                StoryManager.StartStory();
            },
        };
    }

    // ----- ----- ----- ----- -----
    //    Depth
    // ----- ----- ----- ----- -----
    private enum BackgroundDepth
    {
        Background,
    }

    /// <summary>
    /// Public so the badge helper can also use these values for its builders' names and depths
    /// through NameAndDepth.
    /// </summary>
    public enum ControlDepth
    {
        NormalMypageButton,
        RankingButton,
        StoryMapButton,
        EventInfo,
        Ranking,
        OtokoZukan,
        RankingBadge,
        StartButton,
        AppealTimeButton,
        FeverBadgeBase,
        FeverBadgeIcon01,
        FeverBadgeIcon02,
        StaminaBadge,
        EventInfoButton,
        StaminaBadgeLabel,
        NoticeBackground,
        NoticeLabel,
        Banner,
    }
}
