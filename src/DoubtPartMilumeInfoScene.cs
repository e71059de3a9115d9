/*
 * Builds the milume judgement info screen: a common header, a story footer and an info panel whose
 * layout depends on SessionManager.Story.IsFirstPlay. Both layouts show the rank image and eleven
 * labels read from SessionManager.Story.DoubtPartMilumeInfo. The first-play layout puts them in a
 * scroll view over a 1145-high background, and the repeat layout makes them children of a fixed
 * background. A start button hands control back to StoryManager.AfterGettingStoryInfoProcess. The
 * incentive-banner helpers record the campaign ID and run IncentiveCampaignActivationDao, then
 * offer to open the installed app or the store through a yes/no popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// クイズ【地方入門ミルメ判定】シーン.
/// </summary>
public class DoubtPartMilumeInfoScene : AbstractVFScene
{
	#region constant

	/// <summary>初回プレイ背景画像の高さ.</summary>
	private const int FirstPlayBackgroundImageHeight = 1145;

	/// <summary>判定開始ボタンのベース画像の高さ.</summary>
	private const int DoubtStartButtonBaseImageHeight = 100;

	#endregion

	#region private プロパティ

	/// <summary>
	/// スクロールビューの高さ
	/// </summary>
	private int ScrollViewHeight
	{
		get
		{
			// This is the body area minus the 100-high button base; for example, a BodyAreaHeight
			// of 960 gives 860. The cast drops any fraction of BodyAreaHeight before the
			// subtraction.
			return (int)ScreenUtil.BodyAreaHeight - DoubtStartButtonBaseImageHeight;
		}
	}

	#endregion

	/// <summary>
	/// 背景ミュージックを取得します。
	/// </summary>
	public override IVFResourceBGM BGM
	{
		get { return ResourceBGM.BGM08; }
	}

	/// <summary>
	/// 画面のレイアウトを作るために必要な情報リストを取得します。
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList
	{
		get 
		{
			// A new list is built on every read, so the info panel reflects IsFirstPlay and
			// DoubtPartMilumeInfo as they stand at that moment.
			return new List<IVFPanelBuilder> 
			{
				// ヘッダー
				HeaderBuildHelper.CreateCommonHeaderPanel(),

				// フッター
				FooterBuildHelper.CreateFooterPanel(
					FooterBuildHelper.FooterType.Story,
					FooterBuildHelper.DoubtPartMilumeInfoSceneState),

                CreateMilumeInfoPanel(),
			};
		}
	}

	/// <summary>
	/// ここのレイアウトを作るために必要な情報を取得します。
	/// </summary>
	/// <returns>ミルメ情報のパネル</returns>
	private IVFPanelBuilder CreateMilumeInfoPanel()
	{
		VFPanelBuilder panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.Background;
		// The button base is added in both layouts; only the background branch below differs.
		panel.Children.Add(CreateButtonBaseBuilder());

		// Repeat plays get a fixed background. A first play gets a scroll view that holds the
		// taller first-play background, the rank image and the labels.
		if (!SessionManager.Story.IsFirstPlay)
		{
			panel.Children.Add(CreateRoundPlayBackgroundBuilder());
		}
		else
		{
			panel.Children.Add(CreateScrollViewBuilder());
		}

		return panel;
	}

	/// <summary>
	/// ボタンベースのレイアウトを作るために必要な情報を取得します。
	/// </summary>
	/// <returns>ボタンベースのレイアウト</returns>
	private IVFGameObjectBuilder CreateButtonBaseBuilder()
	{
		// The sliced base spans the full display width at y -284 and carries the start button as
		// its child.
		return new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.ButtonBase,
			Texture = DoubtPartMilumeInfoTexture.ButtonBase,
			SpriteType = UIBasicSprite.Type.Sliced,
			Position = new VFPosition(0, -284, 0),
			Width = (int)ScreenUtil.DisplayWidth,
			Children = { CreateButtonBuilder() }
		};
	}

	/// <summary>
	/// ボタンを作るために必要な情報を取得します。
	/// </summary>
	/// <returns>地方入門ミルメ判定開始ボタン</returns>
	private IVFGameObjectBuilder CreateButtonBuilder()
	{
		// Building the button sets the shared flag to true. IsEnabled reads the flag through a
		// delegate, so code that later sets it to false disables the button.
		SessionManager.Download.IsBytesDownload = true;

		VFButtonBuilder button = new VFButtonBuilder();
		button.NameAndDepth = Depth.Button;
		button.Texture = DoubtPartMilumeInfoTexture.DoubtPartStartButton;
		button.Position = new VFPosition(4, -293, 0);
		button.SE = ResourceSE.SE_01;
		button.IsEnabled += delegate { return SessionManager.Download.IsBytesDownload; };
		button.Disabled = Color.white;
		// A click passes false to StoryManager.AfterGettingStoryInfoProcess. The press also plays
		// SE_01 and uses the scale-up press effect added below.
		button.OnClick += delegate
		{
			// 【地方入門ミルメ判定】
			StoryManager.AfterGettingStoryInfoProcess(false);
		};
		button.AddSetting += ButtonUtility.PressedScaleUpEffect;
		return button;
	}

	/// <summary>
	/// クイズがもうすでにやったことがあれば、こっちの背景を使います
	/// </summary>
	/// <returns>既にやった背景オブジェクト</returns>
	private IVFGameObjectBuilder CreateRoundPlayBackgroundBuilder()
	{
        // The rank image and label group are children of this background at y 10, so they are
        // placed with it as their parent.
        VFGameObjectBuilder parentObjectBuilder = new VFGameObjectBuilder()
		{
			NameAndDepth = Depth.Background,
			Texture = DoubtPartMilumeInfoTexture.RoundPlayBackground,
            Position = new VFPosition(0, 10, 0),
            Children = { CreateRankImageBuilder(), CreateMissCountAndHurdleMilumeLabels() },
		};
        return parentObjectBuilder;
	}

    /// <summary>
    /// スクロールビューを作成します
    /// </summary>
    /// <returns>出来上がったスクロールビューパネル</returns>
    private IVFPanelBuilder CreateScrollViewBuilder()
    {
        VFScrollViewBuilder scrollViewBuilder = new VFScrollViewBuilder();
        scrollViewBuilder.NameAndDepth = PanelDepth.ScrollView;
        // The height comes from ScrollViewHeight, so the view leaves out the 100 pixels used by
        // the start-button base.
        scrollViewBuilder.Height = ScrollViewHeight;
        scrollViewBuilder.Width = (int)ScreenUtil.DisplayWidth;
        // Both 572 margins equal FirstPlayBackgroundImageHeight 1145 halved and truncated.
        scrollViewBuilder.MarginTop = 572;
        scrollViewBuilder.MarginBottom = 572;
        scrollViewBuilder.Position = new VFPosition(0, 65, 0);
        // Momentum lets the content keep moving for a moment after a drag is released.
        scrollViewBuilder.DragEffect = UIScrollView.DragEffect.Momentum;
        // The first-play panel is the only child of the scroll view.
        scrollViewBuilder.Children.Add(CreateFirstPlayPanelBuilder());
        return scrollViewBuilder;
    }
    
    /// <summary>
    /// クイズがまだやったことがなければ、こっちの背景を使います
    /// </summary>
    /// <returns>クイズしたことないの背景オブジェクト</returns>
    private IVFPanelBuilder CreateFirstPlayPanelBuilder()
    {
        // Here the background, rank image and labels are siblings in one panel, not children of
        // the background as in the repeat layout.
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.Foreground;
        panel.Children.Add(CreateFirstPlayBackgroundBuilder());
        panel.Children.Add(CreateRankImageBuilder());
        panel.Children.Add(CreateMissCountAndHurdleMilumeLabels());
        
        return panel;
    }
    
    /// <summary>
    /// クイズしたことない背景は長すぎで、ハイトを再調整します
    /// </summary>
    /// <returns>クイズしたことないの背景オブジェクト</returns>
    private IVFGameObjectBuilder CreateFirstPlayBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = DoubtPartMilumeInfoTexture.FirstPlayBackground;
        builder.Height = FirstPlayBackgroundImageHeight;
        // This runs when the object is created and moves the background so its top edge sits at
        // half the scroll-view height. With BodyAreaHeight 960, y = 860/2 - 1145/2 = 430 - 572.5 =
        // -142.5, and the top edge is -142.5 + 572.5 = 430.
        builder.AddSetting += delegate (GameObject gameObject)
        {
            builder.LocalPosition = new VFPosition(0,
                (ScreenUtil.BodyAreaHeight - DoubtStartButtonBaseImageHeight) / 2f - builder.Height / 2f,
                0);
            // SubmissionFlagが立っていなければドラッグでスクロールできるようにする
            if (!SessionManager.UserStatus.SubmissionFlag)
            {
                // UIDragScrollView passes drags on this object to the enclosing scroll view.
                // Without it, dragging on the background does not scroll the view.
                gameObject.AddComponent<UIDragScrollView>();
            }
        };
        return builder;
    }

    /// <summary>
    /// ステッカーレイヤーを作るために必要な情報を取得します。
    /// </summary>
    /// <returns>ステッカーレイヤーのゲームオブジェクト</returns>        
    private IVFGameObjectBuilder CreateRankImageBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.RankImage;
        // RankImageFileName already holds an IVFTexture and is used directly as the texture. The
        // image sits at (130, 6).
        builder.Texture = SessionManager.Story.DoubtPartMilumeInfo.RankImageFileName;
        builder.Position = new VFPosition(130, 6, 0);
        // 初回プレイ限定
        if (SessionManager.Story.IsFirstPlay)
        {
            // SubmissionFlagが立っていなければドラッグでスクロールできるようにする
            if (!SessionManager.UserStatus.SubmissionFlag)
            {
                // Only the first-play layout has a scroll view to forward drags to. As with the
                // background, the component is added only while SubmissionFlag is false.
                builder.AddSetting += delegate (GameObject gameObject)
                {
                    gameObject.AddComponent<UIDragScrollView>();
                };
            }
        }

        return builder;
    }
    
    /// <summary>
    /// 獲得に必要なミス回数や獲得できるマイルを作るために必要な情報を取得します。
    /// </summary>
    /// <returns>獲得に必要なミス回数や獲得できるマイルのゲームオブジェクト</returns>        
    private IVFGameObjectBuilder CreateMissCountAndHurdleMilumeLabels()
    {
        // Groups eleven labels at the origin: the S-rank hurdle value, then five rows from least
        // to most misses, each with a miss count and its milume reward.
        VFGameObjectBuilder parentObjectBuilder = new VFGameObjectBuilder();
        parentObjectBuilder.NameAndDepth = Depth.LabelBase;
        parentObjectBuilder.Position = new VFPosition(0, 0, 0);
        parentObjectBuilder.Children.Add(CreateSRankHurdleMilumeLabelBuilder());
        parentObjectBuilder.Children.Add(CreateLeastMissCountLabelBuilder());
        parentObjectBuilder.Children.Add(CreateLeastMissReceiveMilumeLabelBuilder());
        parentObjectBuilder.Children.Add(CreateLessMissCountLabelBuilder());
        parentObjectBuilder.Children.Add(CreateLessMissReceiveMilumeLabelBuilder());
        parentObjectBuilder.Children.Add(CreateMiddleMissCountLabelBuilder());
        parentObjectBuilder.Children.Add(CreateMiddleMissReceiveMilumeLabelBuilder());
        parentObjectBuilder.Children.Add(CreateMoreMissCountLabelBuilder());
        parentObjectBuilder.Children.Add(CreateMoreMissReceiveMilumeLabelBuilder());
        parentObjectBuilder.Children.Add(CreateMostMissCountLabelBuilder());
        parentObjectBuilder.Children.Add(CreateMostMissReceiveMilumeLabelBuilder());

        return parentObjectBuilder;
    }
    
    /// <summary>
    /// Sランクハードルマイルラベル
    /// </summary>
    /// <returns>Sランクハードルマイルラベル</returns>        
    private IVFGameObjectBuilder CreateSRankHurdleMilumeLabelBuilder()
    {
        // marginTop shifts the base y of 208 to 180. The value uses font size 40 in a 50-wide
        // right-aligned box.
        int marginTop = -28;
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.SRankHurdleMilume.ToString()),
            FontSize = 40,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-27, marginTop + 208, 0),
            Height = 40,
            Width = 50,
            Alignment = NGUIText.Alignment.Right
        };
    }
    
    /// <summary>
    /// 0回です！！ のラベル
    /// </summary>
    /// <returns>0回です！！ のラベル</returns>        
    private IVFGameObjectBuilder CreateLeastMissCountLabelBuilder()
    {
        // Count labels sit at x -130 in a 35-wide box and reward labels sit at x -8 in a 50-wide
        // box, both right-aligned. The rows run at y 101, 53, 5, -43 and -91, each 48 below the
        // last.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.LeastMissCount.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-130, 101, 0),
            Height = 30,
            Width = 35,
            Alignment = NGUIText.Alignment.Right
        };
    }
    
    /// <summary>
    /// ラベル付き獲得ミルメ の数値ラベル
    /// </summary>
    /// <returns>ラベル付き獲得ミルメ の数値ラベル</returns>        
    private IVFGameObjectBuilder CreateLeastMissReceiveMilumeLabelBuilder()
    {
        // This is the reward for the least-miss row, on the same y 101 as its count.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.LeastMissReceiveMilume.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-8, 101, 0),
            Height = 30,
            Width = 50,
            Alignment = NGUIText.Alignment.Right
        };
    }
    
    /// <summary>
    /// 1回です！！ のラベル
    /// </summary>
    /// <returns>1回です！！ のラベル</returns>        
    private IVFGameObjectBuilder CreateLessMissCountLabelBuilder()
    {
        // Second row, 48 below the first at y 53.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.LessMissCount.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-130, 53, 0),
            Height = 30,
            Width = 35,
            Alignment = NGUIText.Alignment.Right
        };
    }
    
    /// <summary>
    /// ラベル付き獲得ミルメ の数値ラベル
    /// </summary>
    /// <returns>ラベル付き獲得ミルメ の数値ラベル</returns>        
    private IVFGameObjectBuilder CreateLessMissReceiveMilumeLabelBuilder()
    {
        // Reward paired with LessMissCount on the y 53 row.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.LessMissReceiveMilume.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-8, 53, 0),
            Height = 30,
            Width = 50,
            Alignment = NGUIText.Alignment.Right
        };
    }

    /// <summary>
    /// 2回です！！ のラベル
    /// </summary>
    /// <returns>2回です！！ のラベル</returns>        
    private IVFGameObjectBuilder CreateMiddleMissCountLabelBuilder()
    {
        // Third row at y 5.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MiddleMissCount.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-130, 5, 0),
            Height = 30,
            Width = 35,
            Alignment = NGUIText.Alignment.Right
        };
    }   
    
    /// <summary>
    /// ラベル付き獲得ミルメ の数値ラベル
    /// </summary>
    /// <returns>ラベル付き獲得ミルメ の数値ラベル</returns>        
    private IVFGameObjectBuilder CreateMiddleMissReceiveMilumeLabelBuilder()
    {
        // Reward paired with MiddleMissCount on the y 5 row.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MiddleMissReceiveMilume.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-8, 5, 0),
            Height = 30,
            Width = 50,
            Alignment = NGUIText.Alignment.Right
        };
    }
    
    /// <summary>
    /// 3回です！！ のラベル
    /// </summary>
    /// <returns>3回です！！ のラベル</returns>        
    private IVFGameObjectBuilder CreateMoreMissCountLabelBuilder()
    {
        // Fourth row at y -43.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MoreMissCount.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-130, -43, 0),
            Height = 30,
            Width = 35,
            Alignment = NGUIText.Alignment.Right
        };
    }
    
    /// <summary>
    /// ラベル付き獲得ミルメ の数値ラベル
    /// </summary>
    /// <returns>ラベル付き獲得ミルメ の数値ラベル</returns>        
    private IVFGameObjectBuilder CreateMoreMissReceiveMilumeLabelBuilder()
    {
        // Reward paired with MoreMissCount on the y -43 row.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MoreMissReceiveMilume.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-8, -43, 0),
            Height = 30,
            Width = 50,
            Alignment = NGUIText.Alignment.Right
        };
    }
    
    /// <summary>
    /// 4〜回です！！ のラベル
    /// </summary>
    /// <returns>4〜回です！！ のラベル</returns>        
    private IVFGameObjectBuilder CreateMostMissCountLabelBuilder()
    {
        // Last row at y -91, showing MostMissCount.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MostMissCount.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-130, -91, 0),
            Height = 30,
            Width = 35,
            Alignment = NGUIText.Alignment.Right
        };
    } 
    
    /// <summary>
    /// ラベル付き獲得ミルメ の数値ラベル
    /// </summary>
    /// <returns>ラベル付き獲得ミルメ の数値ラベル</returns>        
    private IVFGameObjectBuilder CreateMostMissReceiveMilumeLabelBuilder()
    {
        // Reward paired with MostMissCount; this is the bottom value of the group.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.Story.DoubtPartMilumeInfo.MostMissReceiveMilume.ToString()),
            FontSize = 28,
            FontColor = SiteSettings.SiteColorMain,
            Position = new VFPosition(-8, -91, 0),
            Height = 30,
            Width = 50,
            Alignment = NGUIText.Alignment.Right
        };
    } 

    /// <summary>
    /// 背景のために使うマスク
    /// </summary>
    /// <returns>マスク</returns>        
    private IVFGameObjectBuilder CreateBackgroundMaskBuilder()
    {
        // This mask covers the full display at the origin. No texture or sprite is assigned here.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0, 0, 0),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth
        };
    } 

    /// <summary>
    /// 成果報酬広告画像を作るために必要な情報を取得します。
    /// </summary>
    /// <returns>成果報酬広告の広告画像オブジェクト</returns>        
    private IVFGameObjectBuilder CreateIncentiveBannerBuilder()
    {
        // The banner is a 405 by 140 button at y -508. whiteBG.png shows until the downloaded
        // banner image is drawn into its UITexture.
        VFButtonBuilder button = new VFButtonBuilder();
        button.NameAndDepth = Depth.Banner;
        button.Position = new VFPosition(0, -508, 0);
        button.Texture = new VFTexture("whiteBG.png", null);
        button.Width = 405;
        button.Height = 140;
        button.OnClick += delegate
        {
            // The campaign ID is stored in SessionManager.Shop before the activation request runs.
            SessionManager.Shop.CampaignId = SessionManager.Story.DoubtPartMilumeInfo.MIncentiveCampaignId;

            // CheckOwn on the URL scheme picks the branch. Both branches run
            // IncentiveCampaignActivationDao and ignore its bool result, so the follow-up popup is
            // built in the callback whatever ret is.
            if (InstallAppInfoUtil.CheckOwn(SessionManager.Story.DoubtPartMilumeInfo.UrlScheme))
            {
                new IncentiveCampaignActivationDao((bool ret) =>
                {
                    OpenInstallApp(SessionManager.Story.DoubtPartMilumeInfo.UrlScheme);
                }).Execute();
            }
            else
            {
                new IncentiveCampaignActivationDao((bool ret) =>
                {
                    GotoAppliStore(SessionManager.Story.DoubtPartMilumeInfo.LeadUrl);
                }).Execute();
            }
        };
        button.AddSetting += delegate (GameObject gameObject)
        {
            // The banner URL is SrcServer.Incentive, a slash and IncentiveBannerImageFileName. The
            // download runs as a coroutine on the scene controller and draws into this object's
            // UITexture.
            var url = SrcServer.Incentive + "/" + SessionManager.Story.DoubtPartMilumeInfo.IncentiveBannerImageFileName;
            var texture = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, texture));
        };
        return button;
    }

    /// <summary>
    /// インストール済みアプリ起動用の確認ポップアップを作ります。
    /// </summary>
    /// <param name="url_scheme">インストール済みアプリ起動URLスキーム</param>
    private void OpenInstallApp(string url_scheme)
    {
        // YES opens the scheme with Application.OpenURL. The NO handler is null.
        PopupBuildHelper.CreateCommonYesNoPopup(
            CreateOpenInstallAppPopupLabelBuilderList(),
            PopUpAtlas.ButtonPopupYes, // YES ボタン画像
            PopUpAtlas.ButtonPopupNO,  // NO ボタン画像
            delegate
            {
                // 起動スキームのサイトコードが「zldk」の場合、「2ldk」に置換
                if (url_scheme.Contains("zldk"))
                {
                    // Replace swaps every occurrence. The change is made to the captured parameter
                    // only when YES is pressed.
                    url_scheme = url_scheme.Replace("zldk", "2ldk");
                }
                Application.OpenURL(url_scheme);
            },
            null,                            // NO 押下時処理
            PopUpAtlas.CommonMaskBackground // 半透明のマスク画像
        );
    }

    /// <summary>
    /// アプリストア遷移用の確認ポップアップを作ります。
    /// </summary>
    /// <param name="store_url">アプリストア遷移用URL</param>
    private void GotoAppliStore(string store_url)
    {
        PopupBuildHelper.CreateCommonYesNoPopup(
            CreateGotoAppliStorePopupLabelBuilderList(),
            PopUpAtlas.ButtonPopupYes, // YES ボタン画像
            PopUpAtlas.ButtonPopupNO,  // NO ボタン画像
            delegate
            {
                // The store link opens through VLinkPlugin with the store URL, the fixed "25",
                // SiteSettings.ContentsId and UserPrefs.DlapUid.
                VLinkPlugin.OpenStoreLink(store_url, "25", SiteSettings.ContentsId, UserPrefs.DlapUid);
            },
            null,                            // NO 押下時処理
            PopUpAtlas.CommonMaskBackground  // 半透明のマスク画像
        );
    }

    /// <summary>
    /// インストール済みアプリ起動用の確認ポップアップに表示するラベルのリストを作ります。
    /// </summary>
    /// <returns>ラベルのリスト</returns>
    private IList<IVFGameObjectBuilder> CreateOpenInstallAppPopupLabelBuilderList()
    {
        // Both confirmation lists hold the same label from CreateGotoAppliStoreLabel, so the
        // open-app popup and the store popup show the same text.
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();

        // インストール済みアプリ起動用の確認の文面
        list.Add(CreateGotoAppliStoreLabel());

        return list;
    }

    /// <summary>
    /// アプリストア遷移用の確認ポップアップに表示するラベルのリストを作ります。
    /// </summary>
    /// <returns>ラベルのリスト</returns>
    private IList<IVFGameObjectBuilder> CreateGotoAppliStorePopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();

        // アプリストア遷移用の確認の文面
        list.Add(CreateGotoAppliStoreLabel());

        return list;
    }

    /// <summary>
    /// 成果報酬インセンティブ広告の確認文面ラベルを作ります。
    /// </summary>
    /// <returns>確認文面ラベル</returns>
    private VFLabelBuilder CreateGotoAppliStoreLabel()
    {
        // The [b] prefix is NGUI markup that renders the message bold. The text wraps within 296
        // by 172, up to 8 lines, in the colour parsed from SiteSettings.SiteColor.
        return new VFLabelBuilder()
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, 40, 0),
            Message = new VFMessage("[b]" + Message.ShowWebSite.Message),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 8,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }

    /// <summary>
    /// Values follow declaration order, from BackgroundBase 0 to Button 8.
    /// </summary>
    private enum Depth
    {
        BackgroundBase, // お知らせなどのベース
        Background, // どちらかの背景

        RankImage, // ステッカー
        Banner,

        LabelBase,
        Label,
        
        Mask, // マスク
        
        ButtonBase, // 判定開始ボタンのベース
        Button // 判定開始ボタン
    }
}
