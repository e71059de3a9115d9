/*
 * Builds the MyPage scene: its data-access list fetches the page data, its panel list assembles
 * the header, banner, background, menu, pattern, foreground buttons, effect prefab and an optional
 * web view, and Init starts the intro sequence. The MyPageDao success callback stores MyPageDto,
 * which PanelList, Init and the builders all read. Init counts image downloads, then
 * ShowPopupInOrder chains the popups, and finally either an offer animation starts or the static
 * IsSlideEffectStart flag is set. The effect prefab's Update polls that flag to play the slide.
 * Its end sets IsSlideEffectEnd and starts the event button animation held in SpriteAnim.
 * MyPageSession and MyPageTexture hold page session values and texture definitions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// MyPageシーン
/// </summary>
public class MyPageScene : AbstractVFScene
{
    /// <summary>
    /// スライド演出が終了したかどうかのフラグ
    /// </summary>
    public static bool IsSlideEffectEnd = false;

    /// <summary>
    /// Index of the next entry in MyPagePopupList to show. Init resets it to 0 and ShowPopupInOrder
    /// advances it.
    /// </summary>
    private int PopupIndex;
    /// <summary>
    /// Assigned only in the MyPageDao success callback; PanelList, Init and the builder methods
    /// dereference it without a null check.
    /// </summary>
    private MyPageDto MyPageDto { get; set; }
    /// <summary>
    /// Filled by the Base panel builder's creation callback and handed to the animation controller
    /// when the effect prefab is created.
    /// </summary>
    GameObject BasePanel;
    /// <summary>
    /// Filled by the Portion panel builder's creation callback and passed to the animation
    /// controller as its PatternPanel.
    /// </summary>
    GameObject PortionPanel;
    /// <summary>
    /// Added to the event button in its AddSetting delegate. It is played when the slide effect
    /// ends, only when an event is open, which is also the only case that builds the button.
    /// </summary>
    UISpriteAnimationEx SpriteAnim;

    /// <summary>
    /// Static flag polled on each update of the effect prefab. It is set once downloads and popups
    /// are done, and cleared by the poller after it starts the slide.
    /// </summary>
    public static bool IsSlideEffectStart { get; set; }
    #region システム設定
    /// <summary>
    /// DAOリストを取得します。
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            // Starts with the MyPage banner DAOs; the lambda lets the helper queue further DAOs
            // through AddDaoList.
            IList<IVFDao> list = BannerBuildHelper.GetDaoList(x => this.AddDaoList(x), BannerType.MypageAndroid);

            //マイページ取得
            list.Add(new MyPageDao((myPageDto) =>
            {
                //マイページ取得成功時のコールバック
                this.MyPageDto = myPageDto;
                // Popup banner DAOs are queued from inside the success callback, so they are
                // requested only after the page data has arrived, not as part of the initial list.
                if (SessionManager.MyPage.IsLeadPopupNeed)
                {
                    // The same AddDaoList lambda is passed here, and each returned DAO is then
                    // also added through AddDaoList below.
                    IList<IVFDao> popupBannerDaoList = BannerBuildHelper.GetDaoList(x => this.AddDaoList(x), BannerType.PopupAndroid);
                    foreach (var daoList in popupBannerDaoList)
                    {
                        this.AddDaoList(daoList);
                    }
                }
            }));

            return list;
        }
    }

    /// <summary>
    /// BGMを取得します。
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    #endregion

    #region パネル設定
    /// <summary>
    /// パネルリストを取得します。
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            List<IVFPanelBuilder> list = new List<IVFPanelBuilder>();
            //ヘッダ
            list.Add(HeaderBuildHelper.CreateMypageHeaderPanel(this.MyPageDto));
            //バナー
            list.Add(BannerBuildHelper.CreateBannerPanel(BannerType.MypageAndroid));
            //背景
            list.Add(CreateBackgroundPanel());
            //メニューベース
            list.Add(CreateMenuBasePanel());
            //パターン
            list.Add(CreatePortionPanel());
            //一番前
            list.Add(CreateForegroundPanel());
            //エフェクト
            list.Add(CreateEffectPanel());

            // The return web view panel is added only when the page data carries a non-empty
            // WebViewUrl.
            if (!String.IsNullOrEmpty(this.MyPageDto.WebViewUrl))
            {
                list.Add(CreateReturnWebViewBuilder());
            }
            return list;
        }
    }

    /// <summary>
    /// シーンの初期化を行います。
    /// </summary>
    public override void Init ()
    {
        // Number of finished image downloads, captured by Callback and shared by every download's
        // completion handler.
        int count = 0;
        Action Callback = () =>
        {
            //すべてのマイページの画像がダウンロード終了したら
            count++;
            // Equality makes the follow-up run once, on the last completion; with 3 images, only
            // the third call continues.
            if (count == MyPageDto.DownloadImageList.Count)
            {
                //ポップアップがあれば
                if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
                {
                    // Popups are shown one after another; the slide start is deferred until the
                    // last one closes.
                    ShowPopupInOrder ();
                }
                else
                {
                    // With no popups, the flag is left for the effect prefab's Update to pick up.
                    IsSlideEffectStart = true;
                }
            }
        };

        // Static flags and session values keep their values across visits to this scene, so they
        // are reset before the sequence starts.
        PopupIndex = 0;
        SessionManager.Story.LoveMeterStartAngle = 0;
        SessionManager.Story.IsFromBetweenStory = false;
        IsSlideEffectStart = false;
        IsSlideEffectEnd = false;
        SessionManager.Shop.IsEventMotedoTabSelect = false;
        SessionManager.Shop.IsStaminaTabSelect = false;
        SessionManager.Event.IsEventSceneDisplay = false;
        SessionManager.Story.IsEventAllRouteClearStoryRead = false;

        //ダウンロード画像がなければ
        if (MyPageDto.DownloadImageList.Count == 0)
        {
            //ポップアップがあれば
            if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
            {
                // Same branch as in Callback, taken immediately because no download will ever call
                // it.
                ShowPopupInOrder ();
            }
            else
            {
                IsSlideEffectStart = true;
            }
        }
        else
        {
            // Each image gets its own download. The completion handler ignores the result `ret`,
            // so a failed download is still counted toward the total.
            foreach (var image in MyPageDto.DownloadImageList)
            {
                //MyPage画像ダウンロード
                new VFDownloadDao(
                    image,
                    (resorce, ret) => 
                    {
                        // Applied after each download to the persistent download directory.
                        NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
                        //Callback実行
                        Callback();
                    }).Execute();
            }
        }
    }

    /// <summary>
    /// ポップアップを順次表示します。
    /// </summary>
    private void ShowPopupInOrder()
    {
        // Ends once the index passes the list. With 2 popups, indexes 0 and 1 are shown, and the
        // call at index 2 lands here because 2 < 3.
        if (MyPageDto.MyPagePopupList.Count < PopupIndex + 1)
        {
            //オファーがあれば、オファーのスライドイン開始。
            //なければスライド演出開始。
            if (SessionManager.Offer.CurrentOfferDto != null)
            {
                // The offer path does not set IsSlideEffectStart here.
                SessionManager.Offer.IsOffer = true;
                OfferAnimationBuildHelper.LoadAndStartInitialAnimation();
            }
            else
            {
                IsSlideEffectStart = true;
            }
            return;
        }
        // Null entries are skipped by advancing and recursing, so a run of nulls is passed over in
        // one call.
        if (MyPageDto.MyPagePopupList[PopupIndex] == null)
        {
            PopupIndex++;
            ShowPopupInOrder();
            return;
        }
        // The popup receives a callback that re-enters this method, so the next popup follows when
        // that callback is invoked; the index is advanced after Create returns.
        MyPageDto.MyPagePopupList[PopupIndex].Create(() => ShowPopupInOrder());
        PopupIndex++;
    }
    /// <summary>
    /// 背景のパネルを作成します。
    /// </summary>
    /// <returns>背景のパネル。</returns>
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Background;
        panelBuilder.Children.Add(this.CreateBackgroundBuilder());

        // Called while building the background panel, which PanelList adds before
        // CreateForegroundPanel; that later method reads NewsMenuBase and ChangeRouteMenuBase from
        // this same helper.
        MyPageMenuBuildHelper.Create();

        return panelBuilder;
    }

    /// <summary>
    /// 背景のゲームオブジェクトビルダーを作成します。
    /// </summary>
    /// <returns>背景のゲームオブジェクトビルダー。</returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder backgroundBuilder = new VFGameObjectBuilder();
        backgroundBuilder.NameAndDepth = BackgroundDepth.Background;

        // A character file name replaces the default background with that character image.
        if (!String.IsNullOrEmpty(MyPageDto.CharaFileName))
        {
            // Checks for a local copy under the "still_doubt_one" subfolder of the persistent
            // download directory.
            bool ret = new VFTexture(MyPageDto.CharaFileName, new VFDownloadDirectory(VFDownloadDirectory.Persistent, "still_doubt_one")).IsExist;
            if (ret)
            {
                backgroundBuilder.Texture = new VFTexture(MyPageDto.CharaFileName, new VFDownloadDirectory(VFDownloadDirectory.Persistent, "still_doubt_one"));
            }
            else
            {
                // A transparent placeholder is shown first, and the image is then fetched from the
                // file server into the object's UITexture once the object exists.
                backgroundBuilder.Texture = new VFTexture("TransparencyBG.png");
                backgroundBuilder.AddSetting += delegate(GameObject gameObject) 
                {
                    // The result is SrcServer.OtokoFile, a slash, and the file name; for a name
                    // "a.png" it ends in "/a.png".
                    string strUrl = String.Format("{0}/" + MyPageDto.CharaFileName, SrcServer.OtokoFile);
                    UITexture draw = gameObject.GetComponent<UITexture>();
                    // The coroutine runs on the scene controller.
                    VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(strUrl, draw));
                };
            }
            // Fixed 783 height and full display width, applied only to the character image path.
            backgroundBuilder.Height = 783;
            backgroundBuilder.Width = (int)ScreenUtil.DisplayWidth;
            backgroundBuilder.LocalPosition = new VFPosition(0f, 0f, 0f);
        }
        else
        {
            // The default background is centred instead of being sized explicitly.
            backgroundBuilder.Texture = MyPageTexture.Background;
            backgroundBuilder.LocalPosition = new VFPosition(VFPositionType.Center, null, 0.0f);
        }

        return backgroundBuilder;
    }

    /// <summary>
    /// メニューベースのパネルを作成します。
    /// </summary>
    /// <returns>メニューベースのパネル。</returns>
    private IVFPanelBuilder CreateMenuBasePanel()
    {
        // The creation callback keeps the panel in BasePanel. The panel starts off screen, and the
        // animation controller later brings it in.
        return new VFPanelBuilder(
            (basePanel) =>
            {
                BasePanel = basePanel;
            })
        {
            NameAndDepth = PanelDepth.Base,
            LocalPosition = ScreenUtil.OffscreenPosition,
            Children = { this.CreateMenuBaseBuilder() }
        };
    }

    /// <summary>
    /// メニューベースのゲームオブジェクトビルダーを作成します。
    /// </summary>
    /// <returns>メニューベースのゲームオブジェクトビルダー。</returns>
    private IVFGameObjectBuilder CreateMenuBaseBuilder()
    {
        // The control panel is nested as a child of the menu base, so the logo moves with it.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = MenuBaseDepth.MenuBase,
            Texture = MyPageTexture.MenuBase,
            LocalPosition = new VFPosition(-80f, -47f, 0f),
            Children = { (IVFGameObjectBuilder)this.CreateControlPanel() }
        };
    }

    /// <summary>
    /// コントロールパネルを作成します。
    /// </summary>
    /// <returns>コントロールパネル。</returns>
    private IVFPanelBuilder CreateControlPanel()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Control,
            Children = { this.CreateLogoBuilder() }
        };
    }

    /// <summary>
    /// ロゴのゲームオブジェクトビルダーを作成します。
    /// </summary>
    /// <returns>ロゴのゲームオブジェクトビルダー。</returns>
    private IVFGameObjectBuilder CreateLogoBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = MenuBaseDepth.Logo,
            Sprite = MyPageAtlas.Logo,
            LocalPosition = new VFPosition(-30f, 260f, 0f),
        };
    }
    /// <summary>
    /// WebViewのゲームオブジェクトビルダーを作成します
    /// </summary>
    /// <returns>WebViewのパネルビルダー。</returns>
    private IVFPanelBuilder CreateReturnWebViewBuilder()
    {
        WebViewBuilder webViewBuilder;
        // セッションのサイズでWebViewを作成
        webViewBuilder = new WebViewBuilder((int)SessionManager.MyPage.BackWebViewSize);
        // If the URL already has a query, each '?' in the access-code suffix becomes '&'. A URL
        // "p?x=1" joined with a suffix "?k=v" would give "p?x=1&k=v".
        if (MyPageDto.WebViewUrl.Contains("?")) 
        {
            webViewBuilder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt.Replace('?', '&');
        } 
        else 
        {
            webViewBuilder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt;
        }
        webViewBuilder.IsStatusUpdate = true;
        return webViewBuilder;
    }

    /// <summary>
    /// Single-member enums supply NameAndDepth values for the builders in this class.
    /// </summary>
    enum BackgroundDepth
    {Background}

    enum BannerDepth
    {Banner}

    /// <summary>
    /// 前面のパターンのパネルを作成します。
    /// </summary>
    /// <returns>前面のパターンのパネル。</returns>
    private IVFPanelBuilder CreatePortionPanel()
    {
        // Like the menu base panel, this starts off screen and is kept in PortionPanel for the
        // animation controller.
        return new VFPanelBuilder(
            (portionPanel) => 
            {
                PortionPanel = portionPanel;
            })
        {
            NameAndDepth = PanelDepth.Portion,
            LocalPosition = ScreenUtil.OffscreenPosition,
            Children = { this.CreateHeroinePortionBuilder() }
        };
    }

    /// <summary>
    /// ヒロインのパターンを表示するゲームオブジェクトビルダーを作成します。
    /// </summary>
    /// <returns>ヒロインの髪のゲームオブジェクトビルダー。</returns>
    private IVFGameObjectBuilder CreateHeroinePortionBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = PortionDepth.HeroineHair,
            Texture = MyPageTexture.HeroinePortion,
            LocalPosition = new VFPosition(0f, 0f, 0f),
        };
    }

    enum PortionDepth
    {HeroineHair}


    /// <summary>
    /// 最前面のパネルを作成します。
    /// </summary>
    /// <returns>最前面のパネル。</returns>
    private IVFPanelBuilder CreateForegroundPanel()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Foreground;
        // The notice bar is added only when the page data has at least one notice.
        if (MyPageDto.NoticeBarDtoList != null && MyPageDto.NoticeBarDtoList.Count != 0)
        {
            panelBuilder.Children.Add(MyPageNoticeBarHelper.Create(MyPageDto));
        }
        panelBuilder.Children.Add(this.CreateAppealTimeButtonBuilder());
        panelBuilder.Children.Add(this.CreateStartButtonBuilder());
        // The event button, and therefore SpriteAnim, exists only while an event is open.
        if (SessionManager.Event.IsEventOpen)
        {
            panelBuilder.Children.Add(this.CreateGoEventMyPageButtonBuilder());
        }

        //マイページバッジチェック
        if (MyPageDto.BadgeDtoList != null && MyPageDto.BadgeDtoList.Count != 0)
        {
            // Every badge whose ID is not yet recorded as shown in MyPagePrefs creates a new-badge
            // object.
            foreach (var badgeDto in MyPageDto.BadgeDtoList)
            {
                //バッジを表示したかどうかをチェック
                if (!MyPagePrefs.IsShowedBadgeId(badgeDto.BadgeId))
                {
                    // Created directly on the news menu object with a null callback rather than
                    // added to this panel's children.
                    MyPageBadgeHelper.CreateMyPageMenuNewBadge().Create(MyPageMenuBuildHelper.NewsMenuBase, null);
                }
            }
        }

        //ルート選択ポップアップを無効にしていないときに表示
        if (!MyPagePrefs.DisableDoubtSelectPopup)
        {
            // The change-route badge is shown unless the route-select popup has been disabled in
            // prefs.
            MyPageBadgeHelper.CreateMyPageMenuChangeRouteNewBadge().Create(MyPageMenuBuildHelper.ChangeRouteMenuBase, null);
        }

        return panelBuilder;
    }

    public enum ForegroundDepth
    {
        StartButtonForeground, StartButton, AppealTimeButton, StaminaBadgeBase, StaminaBadgeLabel,
        FeverIconBadgeOn, FeverIconBadgeOff, NoticeBackground, NoticeLabel, EventMyPageButton,
        EventOtokozukanButton, MyPageBadge, MyPageMenu
    }

    public enum MenuBaseDepth
    {
        MenuBase, Logo, FlickBannerGuide, NewsBadge, PresentBoxBadgeBase, PresentBoxBadgeLabel
    }

    /// <summary>
    /// アピールタイムボタンのゲームオブジェクトビルダーを作成します。
    /// </summary>
    /// <returns>アピールタイムボタンのゲームオブジェクトビルダー。</returns>
    private IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = ForegroundDepth.AppealTimeButton;
        builder.Sprite = MyPageAtlas.AppealTimeButton;
        builder.LocalPosition = new VFPosition(174f, -144f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += delegate(GameObject gameObject) { ButtonUtility.PressedScaleUpEffect(gameObject); };
        // Clicking moves to the AppealTime scene.
        builder.OnClick = () => Scene.AppealTime.Move();
        //スタミナバッジ
        if (SessionManager.UserStatus.Stamina > 0)
        {
            builder.Children.Add(MyPageBadgeHelper.CreateStaminaBadge());
        }
        //フィーバー中バッジ
        if (SessionManager.AppealTime.FeverStartFlag)
        {
            builder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOn());
            builder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOff());
        }
        // The button is enabled according to AppealTimeReleaseFlagFromWeb in the page data.
        builder.IsEnabled += () => MyPageDto.AppealTimeReleaseFlagFromWeb;

        return builder;
    }

    /// <summary>
    /// スタートボタンのゲームオブジェクトビルダーを作成します。
    /// </summary>
    /// <returns>スタートボタンのゲームオブジェクトビルダー。</returns>
    private IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        // The start button's IsEnabled reads this session flag, so setting it here leaves the
        // button enabled until other code clears it.
        SessionManager.Download.IsBytesDownload = true;
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = ForegroundDepth.StartButton;
        builder.Sprite = MyPageAtlas.StartButton;
        //イベントリンクボタンが存在する場合は、スタートボタンが中央に来るよう修正
        builder.LocalPosition = SessionManager.Event.IsEventOpen ? new VFPosition(40f, -267f, 0f) : new VFPosition(0f, -267f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.IsEnabled += () => SessionManager.Download.IsBytesDownload;
        // Disabled is set to white.
        builder.Disabled = Color.white;
        builder.OnClick = () =>
        {
            // The save-slot flag shows the save-slot UI; without it the story starts directly.
            if (MyPageDto.SaveSlotFlagFromWeb)
            {
                SaveSlotBuildHelper.Create();
            }
            else
            {
                StoryManager.StartStory();
            }
        };

        return builder;
    }

    /// <summary>
    /// イベントへボタンのゲームオブジェクトビルダーを作成します。
    /// </summary>
    /// <returns>イベントへボタンのゲームオブジェクトビルダー。</returns>
    private IVFGameObjectBuilder CreateGoEventMyPageButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = ForegroundDepth.EventMyPageButton;
        builder.Sprite = MyPageAtlas.EventLinkButton;
        builder.LocalPosition = new VFPosition(-242f, -354f, 0f);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += delegate(GameObject gameObject)
        {
            // A sprite animation is attached with a bottom-left pivot and paused until the slide
            // effect ends.
            SpriteAnim = gameObject.AddComponent<UISpriteAnimationEx>();
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.BottomLeft;
            SpriteAnim.namePrefix = "button_mypage_link_event_";
            SpriteAnim.loop = false;
            SpriteAnim._frames = new int[] { 6, 2, 2, 2, 2, 2, 2, 2 };
            SpriteAnim.Pause();
        };
        builder.OnClick = () => ExecutEntry();

        return builder;
    }

    /// <summary>
    /// Registers for the event and then, once each texture is ready, either moves to the event
    /// MyPage or goes through the initial download scene first.
    /// </summary>
    private void ExecutEntry()
    {
        int count = 0;
        // The scene moves only after every texture in TextureList has been counted. With an empty
        // list the callback is run once directly so the scene change still follows.
        Action callback = () =>
        {
            count++;
            // With 3 textures, the third call moves on. The check uses ">=", so any later calls
            // also pass it.
            if(count >= SessionManager.Event.TextureList.Count)
            {
                SessionManager.Event.IsEventSceneDisplay = true;
                StorySnsPrefs.ResetPrefs();
                EvidenceBarPrefs.ResetPrefs();
                SessionManager.Story.SeasonId = SeasonId.Event;
                // Both a zero value and a value older than the session's LastUpdate route through
                // InitDownload with "EventMypage" as the next scene; otherwise the scene moves
                // directly.
                long lastUpdate = DownloadPrefs.GetEventLastUpdate();
                //イベントのマスタを一度も取得していないケース
                if (lastUpdate == 0)
                {
                    SessionManager.Download.NextSceneName = "EventMypage";
                    Scene.InitDownload.Move();
                }
                //何かしらのマスタが更新されている
                else if (lastUpdate < SessionManager.Download.LastUpdate)
                {
                    SessionManager.Download.NextSceneName = "EventMypage";
                    Scene.InitDownload.Move();
                }
                else
                {
                    Scene.EventMypage.Move();
                }
            }
        };

        // Cleared before the entry request is sent.
        SessionManager.Event.EntryExecuteFlag = false;
        new EventEntryDao((result) => 
        {
            if (result)
            {
                // Same freshness test as in the callback; it decides whether missing textures are
                // downloaded at all.
                long lastUpdate = DownloadPrefs.GetEventLastUpdate();
                bool isMasterUpdate = false;
                //マスタ更新されているかをチェック
                if(lastUpdate == 0 || lastUpdate < SessionManager.Download.LastUpdate)
                {
                    isMasterUpdate = true;
                }
                // Each texture produces exactly one callback, either after its download or
                // immediately.
                foreach (var textrue in SessionManager.Event.TextureList)
                {
                    //マスタに更新があり、テクスチャが存在しない時のみダウンロードする
                    if(isMasterUpdate && !textrue.IsExist)
                    {
                        new VFDownloadDao(
                            textrue,
                            (resorce, ret) =>
                            {
                                callback.Invoke();
                            }).Execute();
                    }
                    else
                    {
                        callback.Invoke();
                    }
                }
                if (SessionManager.Event.TextureList.Count == 0)
                {
                    callback.Invoke();
                }
            }
            else
            {
                // The entry failure popup is shown only when a network connection is reachable.
                if(ConnectionUtil.GetConnectionType() != NetworkReachability.NotReachable)
                {
                    EventEntryPopup popup = new EventEntryPopup();
                    popup.Create(null);
                }
            }
        }).Execute();
    }



    /// <summary>
    /// エフェクトパネルを作成します。
    /// </summary>
    /// <returns>エフェクトパネル。</returns>
    private IVFPanelBuilder CreateEffectPanel()
    {
        // Added last in PanelList, after the base and portion panels whose callbacks fill
        // BasePanel and PortionPanel.
        return new VFPanelBuilder()
        {
            Name = "EffectAnimation",
            Children = { this.CreateMyPageEffectPrefabBuilder() }
        };
    }

    /// <summary>
    /// マイページのエフェクトプレハブのゲームオブジェクトビルダーを作成します。
    /// </summary>
    /// <returns>エフェクトプレハブのゲームオブジェクトビルダー。</returns>
    private IVFGameObjectBuilder CreateMyPageEffectPrefabBuilder()
    {
        // Filled by the prefab creation delegate and read later by the Update delegate.
        MypageAnimationController controller = null;
        VFAnimationController animController = null;

        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(delegate(GameObject gameObject)
        {
            controller = gameObject.GetComponent<MypageAnimationController>();
            // Passes the panels captured earlier by the Base and Portion panel builders.
            controller.BasePanel = this.BasePanel;
            controller.PatternPanel = this.PortionPanel;
            // The animation controller is looked up only for the default background. With a
            // character image, the end actions below run immediately on creation.
            if (String.IsNullOrEmpty(MyPageDto.CharaFileName))
            {
                animController = gameObject.GetComponentInChildren<VFAnimationController>();
            }
            if (animController != null)
            {
                // The end actions wait for the slide animation to finish.
                animController.OnAnimationEnd = new Action(() =>
                {
                    if (SessionManager.Event.IsEventOpen)
                    {
                        // Only reached when an event is open, which is also the only case that
                        // assigns SpriteAnim.
                        SpriteAnim.Play();
                        MyPageEventButtonBalloonBuildHelper.Create(MyPageDto.EventTermNoticeBalloonText, MyPageDto.EventTermNoticeBalloonImageFile);
                        MyPageEventButtonBalloonBuildHelper.Controller.PlayStart();
                    }
                    // Marks the slide effect as finished.
                    IsSlideEffectEnd = true;
                });
            }
            else
            {
                // With no animation controller, the event button animation and balloon start
                // immediately.
                if (SessionManager.Event.IsEventOpen)
                {
                    SpriteAnim.Play();
                    MyPageEventButtonBalloonBuildHelper.Create(MyPageDto.EventTermNoticeBalloonText, MyPageDto.EventTermNoticeBalloonImageFile);
                    MyPageEventButtonBalloonBuildHelper.Controller.PlayStart();
                }
                IsSlideEffectEnd = true;
            }
        });
        prefabBuilder.Prefab = new MypageEffectPrefab();
        prefabBuilder.Name = "MyPageEffectPrefab";
        // Adds a per-update delegate to any existing one; it polls IsSlideEffectStart.
        prefabBuilder.Update = prefabBuilder.Update + delegate()
        {
            if (IsSlideEffectStart)
            {
                // PlaySlide runs only for the default background, but the flag is cleared in both
                // cases so this block runs once per start.
                if (String.IsNullOrEmpty(MyPageDto.CharaFileName))
                {
                    controller.PlaySlide();
                }
                IsSlideEffectStart = false;

                // The MyPage tutorial begins right after the slide starts, when registration is at
                // step TA00.
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA00)
                {
                    MyPageTutorialHelper.Create();
                    MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00Popup1);
                }
            }
        };

        return prefabBuilder;
    }
    #endregion
}
/// <summary>
/// マイページセッションを表すクラス。
/// </summary>
public class MyPageSession
{
    /// <summary>
    /// お役立ち物置のストック数
    /// </summary>
    public int StockReceivableCount { get; set; }
    
    /// <summary>
    /// メインポップアップ(お役立ち物置・挑戦状)表示が必要がどうか
    /// </summary>
    public bool IsLeadPopupNeed { get; set; }
    
    /// <summary>
    /// お知らせポップアップを表示したかどうか
    /// </summary>
    public bool IsNewsPopupShowed { get; set; }
    
    /// <summary>
    /// 戻るWebViewのサイズ
    /// </summary>
    public WebViewSize BackWebViewSize { get; set; }

    /// <summary>
    /// 導入ストーリーのストーリー番号
    /// </summary>
    public int PromotionStoryId { get; set; }
    
    /// <summary>
    /// ワンタイムバッジID
    /// </summary>
    public int OneTimeBadgeId { get; set; }
    
    /// <summary>
    /// 挑戦状の数量
    /// </summary>
    public int ChallengeReceivableCount { get; set; }
    
    /// <summary>
    /// 挑戦状お知らせの表示フラグ
    /// </summary>
    public bool IsChallengeNoticeFlag { get; set; }
}
/// <summary>
/// マイページテクスチャを表すクラス。
/// </summary>
public static class MyPageTexture
{
    /// <summary>
    /// マイページ背景テクスチャを保持しています。
    /// </summary>
    public static readonly IVFTexture Background = new DlTexture("bg_mypage.png");

    /// <summary>
    /// メニューベースのテクスチャを保持しています。
    /// </summary>
    public static readonly IVFTexture MenuBase = new DlTexture("bg_mypage_menubase.png");

    /// <summary>
    /// ヒロインの髪のテクスチャを保持しています。
    /// </summary>
    public static readonly IVFTexture HeroinePortion = new VFTexture("object_mypage_pattern_heroine.png", ResourceDirectory.MyPageTexture);

    /// <summary>
    /// 早期クリアの受賞通知のポップアップ画像テクスチャを保持しています。
    /// </summary>
    public static readonly IVFTexture EarlyClearPopup = new DlTexture("object_mypage_popup_earlyclear.png");
    
    /// <summary>
    /// 共通背景テクスチャ（通常）
    /// </summary>
    public static readonly IVFTexture ZukanLevelUpPopupBGNormal = new DlTexture("bg_otokozukanlevelup_popup_normal.png");
    
    /// <summary>
    /// 共通背景テクスチャ（特殊）
    /// </summary>
    public static readonly IVFTexture ZukanLevelUpPopupBGSpecal = new DlTexture("d2_bg_otokozukanlevelup_popup_special.png");
    /// <summary>
    /// Event button balloon textures, built from names without file extensions and with a null
    /// directory argument, unlike the entries above.
    /// </summary>
    public static readonly IVFTexture BalloonEvendEarlyEnd = new VFTexture("object_event_button_balloon_early_clear_end", null);
    public static readonly IVFTexture BalloonEvendEnd = new VFTexture("object_event_button_balloon_event_end", null);
    public static readonly IVFTexture BalloonEvendNormal = new VFTexture("object_event_button_balloon_normal", null);
}
