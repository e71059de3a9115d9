/*
 * Builds a slide-up mobile menu: a background bar of story icon buttons plus a full-screen tap
 * mask, with a small status machine that drives the bar's vertical slide. Create must run first.
 * Building the background sets the shared Position, DisplayPositionY and WaitingPositionY, which
 * Show and the per-frame UpdatePosition callback then read. Show and Hide only change Status. The
 * callback moves Position by elapsed time, snaps it at either end, and switches Status to Apparent
 * or Waiting. Icons, the close button and the mask also set Status directly. Which icons are
 * added, and where the how-to-play icon sits, depend on story flags read at build time.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// メニュー系のメニューをもつ
/// ストーリー/SNS アイコン
/// ストーリー/チャット アイコン
/// 天上人ノート アイコン
/// Who is Doubt アイコン
/// キャラクタープロファイル アイコン
/// how to playアイコン
/// </summary>
public static class MobileMenuBuildHelper
{
	// Episode ID
	private const int DoubtPrologueEpisodeId = 1;			// doubt 前章
	private const int DoubtTwoPrologueEpisodeId = 21;			// doubt two 前章
	private const int DoubtThreePrologueEpisodeId = 31;			// doubt three 前章
	/// <summary>
	/// Together with the three prologue ids above, an episode equal to this disables the Who is
	/// Doubt icon.
	/// </summary>
	private const int CharaFileEpisodeId = 999;

    // 座標
    private const float LeftIconPositionX = -129f;
    /// <summary>
    /// Three icon columns spaced 129 apart, centred on 0.
    /// </summary>
    private const float CenterIconPositionX = 0f;
    private const float RightIconPositionX = 129f;
    /// <summary>
    /// The upper icon row is at y 90 and the lower row at y -35, both relative to the background.
    /// </summary>
    private const float UpperIconPositionY = 90f;
    private const float DownerIconPositionY = -35f;

    // その他
    private const float SlideSpeed = 1000f;
    /// <summary>
    /// Used both as the background's pixel height and as the distance the bar travels between its
    /// hidden and shown positions.
    /// </summary>
    private const float MobileDisplayHeight = 364f;
    private const float PositionDefaultZero = 0f;

    /// <summary>
    /// Each builder takes one of these as NameAndDepth. The values run from Mask 0 to CloseButton 8
    /// in declaration order.
    /// </summary>
    private enum Depth
    {
        Mask = 0,
        Background,
        StorySnsIcon,
        StoryChatIcon,
        NotesIcon,
        WhoIsDoubtIcon,
        CharaProfileIcon,
        HowToPlayIcon,
        CloseButton,
    };

    /// <summary>
    /// Normal cycle: Waiting, then SlideIn on Show, then Apparent once the bar reaches
    /// DisplayPositionY, then SlideOut on Hide, close, mask tap or flick, then back to Waiting.
    /// Buttons that set Waiting directly skip the slide.
    /// </summary>
    public enum MobileMenuStatus
    {
        Waiting,
        SlideIn,
        Apparent,
        SlideOut,
    };

    public static MobileMenuStatus Status { get; set; }
    public static bool IsMaskEnabled { get; set; }
    /// <summary>
    /// Assigned when the background is built; after that only its Y changes, and the update
    /// callback returns it every frame.
    /// </summary>
    private static VFPosition Position;
    private static float DisplayPositionY;
    /// <summary>
    /// Set from DisplayPositionY in CreateMobileBackgroundBuilder: -236.5 - 364 - 10 = -610.5.
    /// </summary>
    private static float WaitingPositionY;

    /// <summary>
    /// Must run before Show, because building the background is what sets the positions used for
    /// sliding.
    /// </summary>
    public static void Create()
    {
        // 情報作成
        CreateBackgroundPanel().Create(null);

        // Starting in Waiting makes the first update pin the bar at WaitingPositionY and clear the
        // mask flag.
        Status = MobileMenuStatus.Waiting;
    }

    /// <summary>
    /// SPメニューを表示する
    /// </summary>
    public static void Show()
    {
        // Resetting Y first means every slide-in starts from the hidden position, even if Show is
        // called part-way through a slide-out.
        Position.Y = WaitingPositionY;
        Status = MobileMenuStatus.SlideIn;
    }

    /// <summary>
    /// SPメニューを隠す
    /// </summary>
    public static void Hide()
    {
        // Only the status changes here; the UpdatePosition callback does the actual downward
        // movement.
        Status = MobileMenuStatus.SlideOut;
    }

    /// <summary>
    /// 背景パネルの作成
    /// </summary>
    private static IVFPanelBuilder CreateBackgroundPanel()
    {
        // The mask is added after the background, and both sit under a panel at the MobileMenu
        // depth.
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.MobileMenu,
            Children = 
            {
                CreateMobileBackgroundBuilder(),
				CreateMaskBuilder(),
            },
        };
    }

	/// <summary>
	/// SPメニュー 背景の作成
	/// </summary>
	private static IVFGameObjectBuilder CreateMobileBackgroundBuilder()
    {
        // 座標の初期化
        DisplayPositionY = -236.5f;         // フッターに隠れないようにしたい
        // The hidden position is one full panel height plus 10 below the shown position: -236.5 -
        // 364 - 10 = -610.5.
        WaitingPositionY = (DisplayPositionY - MobileDisplayHeight) - 10.0f;
        Position = new VFPosition(PositionDefaultZero, WaitingPositionY, 0f);

        // 作成
		var builder = new VFGameObjectBuilder(null)
		{
            NameAndDepth = Depth.Background,
			Sprite = MobileMenuAtlas.Background,
			Height = (int)MobileDisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = Position,
            Children = 
            {
                CreateCloseButtonBuilder(),
				CreateStorySnsIconBuilder(),	// SNS
				CreateStoryChatIconBuilder(),	// Chat
                CreateNotesIconBuilder(),
            },
		};

        // イースターエッグ用メニュー
        if(SessionManager.Story.IsDoubtSeason == true && SessionManager.Story.IsPromotionStoryRead == false)
        {
			// Added only in the doubt season while the promotion story is unread.
			builder.Children.Add(CreateWhoisdoubtIconBuilder());
        }
        
        // キャラファイル用メニュー
        if(SessionManager.Story.IsEventAllRouteClearStoryRead == false && SessionManager.Story.IsPromotionStoryRead == false)
        {
            // Added only while neither the all-route-clear story nor the promotion story has been
            // read.
            builder.Children.Add(CreateCharaProfileIconBuilder());
        }
        // Always added last. Its slot is picked from the same flags so that it does not overlap
        // the optional icons above.
        builder.Children.Add(CreateHowtoplayIconBuilder());

        // スライドイン処理
        builder.UpdatePosition += () =>
        {
            // Runs each time the builder asks for a position, and always returns the shared
            // Position.
            switch (Status)
			{
                case MobileMenuStatus.SlideIn:

                    // イン
                    if (Position.Y < DisplayPositionY)
                    {
                        // Movement scales with frame time. At 60 fps, deltaTime is about 0.0167,
                        // so the bar rises about 16.7 units per frame and covers the 374-unit
                        // distance in about 0.37 s.
                        Position.Y += Time.deltaTime * SlideSpeed;
                    }
                    else
                    {
                        // The last step can overshoot, so the bar is snapped exactly to
                        // DisplayPositionY before it is marked Apparent.
                        Position.Y = DisplayPositionY;
                        Status = MobileMenuStatus.Apparent;

                        // During tutorial step TD04, the tutorial advances once the menu is fully
                        // shown.
                        if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04) {
							// チュートリアル進行
							StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD04Arrow2);
                        }
                    }
                    break;

                case MobileMenuStatus.SlideOut:

                    // アウト
                    if (WaitingPositionY < Position.Y)
                    {
                        // Slide-out has no snap here. The Waiting branch pins the exact position
                        // on the next update.
                        Position.Y -= Time.deltaTime * SlideSpeed;
                    }
                    else
                    {
                        Status = MobileMenuStatus.Waiting;
						// Footer buttons are restored only after the bar has finished sliding
						// away.
						FooterBuildHelper.RevertFooterButtonsState();
                    }
                    break;

                case MobileMenuStatus.Waiting:

					// Pinning Y on every update while Waiting makes a direct switch to Waiting
					// hide the bar instantly.
					Position.Y = WaitingPositionY;
					IsMaskEnabled = false;
                    break;
            }

            return Position;
        };

        return builder;
    }

	/// <summary>
	/// 閉じるボタンを作る
	/// </summary>
	private static IVFGameObjectBuilder CreateCloseButtonBuilder()
	{
        // Sits at y 170, above the icon rows, relative to the background.
        return new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.CloseButton,
			Sprite = MobileMenuAtlas.CloseButton,
            LocalPosition = new VFPosition( PositionDefaultZero, 170f, PositionDefaultZero ),
            SE = ResourceSE.SE_02,
            OnClick = () =>
            {
                Status = MobileMenuStatus.SlideOut;
            },
        };
	}
    
    /// <summary>
    /// ストーリー/SNSボタンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateStorySnsIconBuilder()
    {
        // Left column of the upper row.
        return new VFButtonBuilder(null)
        {
			// 共通部分
            NameAndDepth = Depth.StorySnsIcon,
			Sprite = MobileMenuAtlas.StorySnsIcon,
            LocalPosition = new VFPosition(LeftIconPositionX, UpperIconPositionY, PositionDefaultZero),
			SE = ResourceSE.SE_01,
            OnClick = () =>
            {
            	// SNSシーンに遷移する
				if (string.IsNullOrEmpty(SessionManager.Story.StorySnsScriptFileName) == false)
				{
					// The search flag and the SNS prefs are reset before the scene change, so the
					// SNS scene opens fresh.
					SessionManager.StorySns.IsSearch = false;
                    StorySnsPrefs.ResetPrefs();
					Scene.StorySns.Move();
				}
            },
            IsEnabled = () =>
			{
                // Mirrors the OnClick guard: the icon is enabled only when an SNS script name is
                // set.
                return string.IsNullOrEmpty(SessionManager.Story.StorySnsScriptFileName) == false;
			},
		};
    }
    
    /// <summary>
    /// ストーリー/チャットボタンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateStoryChatIconBuilder()
    {
        // Centre column of the upper row.
        return new VFButtonBuilder(null)
        {
			// 共通部分
            NameAndDepth = Depth.StoryChatIcon,
			Sprite = MobileMenuAtlas.StoryChatIcon,
            LocalPosition = new VFPosition(PositionDefaultZero, UpperIconPositionY, PositionDefaultZero),
			SE = ResourceSE.SE_01,
            OnClick = () =>
            {
				// Proceeds when at least one of the three chat script names is set, the same test
				// IsEnabled uses. Priority is story chat, then group chat, then common group chat;
				// the first non-empty one wins.
				if( ( string.IsNullOrEmpty( SessionManager.Story.StoryChatScriptFileName ) && string.IsNullOrEmpty( SessionManager.Story.GroupChatScriptFileName ) && string.IsNullOrEmpty( SessionManager.Story.CommonGroupChatScriptFileName ) ) == false )
                {
					if( string.IsNullOrEmpty( SessionManager.Story.StoryChatScriptFileName ) == false )
					{
						SessionManager.StoryChatTalk.IsSearch = false;
						Scene.StoryChat.Move();
					}
					else if( string.IsNullOrEmpty( SessionManager.Story.GroupChatScriptFileName ) == false )
					{
						SessionManager.DoubtTwoStoryChatTalk.IsSearch = false;
						Scene.DoubtTwoStoryChat.Move();
					}
					else if( string.IsNullOrEmpty( SessionManager.Story.CommonGroupChatScriptFileName ) == false )
					{
						SessionManager.DoubtThreeStoryChatTalk.IsSearch = false;
						Scene.DoubtThreeStoryChat.Move();
					}
                }
            },
            IsEnabled = () =>
			{
				return string.IsNullOrEmpty( SessionManager.Story.StoryChatScriptFileName ) == false || string.IsNullOrEmpty( SessionManager.Story.GroupChatScriptFileName ) == false || string.IsNullOrEmpty( SessionManager.Story.CommonGroupChatScriptFileName ) == false;
			},
		};
    }

	/// <summary>
	/// 天上人ノートボタンを作る
	/// </summary>
	private static IVFGameObjectBuilder CreateNotesIconBuilder()
	{
		// Right column of the upper row.
		return new VFButtonBuilder(null)
		{
			// 共通部分
			NameAndDepth = Depth.NotesIcon,
			Sprite = MobileMenuAtlas.NotesIcon,
			LocalPosition = new VFPosition(RightIconPositionX, UpperIconPositionY, PositionDefaultZero),
			SE = ResourceSE.SE_01,
			OnClick = () =>
			{
				// 天上人ノートメモに遷移
				if (string.IsNullOrEmpty(SessionManager.Story.StoryMemoScriptFileName) == false)
				{
					// The footer is disabled while the memo display is open, and the menu is
					// parked in Waiting so it disappears at once.
					FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.AllButtonsDisableState);
					MemoDisplayBuildHelper.Create();
					Status = MobileMenuStatus.Waiting;
				}

				// チュートリアルの制御
				if(SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04) {
					// This tutorial step is set on every click during TD04, even when no memo
					// script name is set.
					StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD04Popup2_1);
				}

			},
			IsEnabled = () =>
			{
				return (string.IsNullOrEmpty(SessionManager.Story.StoryMemoScriptFileName) == false);
			},
		};
	}

	/// <summary>
	/// Who is Doubt ボタンを作る
	/// </summary>
	private static IVFGameObjectBuilder CreateWhoisdoubtIconBuilder()
	{
		// Uses a literal position near the lower-left slot instead of the column and row
		// constants.
		return new VFButtonBuilder(null)
		{
			// 共通部分
			NameAndDepth = Depth.WhoIsDoubtIcon,
			Sprite = MobileMenuAtlas.WhoisdoubtIcon,
			LocalPosition = new VFPosition( -127f, -33f, 0f ),
			SE = ResourceSE.SE_01,
		    OnClick = () =>
		    {
				// Opens the catalog and parks the menu in Waiting, leaving the footer state
				// unchanged.
				DoubtMenCatalogBuildHelper.Create();
				Status = MobileMenuStatus.Waiting;
		    },
			IsEnabled = () =>
			{
				// 前章除く
				return SessionManager.Story.EpisodeId != DoubtPrologueEpisodeId && SessionManager.Story.EpisodeId != DoubtTwoPrologueEpisodeId && SessionManager.Story.EpisodeId != DoubtThreePrologueEpisodeId && SessionManager.Story.EpisodeId != CharaFileEpisodeId;
			},
		};
	}
    
    /// <summary>
    /// キャラクタープロファイルボタンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateCharaProfileIconBuilder()
    {
        // Centre column of the lower row.
        return new VFButtonBuilder(null)
        {
			// 共通部分
            NameAndDepth = Depth.CharaProfileIcon,
			Sprite = MobileMenuAtlas.CharaProfileIcon,
            LocalPosition = new VFPosition(PositionDefaultZero, DownerIconPositionY, PositionDefaultZero),
			SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // Picks the profile page by season. DoubtPart, LovePart and any other season open
                // the base profile URL; DoubtTwo and DoubtThree have their own URLs.
                switch (SessionManager.Story.SeasonId)
                {
                    // プロフィール遷移
                    case SeasonId.DoubtPart:
                    case SeasonId.LovePart:

                        // キャラクタプロフィール遷移
                        WebViewPopupBuildHelper.Create(WebCgi.StoryCharacterProfile.Url, null);

                        break;

					case SeasonId.DoubtTwo:

						// キャラクタプロフィール遷移
						WebViewPopupBuildHelper.Create(WebCgi.DoubtTwoStoryCharacterProfile.Url, null);

						break;

					case SeasonId.DoubtThree:

						// キャラクタプロフィール遷移
						WebViewPopupBuildHelper.Create(WebCgi.DoubtThreeStoryCharacterProfile.Url, null);

						break;

					default:
                        WebViewPopupBuildHelper.Create(WebCgi.StoryCharacterProfile.Url, null);
                        break;
                }

                // SPメニューを閉じる
                Status = MobileMenuStatus.Waiting;
				// Unlike the other buttons that park the menu in Waiting, this one also restores
				// the footer buttons.
				FooterBuildHelper.RevertFooterButtonsState();
            },
        };
    }
    
    /// <summary>
    /// 解説ボタンを作る
    /// </summary>
    private static IVFGameObjectBuilder CreateHowtoplayIconBuilder()
    {
        // Lower row; the column is chosen from story flags.
        return new VFButtonBuilder(null)
        {
			// 共通部分
            NameAndDepth = Depth.HowToPlayIcon,
			Sprite = MobileMenuAtlas.HowtoplayIcon,	
        }
        .Do((builder) =>
        {
            // Check order matters. With the all-route story read, the profile icon is absent, so
            // this icon takes the centre. In the doubt season with both stories unread, Who is
            // Doubt is on the left and the profile in the centre, so this icon goes right.
            // Otherwise it takes the left slot.
            if(SessionManager.Story.IsEventAllRouteClearStoryRead)
            {
                // 中央配置
                builder.LocalPosition = new VFPosition(CenterIconPositionX, DownerIconPositionY, PositionDefaultZero);
            }
            else if(SessionManager.Story.IsPromotionStoryRead)
            {
                builder.LocalPosition = new VFPosition(LeftIconPositionX, DownerIconPositionY, PositionDefaultZero);
            }
            else if(SessionManager.Story.IsDoubtSeason)
            {
                builder.LocalPosition = new VFPosition( RightIconPositionX, DownerIconPositionY, PositionDefaultZero );
            }
            else
            {
                builder.LocalPosition = new VFPosition(LeftIconPositionX, DownerIconPositionY, PositionDefaultZero);
            }
        })
        .Do((builder) =>
        {
			// Opens the how-to-play screen and parks the menu in Waiting, leaving the footer state
			// unchanged.
			builder.SE = ResourceSE.SE_01;
			builder.OnClick = () =>
			{
                HowToPlayBuildHelper.Create();
				Status = MobileMenuStatus.Waiting;
			};
        });
    }

    /// <summary>
    /// マスク
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // 初期化
        IsMaskEnabled = false;

        // Covers the body area at full display width and works only while IsMaskEnabled is true. A
        // tap or a downward flick starts the slide-out.
        var builder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = ScreenUtil.BodyAreaPosition,
			Height = (int)ScreenUtil.BodyAreaHeight,
			Width = (int)ScreenUtil.DisplayWidth,
			IsEnabled = () =>
			{
				// Cleared at build time and on every Waiting update.
				return IsMaskEnabled;
			},
			OnClick = () =>
			{
				Status = MobileMenuStatus.SlideOut;
			},
			FlickType = VFFlickType.TopBottom,
			FlickThreshold = 20f,
        };

		// Only a Bottom flick closes the menu; a Top flick is ignored.
		builder.OnFlick += (direction) =>
		{
			if (direction == VFFlickDirection.Bottom)
			{
				Status = MobileMenuStatus.SlideOut;
			}
		};

        return builder;
    }
}
