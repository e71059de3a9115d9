/*
 * Builds and runs the season's my page. DaoList fetches the banner data and the my page DTO. The
 * DTO must be stored before PanelList and Init read it. PanelList lays out the header, banner,
 * background, menu base, foreground, effect and optional web view panels. Init waits for every
 * listed image download, then shows the queued popups one at a time. At the end it either starts
 * the offer animation or raises IsSlideEffectStart. The effect prefab's Update polls that flag to
 * play the slide and tutorial once. It then sets IsSlideEffectEnd.
 */
using U = LANNEZO;
using System;
using UnityEngine;

public class DoubtThreeMyPageScene : U.Core.AbstractVFScene
{
	private enum BackgroundDepth
	{
		Background,
	}

	private enum BannerDepth
	{
		Banner,
	}

	public enum MenuBaseDepth
	{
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

	public enum ForegroundDepth
	{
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
        EventOtokozukanButton,
	}

	private enum EffectDepth
	{
		ButtonRoot,
		Square,
		Stripe,
		Heroine,
		Logo,
		Rect,
		HeroineParts,
		Triangle,
	}

    /// <summary>
    /// The next position in MyPagePopupList that ShowPopupInOrder will open. Init resets it to 0.
    /// </summary>
    private int PopupIndex;

    /// <summary>
    /// Set to true only by the effect prefab, either when the slide animation ends or at once when
    /// there is no animation controller.
    /// </summary>
    public static bool IsSlideEffectEnd = false;
    private MyPageDto MyPageDto { get; set; }

	/// <summary>
	/// This is a one-shot handshake. Init or the popup chain sets it to true, and the effect
	/// prefab's Update consumes it and sets it back to false.
	/// </summary>
	public static bool IsSlideEffectStart { get; set; }

    /// <summary>
    /// Assigned by the menu base panel's creation callback, then handed to the animation controller
    /// in the effect prefab.
    /// </summary>
    private GameObject BasePanel;
    private GameObject PortionPanel;
	private UISpriteAnimationEx SpriteAnim;

    protected override System.Collections.Generic.IList<U.Core.IVFDao> DaoList
    {
        get
        {
            var daoList = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.MypageAndroid);
			daoList.Add(new DoubtThreeMypageDao((myPageDto) =>
			{
				// The fetched DTO is kept for PanelList and Init, which dereference it without a
				// null check.
				MyPageDto = myPageDto;

				if (SessionManager.MyPage.IsLeadPopupNeed)
				{
					// When a lead popup is needed, the popup banner DAOs are queued through
					// AddDaoList in addition to the returned list.
					var popupDao = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.PopupAndroid);
                        foreach (var item in popupDao)
                        {
                            AddDaoList(item);
                        }
				}
			}));
            return daoList;
        }
    }

    public override U.Core.IVFResourceBGM BGM
    {
        get { return ResourceBGM.ADTBGM01; }
    }

    public override System.Collections.Generic.IList<U.Core.IVFPanelBuilder> PanelList
    {
        get
        {
            var panelList = new System.Collections.Generic.List<U.Core.IVFPanelBuilder>();
            panelList.Add(HeaderBuildHelper.CreateMypageHeaderPanel(MyPageDto));
            panelList.Add(BannerBuildHelper.CreateBannerPanel(BannerType.MypageAndroid));
            panelList.Add(CreateBackgroundPanel());
            panelList.Add(CreateMenuBasePanel());
            panelList.Add(CreateForegroundPanel());
            panelList.Add(CreateEffectPanel());
            // The web view panel is added only when the DTO carries a non-empty URL.
            if(!String.IsNullOrEmpty(MyPageDto.WebViewUrl)){
                panelList.Add(CreateReturnWebViewBuilder());
            }
            return panelList;
        }
    }

    public override void Init()
    {
        var Count = 0;
        // Counts finished downloads, whatever their result. When the count reaches the list size,
        // popups or the slide start. For example, with 3 images the third completion triggers it.
        Action Callback = () =>
        {
            Count++;

            if (Count == MyPageDto.DownloadImageList.Count)
            {
                if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
                {
                    ShowPopupInOrder();
                }
                else
                {
                    IsSlideEffectStart = true;
                }
            }
        };

		// Starting at 0 means that every visit to the scene replays the popup queue from the first
		// entry.
		PopupIndex = 0;
        //変数格納
        SessionManager.Story.LoveMeterStartAngle = 0;
        SessionManager.Story.IsFromBetweenStory = false;

		IsSlideEffectStart = false;
        IsSlideEffectEnd = false;

        SessionManager.Shop.IsEventMotedoTabSelect = false;
        SessionManager.Shop.IsStaminaTabSelect = false;
        SessionManager.Event.IsEventSceneDisplay = false;
        SessionManager.Story.IsEventAllRouteClearStoryRead = false;

        // With no downloads the counting callback would never fire, so the same popup-or-slide
        // branch runs directly here.
        if (MyPageDto.DownloadImageList.Count == 0)
        {
            if (MyPageDto.MyPagePopupList != null && MyPageDto.MyPagePopupList.Count != 0)
            {
                ShowPopupInOrder();
            }
            else
            {
                IsSlideEffectStart = true;
            }
        }
        else
        {
            foreach(var texture in MyPageDto.DownloadImageList)
            {
                new U.Core.VFDownloadDao(texture, (resorce, ret) =>
                {
                    NoBackUpHelper.SetBackupAttribute(U.Core.VFDownloadDirectory.Persistent.Path);
                    Callback.Invoke();
                }).Execute();
            }
        }
    }

    /// <summary>
    /// Opens one popup and passes itself as that popup's close callback, so the queue advances one
    /// entry per close. For example, with 2 popups: index 0 opens and the index becomes 1. Its
    /// close opens index 1 and the index becomes 2. The next close finds 2 &lt; 3 and finishes.
    /// </summary>
    private void ShowPopupInOrder()
    {
        if (MyPageDto.MyPagePopupList.Count < PopupIndex + 1)
        {
            // A pending offer takes over from the slide. In that case IsSlideEffectStart is not
            // set here.
            if (SessionManager.Offer.CurrentOfferDto != null)
            {
                SessionManager.Offer.IsOffer = true;
                OfferAnimationBuildHelper.LoadAndStartInitialAnimation();
            }
            else
            {
                IsSlideEffectStart = true;
            }
            return;
        }

        // A null entry is skipped by advancing the index and recursing immediately.
        if (MyPageDto.MyPagePopupList[PopupIndex] == null)
        {
            PopupIndex++;
            ShowPopupInOrder();
            return;
        }

        MyPageDto.MyPagePopupList[PopupIndex].Create(ShowPopupInOrder);
        PopupIndex++;
    }

    private U.Core.IVFPanelBuilder CreateBackgroundPanel()
    {
        var panelBuilder = new U.Core.VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Background;
        panelBuilder.Children.Add(CreateBackgroundBuilder());
        MyPageMenuBuildHelper.Create();
        return panelBuilder;
    }

    private U.Core.IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new U.Core.VFGameObjectBuilder();
        builder.NameAndDepth = BackgroundDepth.Background;
        // A character background uses the copy in the persistent "still_doubt_three" folder when
        // one exists. Otherwise it shows a transparent placeholder and loads the image from the
        // server into its UITexture after the object is created.
        if (!String.IsNullOrEmpty(MyPageDto.CharaFileName))
        {
            //キャラ背景
            var isExist = new U.Core.VFTexture(MyPageDto.CharaFileName,
                new U.Core.VFDownloadDirectory(U.Core.VFDownloadDirectory.Persistent, "still_doubt_three")).IsExist;
            if (isExist)
            {
                builder.Texture = new U.Core.VFTexture(MyPageDto.CharaFileName,
                    new U.Core.VFDownloadDirectory(U.Core.VFDownloadDirectory.Persistent, "still_doubt_three"));
            }
            else
            {
                builder.Texture = new U.Core.VFTexture("TransparencyBG.png");

                builder.AddSetting += (gameObject) =>
                {
                    // Builds the server base plus "/" plus the file name, for example base X and
                    // a.png give "X/a.png".
                    var url = string.Format("{0}/" + MyPageDto.CharaFileName, SrcServer.OtokoFile);
                    UITexture texture = gameObject.GetComponent<UITexture>();
                    U.Core.VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, texture));
                };
            }

            // The character background is stretched to the full display width at a fixed height of
            // 783.
            builder.Height = 783;
            builder.Width = (int)ScreenUtil.DisplayWidth;
            builder.LocalPosition = new U.Core.VFPosition(0, 0, 0);
        }
        else
        {
            //デフォルト背景
            builder.Texture = DoubtThreeMyPageTexture.Background;
            builder.LocalPosition = new U.Core.VFPosition(U.Core.VFPositionType.Center);
        }

        return builder;
    }

    private U.Core.IVFPanelBuilder CreateMenuBasePanel()
    {
        // The callback stores the created panel so that the effect prefab can give it to its
        // animation controller.
        return new U.Core.VFPanelBuilder((basePanel) => { BasePanel = basePanel; })
        {
            NameAndDepth = PanelDepth.Base,
            LocalPosition = ScreenUtil.OffscreenPosition,
            Children =
            {
                CreateMenuBaseBuilder(),
            },
        };
    }

    private U.Core.IVFGameObjectBuilder CreateMenuBaseBuilder()
    {
        return new U.Core.VFGameObjectBuilder()
        {
            NameAndDepth = MenuBaseDepth.MenuBase,
            Texture = DoubtThreeMyPageTexture.MenuBase,
            LocalPosition = new U.Core.VFPosition(-80, -47, 0),
        };
    }

	private U.Core.IVFPanelBuilder CreateReturnWebViewBuilder()
	{
        var builder = new WebViewBuilder((int)SessionManager.MyPage.BackWebViewSize);
        // When the page URL already has a query string, every '?' in the access code string is
        // replaced with '&'. For example, "page?id=1" followed by "?code" becomes
        // "page?id=1&code".
        if (MyPageDto.WebViewUrl.Contains("?"))
        {
            builder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt.Replace('?', '&');
        }
        else
        {
            builder.Url = ApServer.WebRoot.Path + MyPageDto.WebViewUrl + WebCgi.AccessCodeCommonEncrypt;
        }

        builder.IsStatusUpdate = true;
        
        return builder;
	}

    private U.Core.IVFPanelBuilder CreateForegroundPanel()
    {
        var panelBuilder = new U.Core.VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Foreground;

        // The notice bar is added only when the list has entries.
        if (MyPageDto.NoticeBarDtoList != null && MyPageDto.NoticeBarDtoList.Count != 0)
        {
            panelBuilder.Children.Add(MyPageNoticeBarHelper.Create(MyPageDto));
        }

        panelBuilder.Children.Add(CreateAppealTimeButtonBuilder());
        panelBuilder.Children.Add(CreateStartButtonBuilder());

        if (SessionManager.Event.IsEventOpen)
        {
            panelBuilder.Children.Add(CreateGoEventMyPageButtonBuilder());
        }
        // Creates a new badge on the news menu base for each badge id not yet recorded as shown.
        // These badges are created immediately and are not children of this panel.
        if (MyPageDto.BadgeDtoList != null && MyPageDto.BadgeDtoList.Count != 0)
        {
            foreach (var badge in MyPageDto.BadgeDtoList)
            {
                if (!MyPagePrefs.IsShowedBadgeId(badge.BadgeId))
                {
                    MyPageBadgeHelper.CreateMyPageMenuNewBadge().Create(MyPageMenuBuildHelper.NewsMenuBase);
                }
            }
        }


        return panelBuilder;
    }

    private U.Core.IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
    {
        var builder = new U.Core.VFButtonBuilder();
        builder.Sprite = MyPageAtlas.AppealTimeButton;
        builder.LocalPosition = new U.Core.VFPosition(174, -144, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += (gameObject) => { ButtonUtility.PressedScaleUpEffect(gameObject); };
        builder.OnClick = () =>
        {
            Scene.DoubtThreeAppealTime.Move();
        };

        // The stamina badge appears only when stamina is positive. Both fever badges, on and off,
        // are added together when fever has started.
        if (SessionManager.UserStatus.Stamina > 0)
        {
            builder.Children.Add(MyPageBadgeHelper.CreateStaminaBadge());
        }
        if (SessionManager.DoubtThreeAppealTime.FeverStartFlag)
        {
            builder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOn());
			builder.Children.Add(MyPageBadgeHelper.CreateFeverIconBadgeOff());
        }

        // Evaluated each time the enabled state is checked, so it follows the DTO's current flag.
        builder.IsEnabled += () => { return MyPageDto.AppealTimeReleaseFlagFromWeb; };

        return builder;
    }

    private U.Core.IVFGameObjectBuilder CreateStartButtonBuilder()
    {
        // Building the button sets this flag to true. The IsEnabled check below reads it, so other
        // code can disable the button by clearing the flag.
        SessionManager.Download.IsBytesDownload = true;

        var builder = new U.Core.VFButtonBuilder();
        builder.NameAndDepth = ForegroundDepth.StartButton;
        builder.Sprite = MyPageAtlas.StartButton;
        // The button shifts 40 to the right when the event button is also shown.
        builder.LocalPosition = SessionManager.Event.IsEventOpen ? new U.Core.VFPosition(40, -267, 0) : new U.Core.VFPosition(0, -267, 0);
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        builder.IsEnabled += () => { return SessionManager.Download.IsBytesDownload; };
        // A white disabled color leaves the sprite untinted while the button is disabled.
        builder.Disabled = Color.white;

        builder.OnClick = () =>
        {	
            // A save slot flag from the web opens slot selection instead of starting the story
            // directly.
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

	private U.Core.IVFGameObjectBuilder CreateGoEventMyPageButtonBuilder()
	{
		var builder = new U.Core.VFButtonBuilder();
		builder.NameAndDepth = ForegroundDepth.EventMyPageButton;
		builder.Sprite = MyPageAtlas.EventLinkButton;
		builder.LocalPosition = new U.Core.VFPosition(-242, -354, 0);
		builder.SE = ResourceSE.SE_01;
		// The added sprite animation starts paused. The effect prefab plays it once the slide has
		// ended, and only while the event is open, which is the same condition that creates this
		// button.
		builder.AddSetting += (gameObject) =>
		{
			SpriteAnim = gameObject.AddComponent<UISpriteAnimationEx>();
			var widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.BottomLeft;
            SpriteAnim.namePrefix = "button_mypage_link_event_";
            SpriteAnim.loop = false;
            SpriteAnim._frames = new int[] { 6, 2, 2, 2, 2, 2, 2, 2 };
            SpriteAnim.Pause();
		};
		builder.OnClick = () => { ExecutEntry(); };

		return builder;
	}

    /// <summary>
    /// Sends the event entry request. On success it downloads the missing event textures when the
    /// event data is outdated, counting each texture as done, and once all are counted it switches
    /// scenes. With an empty TextureList the counting callback never fires and no scene change
    /// happens.
    /// </summary>
    private void ExecutEntry()
    {
		int Cnt = 0;
		Action Callback = () =>
		{
			Cnt++;
			if (Cnt == SessionManager.Event.TextureList.Count)
			{
				SessionManager.Event.IsEventSceneDisplay = true;

				//ストーリースニップをリセットです
				StorySnsPrefs.ResetPrefs();
				//エビデンスバーをリセットです
				EvidenceBarPrefs.ResetPrefs();

				SessionManager.Story.SeasonId = SeasonId.Event;

				//最新
				long eventLastUpdate = DownloadPrefs.GetEventLastUpdate();
				// A last update of 0 and one older than the server's value both route through the
				// download scene, which then moves on to "EventMypage". For example, 100 < 120
				// means a download first.
				if (eventLastUpdate == 0)
				{
					SessionManager.Download.NextSceneName = "EventMypage";
					Scene.InitDownload.Move();
					return;
				}
				if ( eventLastUpdate < SessionManager.Download.LastUpdate)
				{
					SessionManager.Download.NextSceneName = "EventMypage";
					Scene.InitDownload.Move();
					return;
				}

				Scene.EventMypage.Move();
			}
		};

		//初期化
		SessionManager.Event.EntryExecuteFlag = false;

		new EventEntryDao((result) =>
		{
			if (result)
			{
				long eventLastUpdate = DownloadPrefs.GetEventLastUpdate();

				bool lastUpdateFlag = false;
				// Uses the same staleness rule as the scene switch. When the data is current,
				// every texture counts at once without a download.
				if (eventLastUpdate == 0 || eventLastUpdate < SessionManager.Download.LastUpdate)
				{
					lastUpdateFlag = true;
				}

				foreach (var vfTexture in SessionManager.Event.TextureList)
				{
					if (lastUpdateFlag && !vfTexture.IsExist)
					{
						new U.Core.VFDownloadDao(vfTexture, (resorce, ret) => { Callback.Invoke(); }).Execute();
					}
					else
					{
						Callback.Invoke();
					}
				}
			}
			else
			{
				// The entry failure popup is shown only when the network is reachable.
				if (ConnectionUtil.GetConnectionType() != NetworkReachability.NotReachable)
				{
					var Popup = new EventEntryPopup();
					Popup.Create();
				}
			}
		}).Execute();

    }

    private U.Core.IVFPanelBuilder CreateEffectPanel()
    {
        var panelBuilder = new U.Core.VFPanelBuilder();
		panelBuilder.Name = "EffectAnimation";
        // Name and depth are set separately here rather than through NameAndDepth.
        panelBuilder.Depth = 2;

        // Outside the DoubtThree season the panel stays empty, so nothing in this file sets
        // IsSlideEffectEnd.
        if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
        {
			panelBuilder.Children.Add(CreateMyPageDoubtThreeEffectPrefabBuilder());
			panelBuilder.Children.Add(CreateDoubtThreeHeroineBuilder());
        }
        
        return panelBuilder;
    }

    private U.Core.IVFGameObjectBuilder CreateMyPageDoubtThreeEffectPrefabBuilder()
    {
        DoubtThreeMypageAnimationController controller = null;
        U.Core.VFAnimationController animController = null;

        // The animation controller is looked up only when there is no character file. With a
        // character background, the end steps run at once in the else branch instead of waiting
        // for the slide animation.
        var builder = new U.Core.VFPrefabBuilder((gameObject) =>
        {
            controller = gameObject.GetComponent<DoubtThreeMypageAnimationController>();
            controller.BasePanel = BasePanel;

            if (String.IsNullOrEmpty(MyPageDto.CharaFileName))
            {
                animController = gameObject.GetComponentInChildren<U.Core.VFAnimationController>();
            }

            if(animController != null)
            {
                animController.OnAnimationEnd = () =>
                {
                    if (SessionManager.Event.IsEventOpen)
                    {
                        SpriteAnim.Play();
                        MyPageEventButtonBalloonBuildHelper.Create(
                            MyPageDto.EventTermNoticeBalloonText,
                            MyPageDto.EventTermNoticeBalloonImageFile
                            );
                        MyPageEventButtonBalloonBuildHelper.Controller.PlayStart();
                    }
                    IsSlideEffectEnd =true;
                };
            }
            else
            {
                if (SessionManager.Event.IsEventOpen)
                {
                    SpriteAnim.Play();
                    MyPageEventButtonBalloonBuildHelper.Create(
                        MyPageDto.EventTermNoticeBalloonText,
                        MyPageDto.EventTermNoticeBalloonImageFile
                        );
                    MyPageEventButtonBalloonBuildHelper.Controller.PlayStart();
                }
                IsSlideEffectEnd =true;
            }
        });

        builder.Prefab = new DoubtThreeMypageEffectPrefab();
        builder.Name = "DoubtThreeMyPageEffectPrefab";
        var scale = Vector3.zero;
        // The scale is 1 without a character file and 0 with one, which hides the effect prefab
        // behind the character background.
        builder.UpdateScale += () => 
        {
            if (String.IsNullOrEmpty(MyPageDto.CharaFileName))
            {
                scale = Vector3.one;
            }
            else
            {
                scale = Vector3.zero;
            }
            return scale;
        };
		

		// Polled every frame and does nothing until IsSlideEffectStart is set. It plays the slide
		// only when there is no character file, and shows the tutorial once before clearing its
		// pref. Resetting the flag at the end keeps all of this to one run per trigger.
		builder.Update += () =>
        {
            if (!IsSlideEffectStart)
            {
                return;
            }

            if (String.IsNullOrEmpty(MyPageDto.CharaFileName))
            {
                controller.PlaySlide();
            }

			if (DoubtThreeMyPagePrefs.IsTutorialShow)
			{
				DoubtThreeMypageTutorial.CreatePanelBuilder().Create();
				DoubtThreeMyPagePrefs.IsTutorialShow = false;
			}

            IsSlideEffectStart = false;
        };

        return builder;
    }
    
    private U.Core.IVFGameObjectBuilder CreateDoubtThreeHeroineBuilder()
    {
        return new U.Core.VFGameObjectBuilder
        {
            NameAndDepth = EffectDepth.Heroine,
            Texture = DoubtThreeMyPageTexture.HeroinePortion,
            LocalPosition = new U.Core.VFPosition(0, 0, 0),
        };
    }
}
