/*
 * Builds the in-game shop dialog, which has five tabbed screens: tickets, coin packs,
 * Motedo/stamina exchange, story episodes and the bargain corner. Each public Create* entry stores
 * HasTabs and opens the base dialog through ShopBaseBuildHelper.Create. It then runs a DAO whose
 * callback keeps the fetched list in a field and builds a builder tree under
 * ShopBaseBuildHelper.ShopBaseGameObject. Item frames in each scroll view take their Y from the
 * CurrentPositionFrame or CurrentPositionFrameBargain cursor, which MoveNextPosition advances
 * after each frame, so frames are laid out in list order. Switching tabs sets IsDestroy on the
 * current instance, which its panel polls, and builds a new ShopBuildHelper. The story screen's
 * drum panel and buttons coordinate through static fields.
 */
using System.Collections.Generic;
using IDataDao = LANNEZO.Core.IVFAsyncTask;
using System.Collections;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// Shopの生成を行うヘルパークラス
/// </summary>
public class ShopBuildHelper
{
	/// <summary>
	/// ShopのPanel及び子Widgetのみを破棄する
	/// </summary>
	public bool IsDestroy = false;

	#region CoinShop
    // コインアイテムリスト
	private IList<CoinItemDto> CoinItemList;

	// 座標Y初期値
	private float CurrentPositionFrame = StartPosition;

	// デフォルトの座標Y初期値
	private const float StartPosition = 190f;

	// 座標Y次の値
	private const float MovePosition = -170f;
	#endregion

	#region TicketShop
	// チケットリスト
	private IList<TicketShopDto> TicketList;
	#endregion

	#region StaminaShop
	// スタミナリスト
	private IList<StaminaShopDto> StaminaList;
	#endregion

	#region MotedoShop
	// モテDoリスト
	private IList<MotedoShopDto> MotedoList;
	#endregion

	#region StoryShop
	// エピソードリスト
	private IList<StoryShopEpisodeDto> StoryEpisodeTitleList;

	// エピソード詳細リスト
	private IList<StoryShopEpisodeDetailDto> StoryDetailList;

	// ドラムロール表示位置アニメーション
	private static ShopBuildHelper.DrumPanelAnimeStatus AnimeStatus = ShopBuildHelper.DrumPanelAnimeStatus.IdleInvisible;

	// ドラムロールで選択されたインデックス
	public static int SelectedAnswerIndex = -1;

	// ストーリーショップの親GameObject
	private static GameObject StoryShopGameObject;
	#endregion

	#region BirgainCorner
	// キャンペーンリスト
	private IList<IncentiveCampaignDto> IncentiveList;
    // 座標Y初期値
	private float CurrentPositionFrameBargain = StartPositionBargain;

	// デフォルトの座標Y初期値
	private const float StartPositionBargain = 170f;

	// 座標Y次の値
	private const float MovePositionBargain = -130f;

	// Bargainの生成対象
	private IList<DownloadResource> IncentivePictureDownloadList = null;

	// 購入結果レスポンスのキー
	private enum Key
	{
		/// <summary>
		/// Keys read from the purchase response dictionary. result is read as a string and
		/// converted with VFStringUtil.ToBool. ERROR_CODE is read as an int that defaults to 0 when
		/// absent, so a response without it falls through to the generic failure popup.
		/// </summary>
		result,
		ERROR_CODE,
	}

	/// <summary>
	/// Maps the int that TwitterBuildHelper.StartFollow passes back onto the cases in
	/// AfterFollowResult. Any value outside 0 to 3 reaches the default branch there and gets the
	/// same follow-failed popup as FollowFailed.
	/// </summary>
	private enum FollowResult
	{
		FollowFailed = 0,
		Success = 1,
		NoAccount = 2,
		NoGranted = 3,
	}

	/// <summary>
	/// Static, so it holds the last bargain-corner background created by any instance. The
	/// background builder's AddSetting assigns it once the GameObject exists.
	/// RedrawBargainCornerScrollView uses it as the parent for the rebuilt scroll view and scroll
	/// bar, so a redraw only works after the bargain corner has been built at least once.
	/// </summary>
	private static GameObject BargainCornerGameObject = null;
	#endregion

	/// <summary>
	/// Stored by every public Create* entry before its DAO runs, and read later inside the DAO
	/// callbacks when the tab strip is built. The Motedo tab, the Motedo sub-tabs, RedrawMotedoShop
	/// and the coin-shortage popups pass it on to the next helper. The coin, ticket, story and
	/// bargain tabs always pass true.
	/// </summary>
	private bool HasTabs;

	/// <summary>
	/// タブ種別に応じたスクロールビューを生成する
	/// </summary>
	/// <param name="type">タブ種別</param>
	/// <returns>スクロールビューのBuilder</returns>
	IVFGameObjectBuilder CreateScrollViewBuilder(ShopTabTypes.TabType type)
	{
		// Builds the scroll view for a tab. Coin and ticket views are 578 high, Motedo and bargain
		// views are 519 high and shifted 27.5 down, and the story view is 530 high and shifted 20
		// down. Building the child frames here advances the shared Y cursors, so a rebuild on the
		// same instance must reset the cursor first. A tab type with no case returns null.
		VFScrollViewBuilder scrollViewBuilder = null;

		switch (type)
		{
			case ShopTabTypes.TabType.Coin:
				scrollViewBuilder = ShopScrollViewBuildHelper.CreateScrollView(380, 578, null);
				// CoinItemList is not null-checked here; CreateCoinShop only builds the panel
				// after a non-empty list has been stored.
				scrollViewBuilder.Children.AddRange(CreateCoinIcons());
				break;
			case ShopTabTypes.TabType.Ticket:
				scrollViewBuilder = ShopScrollViewBuildHelper.CreateScrollView(380, 578, null);
				scrollViewBuilder.Children.AddRange(CreateTicketIcons());
				break;
			case ShopTabTypes.TabType.Motedo:
				scrollViewBuilder = ShopScrollViewBuildHelper.CreateScrollView(380, 519, new VFPosition(0, -27.5f, 0));
				// CreateMotedoIcons chooses between MotedoList and StaminaList from
				// SessionManager.Shop.IsStaminaTabSelect, so one Motedo view serves the Motedo,
				// event Motedo and stamina sub-tabs.
				scrollViewBuilder.Children.AddRange(CreateMotedoIcons());
				break;
			case ShopTabTypes.TabType.Story:
				scrollViewBuilder = ShopScrollViewBuildHelper.CreateScrollView(380, 530, new VFPosition(0, -20, 0));
				// StoryDetailList is only filled when the drum OK button or a successful purchase
				// fetches episode details. On first display of the story shop the scroll view is
				// therefore created with no frames.
				if (StoryDetailList != null)
				{
					scrollViewBuilder.Children.AddRange(CreateStoryIcons());
				}
				break;
			case ShopTabTypes.TabType.Bargain:
				scrollViewBuilder = ShopScrollViewBuildHelper.CreateScrollView(380, 519, new VFPosition(0, -27.5f, 0));
				// Guarded because RedrawBargainCornerScrollView stores whatever the campaign DAO
				// returns, null included, before rebuilding this view.
				if (IncentiveList != null)
				{
					scrollViewBuilder.Children.AddRange(CreateBirgainIcons());
				}
				break;
			default:
				break;
		}

		return scrollViewBuilder;
	}

	/// <summary>
	/// ダミーボタン
	/// </summary>
	/// <returns>DummyのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateDummyButton()
	{
		// Returns a 480 by 480 builder centred with null sprite data at ShopDepth.Dummy. It has a
		// size and depth but no image.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Dummy;
		builder.LocalPosition = new VFPosition(VFPositionType.Center, (UISpriteData)null, 0);
		builder.Width = 480;
		builder.Height = 480;
		return builder;
	}

	#region CreateBirgainCorner
	/// <summary>
	/// CreateBirgainCorner
	/// </summary>
	/// <param name="hasTabs">タブを追加するか(ストーリー購入遷移時：false,その他：true)</param>
	public void CreateBirgainCorner(bool hasTabs)
	{
		// Set before the DAO runs because CreateBirgainCornerBuilder reads HasTabs inside the DAO
		// callback to decide whether to add the tab strip.
		HasTabs = hasTabs;

		// 課金ダイアログを生成する
		ShopBaseBuildHelper.Create();

		// The session's CampaignType is set to 1 before the campaign list is requested.
		// RedrawBargainCornerScrollView sets the same value before it fetches again, so both
		// requests use the same setting.
		SessionManager.Shop.CampaignType = 1;

		// The panel is built only for a non-null, non-empty campaign list. Otherwise the base
		// dialog from ShopBaseBuildHelper.Create stays open with no bargain panel in it.
		IDataDao Incentive_dao = new IncentiveCampaignDao(dataList =>
	    {
	    	if (dataList != null && dataList.Count != 0)
	    	{
	    		IncentiveList = dataList;

		    	IVFPanelBuilder shopPanelBuilder = CreateBirgainCornerPanelBuilder();
		        // パネルを生成する
		    	shopPanelBuilder.Create(ShopBaseBuildHelper.ShopBaseGameObject);
			}
    	});
		Incentive_dao.Execute(null);
	}

	/// <summary>
	/// バーゲンコーナー内のシーンを生成する
	/// </summary>
	/// <returns>ShopのPanelBuilder</returns>
	IVFPanelBuilder CreateBirgainCornerPanelBuilder()
	{
		// The panel reports this instance's IsDestroy through its delegate, so a tab click that
		// sets the flag removes this panel. AfterDestroy clears the flag again, so a later build
		// on the same instance is not destroyed at once.
		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		// panel階層
		panelBuilder.NameAndDepth = PanelDepth.Shop;
		// Shopバーゲンコーナー
		panelBuilder.Children.Add(CreateBirgainCornerBuilder());
		// 破棄フラグを設定する
		panelBuilder.IsDestroy += () => IsDestroy;
		// 破棄時の初期化を設定する
		panelBuilder.AfterDestroy += () =>
		{
			IsDestroy = false;
		};

		return panelBuilder;
	}

	/// <summary>
	/// Builds the bargain background with the short scroll texture. It adds the tab strip only when
	/// HasTabs is set, and adds the bargain tab in its "on" state only when the submission flag is
	/// off and IncentiveOpenFlag is on. The other tab builders use that same condition to choose
	/// between the five-tab and four-tab layouts.
	/// </summary>
	IVFGameObjectBuilder CreateBirgainCornerBuilder()
	{
		VFGameObjectBuilder goBuilder = new VFGameObjectBuilder();
		goBuilder.NameAndDepth = ShopDepth.ShopBackGround;
		goBuilder.Texture = ShopTexture.ScrollShortBackground;
		goBuilder.LocalPosition = new VFPosition(0, -13, 0);
		// 破棄フラグを設定する
		goBuilder.IsDestroy += () => IsDestroy;
		goBuilder.HasBoxCollider = false;

		// タブを表示するか
		if (HasTabs)
		{
			goBuilder.Children.Add(CreateTicketShopTab(false));
			goBuilder.Children.Add(CreateCoinShopTab(false));
			goBuilder.Children.Add(CreateMotedoShopTab(false));
			goBuilder.Children.Add(CreateStoryShopTab(false));

			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				goBuilder.Children.Add(CreateBirgainCornerTab(true));
			}

			goBuilder.Children.Add(CreateShopBackgroundTabPlate());
		}

		// Keeps the created background in the static field so later redraws can attach a new
		// scroll view under it without rebuilding the whole panel.
		goBuilder.AddSetting += gameObject =>
		{
			BargainCornerGameObject = gameObject;
		};

		goBuilder.Children.Add(CreateDoubtynaBuilder());
		goBuilder.Children.Add(CreateAttentionButtonBuilder());
	    // The frame cursor of a new helper starts at StartPositionBargain (170) and moves by -130
	    // per campaign. Three campaigns are therefore placed at 170, 40 and -90.
	    goBuilder.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Bargain));
	    goBuilder.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -28, 0)));

	    return goBuilder;
	}

	// バーゲンガールの画像
	IVFGameObjectBuilder CreateDoubtynaBuilder()
	{
		// The bargain-corner character image, placed at (108, 271) on the short background.
		VFGameObjectBuilder productBuilder = new VFGameObjectBuilder();
		productBuilder.NameAndDepth = ShopDepth.Doubtyna;
		productBuilder.Texture = ShopTexture.Doutyna;
		productBuilder.LocalPosition = new VFPosition(108, 271, 0);
		return productBuilder;
	}

	// 注意事項ボタン
	IVFGameObjectBuilder CreateAttentionButtonBuilder()
	{
		// The notes button opens BargainAttentionWebViewBuildHelper and uses the same press-scale
		// effect and SE_01 sound as the other buttons.
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.ShopHeader;
		builder.Sprite = ShopAtlas.BargainCornerAttention;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.Position = new VFPosition(-76, 262, 0);
		builder.SE = ResourceSE.SE_01;
		builder.OnClick += () =>
		{
			BargainAttentionWebViewBuildHelper.Create();
		};
		return builder;
	}

	/// <summary>
	/// バーゲンコーナータブを作成する
	/// </summary>
	/// <param name="isTabOn">タブが選択されているか</param>
	/// <returns>TabButtonのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateBirgainCornerTab(bool isTabOn)
	{
		// The selected tab is drawn at y 351 and the unselected one at 329, 22 lower. Only the
		// unselected tab gets a click sound and a handler. Like the Motedo and story tabs, it is
		// disabled while SessionManager.Offer.IsOffer is true; the coin and ticket tabs have no
		// such delegate.
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();
		buttonBuilder.NameAndDepth = ShopDepth.TabBargain;

		if (isTabOn)
		{
			buttonBuilder.Sprite = ShopAtlas.TabBargainOn;
			buttonBuilder.LocalPosition = new VFPosition(166, 351, 0);
		}
		else
		{
			buttonBuilder.Sprite = ShopAtlas.TabBargainOff;
			buttonBuilder.LocalPosition = new VFPosition(166, 329, 0);

			// クリック音を再生する
			buttonBuilder.SE = ResourceSE.SE_01;

			// ボタン押下時に遷移する
			buttonBuilder.OnClick += () =>
			{
				// Marks this instance's panels for destruction, then builds the target shop on a
				// new helper. The new helper fetches its own list, and its cursors start at the
				// default positions.
				IsDestroy = true;
				ShopBuildHelper shopHelper = new ShopBuildHelper();
				shopHelper.CreateBirgainCorner(true);
			};
		}

		// オファーの場合はタブボタンを無効にする
		buttonBuilder.IsEnabled += () => !SessionManager.Offer.IsOffer;

		return buttonBuilder;
	}

	/// <summary>
	/// タブの背景プレート
	/// </summary>
	/// <returns>TabBackのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateShopBackgroundTabPlate()
	{
		// The tab plate sprite follows the same submission and IncentiveOpenFlag condition as the
		// tab buttons. The five-tab plate goes with the five-tab positions, and the four-tab plate
		// goes with the four-tab ones.
		VFGameObjectBuilder goBuilder = new VFGameObjectBuilder();
		goBuilder.NameAndDepth = ShopDepth.TabBack;

		if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
		{
        	goBuilder.Sprite = ShopAtlas.ShopBackgroundTabPlate;
		}
		else
		{
			goBuilder.Sprite = ShopAtlas.ShopBackground4TabPlate;
		}

		goBuilder.LocalPosition = new VFPosition(0, 326, 0);

		return goBuilder;
	}

	/// <summary>
	/// バーゲンコーナーのIconBuilderリスト
	/// </summary>
	/// <returns>ProductIconBuilder</returns>
	IList<IVFGameObjectBuilder> CreateBirgainIcons()
	{
		// Each campaign becomes one frame through the IncentiveCampaignDto overload of
		// CreateBuilderList. The order of IncentiveList sets the top-to-bottom order of the
		// frames.
		List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

		foreach(IncentiveCampaignDto dto in IncentiveList)
		{
			builderList.AddRange(CreateBuilderList(dto));
		}

		return builderList;
	}

	/// <summary>
	/// Starts with the whiteBG.png placeholder texture. Once the GameObject exists, AddSetting
	/// starts a coroutine on the scene controller that loads SrcServer.Incentive + "/" + iconName
	/// into its UITexture. For example, iconName "a.png" gives "&lt;Incentive&gt;/a.png".
	/// </summary>
	IVFGameObjectBuilder CreateAppIcon(string iconName)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Icon;
		builder.Texture = new VFTexture("whiteBG.png");
		builder.Width = 100;
		builder.Height = 100;
		builder.LocalPosition = new VFPosition(-130, 4, 0);
		builder.HasBoxCollider = false;

		builder.AddSetting += (e) => {
			// アイコン画像を読み込む
			string url = SrcServer.Incentive + "/" + iconName;
			UITexture iconImg = e.GetComponent<UITexture>();
			VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, iconImg));
		};

		return builder;
	}

	/// <summary>
	/// A click with conversion point 8 goes straight to the store confirmation popup. Other IDs
	/// open ShopBargainPopupBuildHelper with gotoStoreDelegate, which shows the same store
	/// confirmation when the popup invokes it.
	/// </summary>
	IVFGameObjectBuilder CreateDetailButton(IncentiveCampaignDto dto)
	{
		var buttonbuilder = new VFButtonBuilder();
		buttonbuilder.Sprite = ShopAtlas.ButtonBargainWhatApp;
		buttonbuilder.NameAndDepth = ShopDepth.Detail;
		buttonbuilder.LocalPosition = new VFPosition(-2, -30, 0);

		buttonbuilder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		System.Action gotoStoreDelegate = () => {
			GotoAppliStore(dto.StoreUrl);
		};

		buttonbuilder.OnClick += () =>
		{
			if (dto.IncentiveConversionPointId == 8)
			{
				GotoAppliStore(dto.StoreUrl);
			}
			else
			{
				ShopBargainPopupBuildHelper.Create(dto,gotoStoreDelegate);
			}
		};
		buttonbuilder.SE = ResourceSE.SE_01;

		return buttonbuilder;
	}

	IVFGameObjectBuilder CreateBargainSubjectLabel(string subject)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.Subject;
		builder.Height = 50;
		builder.Width = 300;
		builder.Message = StringUtil.AddBoldTags(new VFMessage(subject));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 22;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		builder.LocalPosition = new VFPosition(80, 44, 0);

		return builder;
	}

	IVFGameObjectBuilder CreateAppCaptionLabel(string text)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.Text;
		builder.Height = 50;
		builder.Width = 250;
		builder.Message = new VFMessage(text);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 15;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.LocalPosition = new VFPosition(56, 14, 0);
		builder.MaxLine = 2;

		return builder;
	}

	/// <summary>
	/// Builds the action button on the right of a campaign frame that is not yet flagged as
	/// achieved. The sprite and click flow are chosen by the conversion point ID. Every click
	/// handler first stores the campaign ID in the session and runs IncentiveCampaignActivationDao.
	/// The actual action happens in that DAO's callback, and its ret argument is not checked.
	/// </summary>
	IVFGameObjectBuilder CreateActionButton(IncentiveCampaignDto dto)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.ActionButton;
		builder.LocalPosition = new VFPosition(118, -28, 0);

		// IDs 1, 7 and 8 get no click sound at this point; every other ID plays SE_01.
		if(dto.IncentiveConversionPointId != 1 && dto.IncentiveConversionPointId != 7 && dto.IncentiveConversionPointId != 8)
		{
			builder.SE = ResourceSE.SE_01;
		}

		builder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		// The ID is cast to Incentivetype.Type. An ID with no matching case leaves the button with
		// no sprite or click handler.
		switch((Incentivetype.Type)dto.IncentiveConversionPointId)
		{
			// Stops BGM01 and plays the campaign movie from the incentive server. When the movie
			// callback reports success, the session receives the contents and conversion point
			// IDs, and IncentiveConversionDao records the conversion. Only if that succeeds does
			// the user see the completion popup and the redraw with the achieved mask.
			case Incentivetype.Type.MoviePlay:
				// ムービー系ボタン
				builder.Sprite = ShopAtlas.ButtonBargainPlay;
				builder.OnClick += () =>
				{
					SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
					IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
					{
						ResourceBGM.BGM01.Stop();
						MovieHelper.CreateMovieForServer(SrcServer.Incentive, dto.MovieName, false, (movieResult) =>
						{
							if (movieResult)
							{
								SessionManager.Shop.ContentsId = dto.ContentsId;
								SessionManager.Shop.ConversionPointId = dto.IncentiveConversionPointId;

								IDataDao daoCover = new IncentiveConversionDao(result =>
								{
									if (result)
									{
										ShopPopupBuildHelper.CreateMovieCompletePopup();
										// スクロールビューを再描画して、達成マークを表示する
										RedrawBargainCornerScrollView();
									}
								});
								daoCover.Execute(null);
							}

							// Restarts the background music whether or not the movie reported
							// success.
							ResourceBGM.BGM01.Play();
						});
					});
					Campaign_dao.Execute(null);
				};
				break;
			// Whether the app is installed is checked once, when the button is built. If it is
			// installed, the button opens the app through OpenInstallApp; otherwise it sends the
			// user to the store. The state only refreshes when the frame is rebuilt.
			case Incentivetype.Type.Install:
				// アプリインストールボタン
				if(InstallAppInfoUtil.CheckOwn(dto.AppScheme))
				{
					builder.Sprite = ShopAtlas.ButtonBargainOpen;
					builder.OnClick += () =>
					{
						SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
						IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
						{
							OpenInstallApp(dto.AppScheme,dto.IncentiveConversionPointId);
						});
						Campaign_dao.Execute(null);
					};
				}
				else
				{
					builder.Sprite = ShopAtlas.ButtonBargainInstall;
					builder.OnClick += () =>
					{
						SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
						IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
						{
							GotoAppliStore(dto.StoreUrl);
						});
						Campaign_dao.Execute(null);
					};
				}
				break;
			// Same installed-or-store choice as the Install case, also decided at build time.
			case Incentivetype.Type.PrologueRead:
				// アプリ起動ボタン
				if(InstallAppInfoUtil.CheckOwn(dto.AppScheme))
				{
					builder.Sprite = ShopAtlas.ButtonBargainOpen;
					builder.OnClick += () =>
					{
						SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
						IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
						{
							OpenInstallApp(dto.AppScheme,dto.IncentiveConversionPointId);
						});
						Campaign_dao.Execute(null);
					};
				}
				else
				{
					builder.Sprite = ShopAtlas.ButtonBargainInstall;
					builder.OnClick += () =>
					{
						SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
						IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
						{
							GotoAppliStore(dto.StoreUrl);
						});
						Campaign_dao.Execute(null);
					};
				}
				break;
			// Same installed-or-store choice as the Install and PrologueRead cases, also decided
			// at build time.
			case Incentivetype.Type.Purchase:
				// アプリ起動ボタン
				if(InstallAppInfoUtil.CheckOwn(dto.AppScheme))
				{
					builder.Sprite = ShopAtlas.ButtonBargainOpen;
					builder.OnClick += () =>
					{
						SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
						IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
						{
							OpenInstallApp(dto.AppScheme,dto.IncentiveConversionPointId);
						});
						Campaign_dao.Execute(null);
					};
				}
				else
				{
					builder.Sprite = ShopAtlas.ButtonBargainInstall;
					builder.OnClick += () =>
					{
						SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
						IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
						{
							GotoAppliStore(dto.StoreUrl);
						});
						Campaign_dao.Execute(null);
					};
				}
				break;
			// FacebookShareHelper receives the campaign and a callback that rebuilds the scroll
			// view, so the achieved state appears once the share flow calls back.
			case Incentivetype.Type.FacebookShare:
				// Facebookシェアボタン
				builder.Sprite = ShopAtlas.ButtonBargainShare;
				builder.OnClick += () =>
				{
					SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
					IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
					{
						var fb = new FacebookShareHelper();
						fb.Create(dto, () =>
						{
					    	RedrawBargainCornerScrollView();
					    });
					});
					Campaign_dao.Execute(null);
				};
				break;
			// Uses a texture instead of an atlas sprite. The campaign's StoreUrl is passed to
			// TwitterBuildHelper.StartFollow as the follow target, and the int result is handled
			// by AfterFollowResult.
			case Incentivetype.Type.Twitter:
				// Twitterフォローボタン
				builder.Texture = ShopTexture.TwitterFollow;
				builder.OnClick += () =>
				{
					SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
					IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
					{
						TwitterBuildHelper.StartFollow(dto.StoreUrl, (int result) =>
						{
							AfterFollowResult(dto, result);
						});
					});
					Campaign_dao.Execute(null);
				};
				break;
			// Same movie and conversion flow as the MoviePlay case, with the same popup and redraw
			// when the conversion succeeds.
			case Incentivetype.Type.SpecialMovie:
				// プロモーションムービー
				{
					builder.Sprite = ShopAtlas.ButtonBargainPlay;
					builder.OnClick += () =>
					{
						SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;

						IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
						{
							ResourceBGM.BGM01.Stop();
							MovieHelper.CreateMovieForServer(SrcServer.Incentive, dto.MovieName, false, (movieResult) =>
							{
								if (movieResult)
								{
									SessionManager.Shop.ContentsId = dto.ContentsId;
									SessionManager.Shop.ConversionPointId = dto.IncentiveConversionPointId;

									IDataDao daoCover = new IncentiveConversionDao(result =>
									{
										if (result)
										{
											ShopPopupBuildHelper.CreateMovieCompletePopup();
											// スクロールビューを再描画して、達成マークを表示する
											RedrawBargainCornerScrollView();
										}
									});
									daoCover.Execute(null);
								}

								ResourceBGM.BGM01.Play();
							});
						});
						Campaign_dao.Execute(null);
					};
				}
				break;
			// Plays the movie and records the conversion like the other movie cases. On success it
			// also assigns the "open" sprite to the builder and shows
			// ShopBargainInstallPopupBuildHelper with two callbacks. gotoApp opens
			// dto.InstallTrackingUrl through OpenInstallApp, and completeMovie shows the
			// completion popup and redraws the list.
			case Incentivetype.Type.InstallMovie:
				// ムービー系ボタン
				builder.Sprite = ShopAtlas.ButtonBargainPlay;
				builder.OnClick += () =>
				{
					SessionManager.Shop.CampaignId = dto.IncentiveCampaignId;
					IncentiveCampaignActivationDao Campaign_dao = new IncentiveCampaignActivationDao(ret =>
					{
						ResourceBGM.BGM01.Stop();
						MovieHelper.CreateMovieForServer(SrcServer.Incentive, dto.MovieName, false, (movieResult) =>
						{
							if (movieResult)
							{
								SessionManager.Shop.ContentsId = dto.ContentsId;
								SessionManager.Shop.ConversionPointId = dto.IncentiveConversionPointId;

								IDataDao daoCover = new IncentiveConversionDao(result =>
								{
									if (result)
									{
										builder.Sprite = ShopAtlas.ButtonBargainOpen;

										System.Action gotoApp = () =>
							            {
							                OpenInstallApp(dto.InstallTrackingUrl,dto.IncentiveConversionPointId);
							            };

							            System.Action completeMovie = () =>
							            {
							                ShopPopupBuildHelper.CreateMovieCompletePopup();
							                // スクロールビューを再描画して、達成マークを表示する
							                RedrawBargainCornerScrollView();
							            };

							            ShopBargainInstallPopupBuildHelper.Create(dto, gotoApp, completeMovie);
									}
								});
								daoCover.Execute(null);
							}

							ResourceBGM.BGM01.Play();
						});
					});
					Campaign_dao.Execute(null);
				};
				break;
			default:
				break;
		}

		return builder;
	}

	/// <summary>
	/// Used for achieved campaigns with ID 7 or 8. It shows the install sprite and always sends the
	/// user to the store confirmation; no activation or conversion DAO is involved.
	/// </summary>
	IVFGameObjectBuilder CreateAfterMovieFinishButton(IncentiveCampaignDto dto)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.ActionButton;
		builder.LocalPosition = new VFPosition(118, -28, 0);
		builder.SE = ResourceSE.SE_01;

		builder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		builder.Sprite = ShopAtlas.ButtonBargainInstall;
		builder.OnClick += () =>
		{
			GotoAppliStore(dto.StoreUrl);
		};

		return builder;
	}

	/// <summary>
	/// Maps the follow result to feedback. Only Success (1) calls IncentiveConversionDao. NoAccount
	/// (2) and NoGranted (3) have their own messages, and both 0 and unknown values show the
	/// follow-failed popup.
	/// </summary>
	void AfterFollowResult(IncentiveCampaignDto dto, int result)
	{
		switch ((FollowResult)result)
		{
            case FollowResult.FollowFailed:
                PopupBuildHelper.CreateCommonOKPopup(Message.FollowFailed, null, null, PopUpAtlas.CommonMaskBackground);
                break;
            // The session IDs are set before the conversion DAO runs, as in the movie flows.
            case FollowResult.Success:
                SessionManager.Shop.ContentsId = dto.ContentsId;
                SessionManager.Shop.ConversionPointId = dto.IncentiveConversionPointId;

                IDataDao daoCover = new IncentiveConversionDao(conversion_result =>
                {
                    if (conversion_result)
                    {

                        ShopPopupBuildHelper.CreateFollowCompletePopup(Message.FollowComplete.Message);
                        // スクロールビューを再描画して、達成マークを表示する
                        RedrawBargainCornerScrollView();
                    }
                    else
                    {
                        // A failed conversion after a successful follow shows the failure popup
                        // and still rebuilds the scroll view, so the list reflects whatever the
                        // server now returns.
                        PopupBuildHelper.CreateCommonOKPopup(Message.FollowFailed, null, null, PopUpAtlas.CommonMaskBackground);
                        // スクロールビューを再描画して、達成マークを表示する
                        RedrawBargainCornerScrollView();
                    }
                });
                daoCover.Execute(null);
                break;
            case FollowResult.NoAccount:
                PopupBuildHelper.CreateCommonOKPopup(Message.NoTwitterAccount, null, null, PopUpAtlas.CommonMaskBackground);
                break;
            case FollowResult.NoGranted:
                PopupBuildHelper.CreateCommonOKPopup(Message.NoGranted, null, null, PopUpAtlas.CommonMaskBackground);
                break;
            default:
                PopupBuildHelper.CreateCommonOKPopup(Message.FollowFailed, null, null, PopUpAtlas.CommonMaskBackground);
                break;
		}
    }

    // 起動
    void OpenInstallApp(string url_scheme, int conversionPointId)
    {
        // Asks for confirmation before leaving the app. Only the Yes callback does any work: it
        // rewrites any "zldk" in the scheme to "2ldk" and passes the result to
        // VLinkPlugin.OpenStoreLink, along with "25", the site contents ID and the stored DlapUid.
        // No is passed null, so it only closes the popup.
        PopupBuildHelper.CreateCommonYesNoPopup(CreateOpenInstallAppPopupLabelBuilderList(conversionPointId), PopUpAtlas.ButtonPopupYes,
                PopUpAtlas.ButtonPopupNO,
                () =>
                {
                    // URLスキームの zldk を 2ldk に置換する
                    if (url_scheme.Contains("zldk"))
                    {
                        url_scheme = url_scheme.Replace("zldk", "2ldk");
                    }
                    // URLスキーム起動時に追加パラメータを付与する
                    VLinkPlugin.OpenStoreLink(url_scheme,"25",SiteSettings.ContentsId,UserPrefs.DlapUid);
                }, null, PopUpAtlas.CommonMaskBackground);
    }

    // リンクを開く確認ポップアップ
    static IList<IVFGameObjectBuilder> CreateOpenInstallAppPopupLabelBuilderList(int conversionPointId)
    {
        // Wraps the one confirmation label in the list shape that CreateCommonYesNoPopup takes.
        IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        builderList.Add(CreateOpenInstallAppLabel(conversionPointId));
        return builderList;
    }

    static VFLabelBuilder CreateOpenInstallAppLabel(int conversionPointId)
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(0, 40, 0);

        // Conversion point 8 gets the website message and every other ID gets the app-launch
        // message. Both are prefixed with [b] so the text renders bold.
        if (conversionPointId == 8)
        {
            builder.Message = new VFMessage("[b]" + Message.ShowWebSite.Message);
        }
        else
        {
            builder.Message = new VFMessage("[b]" + Message.BargainAppLaunchConfirm.Message);
        }
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.MaxLine = 8;
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        return builder;
    }

    //　ストアを開く
    void GotoAppliStore(string store_url)
    {
        // Same Yes/No confirmation as OpenInstallApp, but it passes the store URL through
        // unchanged and always shows the website message.
        PopupBuildHelper.CreateCommonYesNoPopup(CreateGotoAppliStorePopupLabelBuilderList(), PopUpAtlas.ButtonPopupYes,
                PopUpAtlas.ButtonPopupNO,
                () =>
                {
                    // URLスキーム起動時に追加パラメータを付与する
                    VLinkPlugin.OpenStoreLink(store_url,"25",SiteSettings.ContentsId,UserPrefs.DlapUid);
                }, null, PopUpAtlas.CommonMaskBackground);
    }

    // Webリンクを開く確認ポップアップ
    static IList<IVFGameObjectBuilder> CreateGotoAppliStorePopupLabelBuilderList()
    {
        IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        builderList.Add(CreateGotoAppliStoreLabel());
        return builderList;
    }

    /// <summary>
    /// Uses the same label layout as CreateOpenInstallAppLabel: 296 by 172, size 20, up to 8 lines,
    /// in the site colour.
    /// </summary>
    static VFLabelBuilder CreateGotoAppliStoreLabel()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = PopupDepth.Label;
        builder.LocalPosition = new VFPosition(0, 40, 0);
        builder.Message = new VFMessage("[b]" + Message.ShowWebSite.Message);
        builder.Height = 172;
        builder.Width = 296;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.MaxLine = 8;
        
        builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        return builder;
    }

    /// <summary>
	/// Bargain達成
	/// </summary>
	IVFGameObjectBuilder CreateCompleteMaskButton()
	{
		// Overlay atlas sprite at (0, 4) marking a non-movie campaign as achieved, built without a
		// box collider.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.MaskBargainComplete;
		builder.Sprite = ShopAtlas.MaskBargainComplete;
		builder.LocalPosition = new VFPosition(0, 4, 0);
        builder.HasBoxCollider = false;
		return builder;
	}

    /// <summary>
	/// Bargain達成(動画の場合)
	/// </summary>
	IVFGameObjectBuilder CreateCompleteMaskButtonForMovie()
	{
		// Movie-style achieved overlay, a texture offset to (51, 32), used for IDs 7 and 8.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.MaskBargainComplete;
		builder.Texture = ShopTexture.MovieComplete;
		builder.LocalPosition = new VFPosition(51, 32, 0);
        builder.HasBoxCollider = false;
		return builder;
	}

    /// <summary>
	/// バーゲンコーナー用スクロールビューの再描画処理
	/// </summary>
	void RedrawBargainCornerScrollView()
	{
		// スクロールビューを破棄
		ShopScrollViewBuildHelper.SetDestroy();
		// SetDestroy above marks the old scroll view for removal. The campaign list is then
		// fetched again, and the bargain cursor is reset to 170 so the new frames start at the top
		// instead of continuing below the old ones. The view and scroll bar are rebuilt under the
		// static BargainCornerGameObject.
		SessionManager.Shop.CampaignType = 1;
		IDataDao Incentive_dao = new IncentiveCampaignDao(dataList =>
		{
			// The list is stored even when it is null or empty. CreateScrollViewBuilder skips the
			// frames on null, and an empty list yields an empty view.
			IncentiveList = dataList;
			CurrentPositionFrameBargain = StartPositionBargain;
			IVFGameObjectBuilder builder = CreateScrollViewBuilder(ShopTabTypes.TabType.Bargain);
			builder.Create (BargainCornerGameObject);
            ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -28, 0)).Create(BargainCornerGameObject);
		});
		Incentive_dao.Execute(null);
	}

	/// <summary>
	/// ShopFrameのVFGameObjectBuilderのリストを生成する
	/// </summary>
	/// <param name="dto">キャンペーン情報データ元</param>
	/// <returns>ShopFrameのVFGameObjectBuilderのリスト</returns>
	IList<IVFGameObjectBuilder> CreateBuilderList(IncentiveCampaignDto dto)
	{
		// Builds one frame per campaign. The frame reads the cursor first and MoveNextPosition
		// advances it afterwards, so each frame takes the current Y and the next one sits one step
		// lower. The overload is chosen by DTO type.
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateBargainFrame(dto));
		MoveNextPosition();
		return builderList;
	}
	#endregion

	#region CreateCoinShop
	/// <summary>
	/// CreateCoinShop
	/// </summary>
	/// <param name="hasTabs">タブを追加するか(ストーリー購入遷移時：false,その他：true)</param>
	public void CreateCoinShop(bool hasTabs = true)
	{
		// hasTabs defaults to true. The coin-shortage popups pass their own HasTabs, so a story
		// purchase opened without tabs leads to a coin shop without tabs.
		HasTabs = hasTabs;

		// 課金ダイアログを生成する
		ShopBaseBuildHelper.Create();

		// The panel is built only for a non-empty coin list; otherwise only the base dialog is
		// shown.
		IDataDao coin_dao = new CoinShopDao(dataList =>
		{
			if (dataList != null && dataList.Count != 0)
			{
				CoinItemList = dataList;

				IVFPanelBuilder panelBuilder = CreateCoinShopPanelBuilder();
				panelBuilder.Create(ShopBaseBuildHelper.ShopBaseGameObject);
			}
		});
		coin_dao.Execute(null);
	}

	/// <summary>
	/// コインショップ内のシーンを生成する
	/// </summary>
	/// <returns>ShopのPanelBuilder</returns>
	IVFPanelBuilder CreateCoinShopPanelBuilder()
	{
		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		// panel階層
		panelBuilder.NameAndDepth = PanelDepth.Shop;
		// Shopコインショップ
		panelBuilder.Children.Add(CreateCoinShopBuilder());
		// 破棄フラグを設定する
		panelBuilder.IsDestroy += () => IsDestroy;
		// 破棄時の初期化を設定する
		panelBuilder.AfterDestroy += () =>
		{
			IsDestroy = false;
		};

		return panelBuilder;
	}

	/// <summary>
	/// ShopのVFGameObjectBuilderを生成する
	/// </summary>
	/// <returns>ShopのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateCoinShopBuilder()
	{
		// Coin shop background with the coin tab selected, the coin scroll view and the scroll bar
		// at its default position.
		VFGameObjectBuilder goBuilder = new VFGameObjectBuilder();
		goBuilder.NameAndDepth = ShopDepth.ShopBackGround;
		goBuilder.Texture = ShopTexture.ShopBackground;
		goBuilder.LocalPosition = new VFPosition(0, -13, 0);
		// 破棄フラグを設定する
		goBuilder.IsDestroy += () => IsDestroy;
		goBuilder.HasBoxCollider = false;

		// タブを表示するか
		if (HasTabs)
		{
			goBuilder.Children.Add(CreateTicketShopTab(false));
			goBuilder.Children.Add(CreateCoinShopTab(true));
			goBuilder.Children.Add(CreateMotedoShopTab(false));
			goBuilder.Children.Add(CreateStoryShopTab(false));

			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				goBuilder.Children.Add(CreateBirgainCornerTab(false));
			}

			goBuilder.Children.Add(CreateShopBackgroundTabPlate());
		}

		// スクロールビューを生成する
		goBuilder.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Coin));

		// スクロールバーを生成する
		goBuilder.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder());

		return goBuilder;
	}

	/// <summary>
	/// コインショップタブを作成する
	/// </summary>
	/// <param name="isTabOn">タブが選択されているか</param>
	/// <returns>TabButtonのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateCoinShopTab(bool isTabOn)
	{
		// Tab x positions in the five-tab layout are ticket -162, coin -79, Motedo 3, story 85 and
		// bargain 166. In the four-tab layout they are ticket -153, coin -51, Motedo 51 and story
		// 153. The selected tab sits at y 351 and an unselected one at 329.
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();
		buttonBuilder.NameAndDepth = ShopDepth.TabShop;

		if (isTabOn)
		{
			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				buttonBuilder.Sprite = ShopAtlas.TabCoinShopOn;
				buttonBuilder.LocalPosition = new VFPosition(-79, 351, 0);
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.Tab4CoinShopOn;
				buttonBuilder.LocalPosition = new VFPosition(-51, 351, 0);
			}
		}
		else
		{
			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				buttonBuilder.Sprite = ShopAtlas.TabCoinShopOff;
				buttonBuilder.LocalPosition = new VFPosition(-79, 329, 0);
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.Tab4CoinShopOff;
				buttonBuilder.LocalPosition = new VFPosition(-51, 329, 0);
			}

			// クリック音を再生する
			buttonBuilder.SE = ResourceSE.SE_01;

			// ボタン押下時に遷移する
			buttonBuilder.OnClick += () =>
			{
				// Always rebuilds with tabs, whatever this instance's HasTabs is.
				IsDestroy = true;
				ShopBuildHelper shopHelper = new ShopBuildHelper();
				shopHelper.CreateCoinShop(true);
			};
		}

		return buttonBuilder;
	}

	/// <summary>
	/// コインショップのIconBuilderリスト
	/// </summary>
	/// <returns>ProductIconBuilder</returns>
	IList<IVFGameObjectBuilder> CreateCoinIcons()
	{
		// CoinItemList is not null-checked; it is only reached after CreateCoinShop has stored a
		// non-empty list.
		List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

		foreach(CoinItemDto dto in CoinItemList)
		{
			builderList.AddRange(CreateBuilderList(dto));
		}

		return builderList;
	}

	/// <summary>
	/// モテポイントのIconBuilder
	/// </summary>
	/// <param name="icon">画像</param>
	/// <returns>ProductIconBuilder</returns>
	IVFGameObjectBuilder CreateCoinIcon(IVFTexture icon)
	{
		// Shows the whiteBG.png placeholder until the coroutine loads SrcServer.Image + "/" +
		// icon.FileName into the UITexture. The icon is 138 by 128, left of centre at x -117.
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Icon;
		builder.Texture = new VFTexture("whiteBG.png");

		builder.AddSetting += (e) => {
			string url = SrcServer.Image + "/" + icon.FileName;
			UITexture iconImg = e.GetComponent<UITexture>();
			VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, iconImg));
		};
		builder.Width = 138;
		builder.Height = 128;
		builder.LocalPosition = new VFPosition(-117, 2, 0);
		builder.HasBoxCollider = false;

		return builder;
	}

	/// <summary>
	/// モテポンの枚数ラベル
	/// </summary>
	/// <param name="coin">モテポイントの枚数テキスト</param>
	/// <returns>MotedoNumberのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateCoinNumberLabel(string coin)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.CoinNumber;
		builder.Height = 50;
		builder.Width = 300;
		// The rate name is bold, size 21 and in the site colour, the same header style used by the
		// Motedo, story and ticket frames.
		builder.Message = StringUtil.AddBoldTags(new VFMessage(coin));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 21;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		builder.LocalPosition = new VFPosition(105, 51, 0);

		return builder;
	}

	/// <summary>
	/// コインの説明ラベル
	/// </summary>
	/// <param name="coin">コイン枚数</param>
	/// <param name="text">テキスト</param>
	/// <returns>TextラベルのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateCoinCaptionLabel(int coin, string text)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.Text;
		builder.Height = 50;
		builder.Width = 230;

		// text is a format string with {0} replaced by the coin amount. For example, "Get {0}
		// coins" with 100 gives "Get 100 coins". It wraps to at most 2 lines within a width of
		// 230.
		builder.Message = new VFMessage(string.Format(text, coin));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.LocalPosition = new VFPosition(69, 16, 0);
        builder.MaxLine = 2;

		return builder;
	}

	/// <summary>
	/// モテポイント価格タグ作成
	/// </summary>
	/// <param name="productId">プロダクトID</param>
	/// <returns>PriceTagのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateCoinPriceTag(string productId)
	{
		// Yen price tag; its child label holds the store price looked up by product ID.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.PriceTag;
		builder.Sprite = ShopAtlas.PriceTagYen;
		builder.LocalPosition = new VFPosition(-2, -40, 0);
		builder.HasBoxCollider = false;
		builder.Children.Add(CreateCoinPriceLabel(productId));
		return builder;
	}

	/// <summary>
	/// 価格ラベル
	/// </summary>
	/// <returns>PriceLabelのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateCoinPriceLabel(string productId) {
	    // Requests price info for the product and saves it into the session price list when the
	    // request returns. Meanwhile the label starts with the cached price if
	    // SessionManager.Shop.PriceList already has this ID, or with no message otherwise.
	    ShopPriceInfoHelper.Create(productId, (VFJsonDictionary dic) => {
			ShopPriceInfoHelper.SavePriceList(dic);
	    });
	    string currentPrice = null;

	    var builder = new VFLabelBuilder();

	    if(SessionManager.Shop.PriceList.ContainsKey(productId)){
	        currentPrice = SessionManager.Shop.PriceList[productId];
	        builder.Message = new VFMessage(SessionManager.Shop.PriceList[productId]);
	    }

		builder.NameAndDepth = ShopDepth.PriceLabel;
		builder.Overflow = UILabel.Overflow.ShrinkContent;
		builder.Height = 50;
		builder.Width = 70;
		builder.Font = ResourceFont.MainFont;
		builder.Alignment = NGUIText.Alignment.Right;
		builder.FontSize = 18;
		builder.FontColor = Color.black;
		builder.LocalPosition = new VFPosition(-2, 0, 0);

		// Returns the stored price whenever the ID is present and null otherwise, so a price saved
		// after the label was built can still reach it. ShrinkContent scales a long price to fit
		// the 70-wide label.
		builder.UpdateText += () =>
		{
			if(SessionManager.Shop.PriceList.ContainsKey(productId)){
				currentPrice = SessionManager.Shop.PriceList[productId];
				return new VFMessage(currentPrice);
			}
			return null;
		};

		return builder;
	}

	/// <summary>
	/// 購入ボタン
	/// </summary>
	/// <param name="dto">コインアイテム情報</param>
	/// <returns>BuyのVFButtonBuilder</returns>
	IVFGameObjectBuilder CreateCoinBuyButton(CoinItemDto dto)
	{
		// Buy button for a coin pack. When dto.IsPurchase is false it is still drawn but built
		// without a box collider, so NGUI has nothing to raycast for clicks on it.
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.Buy;
	    builder.Sprite = ShopAtlas.Buy;

	    builder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		// コイン
		builder.LocalPosition = new VFPosition(115, -35, 0);
		builder.SE = ResourceSE.SE_01;

		if (!dto.IsPurchase)
		{
		    builder.HasBoxCollider = false;
		}

		builder.OnClick += () =>
		{
			// ネットワークが繋がってない場合はエラー
			NetworkReachability reachability = Application.internetReachability;

			// The reachability check runs first, so offline users get a popup before any limit
			// check or purchase request.
			if (reachability == NetworkReachability.NotReachable)
			{
	        	PopupBuildHelper.CreateCommonOKPopup(Message.NetworkMissed, null, null, PopUpAtlas.CommonMaskBackground);
	        	return;
			}

			// モテポイントの購入上限値を超える場合は警告を表示する
			if (SessionManager.UserStatus.CoinCount + dto.CoinNumber > SessionManager.Shop.CoinLimit)
			{
				// The coin limit check above blocks a purchase that would exceed
				// SessionManager.Shop.CoinLimit; reaching it exactly is allowed. For example, with
				// 9,500 coins and a limit of 10,000, a 1,000-coin pack gives 10,500 and shows this
				// warning, while a 500 pack gives 10,000 and proceeds.
				IVFMessage message = new VFMessage(string.Format(Message.PurchaseCoinLimitOver.Message));
				PopupBuildHelper.CreateCommonOKPopup(message, null, null, PopUpAtlas.CommonMaskBackground);
				return;
			}

			// 通信中を出す
			VFLoadingIndicator.Show();

			// 購入処理のDAOを実行する
			PurchaseHelper.Create(dto.ProductId, (VFJsonDictionary dic) =>
			{
				// 通信結果画像表示の場合は消す
				VFLoadingIndicator.Hide();
				// The loading indicator is already hidden. A null response only logs and returns,
				// so the user sees no popup.
				if (dic == null)
				{
					Debug.Log("dic is null.");
					return;
				}
				// DaoHelper.CheckCommonData receives no-op Retry and Finish handlers and a
				// FinishAndMove that moves to the given scene. It runs before the result is read,
				// for every non-null response.
				VFAsyncTaskOperation operation = new VFAsyncTaskOperation();
				operation.Retry = () => {};
				operation.Finish = () => {};
				operation.FinishAndMove = (scene) => { scene.Move(); };
				DaoHelper.CheckCommonData(dic, operation);

				string result = dic.GetString(Key.result, string.Empty);
				int error_code = dic.GetInt(Key.ERROR_CODE, 0);
				// On success the order is: refresh the header, send the Adjust purchase and
				// first-purchase events, finish the store transaction, then show the completion
				// popup.
				if (VFStringUtil.ToBool(result))
				{
				    // ヘッダーの情報を更新
				    HeaderBuildHelper.Update();

				    // Adjustトークン送信
					AdjustSettings.AdjustPurchaseSend(dto.AnalyticsToken,dto.Price.ToString());
					AdjustSettings.TrackEventFirstPurchase();
					// 購入ステータスを消化扱いにする
					PurchaseHelper.FinishTransaction();

					// Closing the popup destroys the whole shop dialog. When an offer is active,
					// offer type 1 asks about using a ticket if the story flow started between
					// stories and then resets the offer session. Type 2 opens
					// OfferEpisodePopupBuildHelper without resetting the session. Other types do
					// nothing.
					ShopPopupBuildHelper.CreateCoinPurchaseCompletePopup(() =>
					{
						// 課金ダイアログを破棄する
						ShopBaseBuildHelper.IsBaseDestroy = true;
						if (SessionManager.Offer.IsOffer)
						{
							switch (SessionManager.Offer.CurrentOfferDto.OfferType)
							{
							case 1:
								if (SessionManager.Story.IsFromBetweenStory)
								{
									StoryPopupBuildHelper.CreateAskUsingTicketPopup();
								}
								SessionManager.Offer.ResetSession();
								break;
							case 2:
								OfferEpisodePopupBuildHelper.Create();
								break;
							default:
								//何もしない
								break;
							}
						}
					});
				}
				else
				{
					// Error codes map to messages: 200 and 1003 are both client-invalid, 1004 is
					// user cancel, 1005 opens the invalid-purchase popup, 1006 is payment not
					// allowed, 1007 is no web response and 1001 is a network error. Anything else,
					// including a missing code read as 0, gets the generic coin failure message.
					if (error_code == 200)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseClientInvalid, null, null , PopUpAtlas.CommonMaskBackground);

					}
					else if (error_code == 1003)
					{
						PopupBuildHelper.CreateCommonOKPopup(
							Message.PurchaseClientInvalid, null, null , PopUpAtlas.CommonMaskBackground);

					}
					else if (error_code == 1004)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseUserCancel, null, null, PopUpAtlas.CommonMaskBackground);
					}
					else if (error_code == 1005)
					{
						ShopPopupBuildHelper.CreatePurchaseInvalidPopup(null);
					}
					else if (error_code == 1006)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseCoinPaymentNotAllowed, null, null, PopUpAtlas.CommonMaskBackground);
					}
					else if (error_code == 1007)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseCoinUnresponseWeb, null, null, PopUpAtlas.CommonMaskBackground);
					}
					else if (error_code == 1001)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseCoinNetworkError, null, null, PopUpAtlas.CommonMaskBackground);
					}
					else
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseCoinFailed, null, null, PopUpAtlas.CommonMaskBackground);
					}
				}
			});
		};

		return builder;
	}

	/// <summary>
	/// モテポイツショップフレームのVFGameObjectBuilderのリストを生成する
	/// </summary>
	/// <param name="coin">モテポイント情報データ元</param>
	/// <returns>モテポイツショップフレームのVFGameObjectBuilderのリスト</returns>
	IList<IVFGameObjectBuilder> CreateBuilderList(CoinItemDto coin)
	{
		// Builds one frame per coin item and advances the shared cursors after it. Starting at 190
		// with a step of -170, items land at 190, 20, -150 and so on.
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateCoinFrame(coin));
		MoveNextPosition();
		return builderList;
	}
	#endregion

	#region CreateMotedoShop
	/// <summary>
	/// MotedoShop
	/// </summary>
	/// <param name="hasTabs">タブを追加するか(ストーリー購入遷移時：false,その他：true)</param>
	public void CreateMotedoShop(bool hasTabs)
	{
		// The sub-tab flags in SessionManager.Shop decide which list is fetched. These flags are
		// set by the sub-tab click handlers before the new helper is built.
		HasTabs = hasTabs;

		// 課金ダイアログを生成する
		ShopBaseBuildHelper.Create();

		// Event Motedo is used only when the event is open and its sub-tab flag is set. Otherwise
		// a set stamina flag wins, and the plain Motedo exchange is the fallback, so a stale event
		// flag after an event closes falls through to the other branches.
		if (SessionManager.Event.IsEventOpen && SessionManager.Shop.IsEventMotedoTabSelect)
		{
			// イベントモテDo交換
			IDataDao motedo_dao = new EventMotedoShopDao(dataList =>
			{
				if (dataList != null && dataList.Count != 0)
				{
					MotedoList = dataList;

					IVFPanelBuilder panelBuilder = CreateMotedoShopPanelBuilder();
					panelBuilder.Create(ShopBaseBuildHelper.ShopBaseGameObject);
				}
			});
			motedo_dao.Execute(null);
		}
		else if (SessionManager.Shop.IsStaminaTabSelect)
		{
			// スタミナ交換
			IDataDao Stamina_dao = new StaminaShopDao(dataList =>
			{
				if (dataList != null && dataList.Count != 0)
				{
					StaminaList = dataList;
		    	}
				// Unlike the other branches, the stamina panel is built even when the list is null
				// or empty. CreateMotedoIcons then skips the frames if StaminaList was never set.
				IVFPanelBuilder panelBuilder = CreateMotedoShopPanelBuilder();
				panelBuilder.Create(ShopBaseBuildHelper.ShopBaseGameObject);
			});
			Stamina_dao.Execute(null);
		}
		else
		{
			// モテDo交換
			IDataDao motedo_dao = new MotedoShopDao(dataList =>
			{
				if (dataList != null && dataList.Count != 0)
				{
					MotedoList = dataList;

					IVFPanelBuilder panelBuilder = CreateMotedoShopPanelBuilder();
					panelBuilder.Create(ShopBaseBuildHelper.ShopBaseGameObject);
				}
			});
			motedo_dao.Execute(null);
		}
	}

	/// <summary>
	/// モテDoショップ内のシーンを生成する
	/// </summary>
	/// <returns>ShopのPanelBuilder</returns>
	IVFPanelBuilder CreateMotedoShopPanelBuilder()
	{
		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		// panel階層
		panelBuilder.NameAndDepth = PanelDepth.Shop;
		// ShopモテDoショップ
		panelBuilder.Children.Add(CreateMotedoShopBuilder());
		// 破棄フラグを設定する
		panelBuilder.IsDestroy += () => IsDestroy;
		// 破棄時の初期化を設定する
		panelBuilder.AfterDestroy += () =>
		{
			IsDestroy = false;
		};

		return panelBuilder;
	}

	/// <summary>
	/// ShopのVFGameObjectBuilderを生成する
	/// </summary>
	/// <returns>ShopのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateMotedoShopBuilder()
	{
		// During an event the shorter scroll background is used to make room for three sub-tabs;
		// otherwise the full background is used.
		VFGameObjectBuilder goBuilder = new VFGameObjectBuilder();
		goBuilder.NameAndDepth = ShopDepth.ShopBackGround;

		if (SessionManager.Event.IsEventOpen)
		{
			goBuilder.Texture = ShopTexture.ScrollShortBackground;
		}
		else
		{
			goBuilder.Texture = ShopTexture.ShopBackground;
		}

		goBuilder.LocalPosition = new VFPosition(0, -13, 0);
		// 破棄フラグを設定する
		goBuilder.IsDestroy += () => IsDestroy;
		goBuilder.HasBoxCollider = false;

		// タブを表示するか
		if (HasTabs)
		{
			goBuilder.Children.Add(CreateTicketShopTab(false));
			goBuilder.Children.Add(CreateCoinShopTab(false));
			goBuilder.Children.Add(CreateMotedoShopTab(true));
			goBuilder.Children.Add(CreateStoryShopTab(false));

			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				goBuilder.Children.Add(CreateBirgainCornerTab(false));
			}

			goBuilder.Children.Add(CreateShopBackgroundTabPlate());
		}

		// With the event open there are three sub-tabs, with the event Motedo tab at x 134.
		// Without it there are only Motedo and stamina. Exactly one tab is drawn as selected,
		// following the same flag priority as CreateMotedoShop.
		if (SessionManager.Event.IsEventOpen)
		{
			// イベントモテDo交換
			if (SessionManager.Shop.IsEventMotedoTabSelect)
			{
				goBuilder.Children.Add(CreateEventMotedoTabMotedo(false));
				goBuilder.Children.Add(CreateEventMotedoTabEventMotedo(true));
			}
			else if (SessionManager.Shop.IsStaminaTabSelect)
			{
				// スタミナ交換
				goBuilder.Children.Add(CreateEventMotedoTabMotedo(false));
				goBuilder.Children.Add(CreateEventMotedoTabEventMotedo(false));
			}
			else
			{
				// モテDo交換
				goBuilder.Children.Add(CreateEventMotedoTabMotedo(true));
				goBuilder.Children.Add(CreateEventMotedoTabEventMotedo(false));
			}
		}
		else
		{
			if (SessionManager.Shop.IsStaminaTabSelect)
			{
				goBuilder.Children.Add(CreateEventMotedoTabMotedo(false));
			}
			else
			{
				goBuilder.Children.Add(CreateEventMotedoTabMotedo(true));
			}
		}
		// スタミナ交換
		goBuilder.Children.Add(CreateEventMotedoTabStamina());

		// スクロールビューを生成する
		goBuilder.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Motedo));

		// スクロールバーを生成する
		goBuilder.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -28, 0)));

		return goBuilder;
	}

	/// <summary>
	/// モテポイントタブを作成する
	/// </summary>
	/// <param name="isTabOn">タブが選択されているか</param>
	/// <returns>TabButtonのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateMotedoShopTab(bool isTabOn)
	{
		// Same layout rule as the coin tab, with x 3 in the five-tab layout and 51 in the four-tab
		// layout. It is disabled during an offer.
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();
		buttonBuilder.NameAndDepth = ShopDepth.TabMotedo;

		if (isTabOn)
		{
			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				buttonBuilder.Sprite = ShopAtlas.TabMotedoShopOn;
				buttonBuilder.LocalPosition = new VFPosition(3, 351, 0);
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.Tab4MotedoShopOn;
				buttonBuilder.LocalPosition = new VFPosition(51, 351, 0);
			}
		}
		else
		{
			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				buttonBuilder.Sprite = ShopAtlas.TabMotedoShopOff;
				buttonBuilder.LocalPosition = new VFPosition(3, 329, 0);
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.Tab4MotedoShopOff;
				buttonBuilder.LocalPosition = new VFPosition(51, 329, 0);
			}

			// クリック音を再生する
			buttonBuilder.SE = ResourceSE.SE_01;

			// ボタン押下時に遷移する
			buttonBuilder.OnClick += () =>
			{
				IsDestroy = true;
				ShopBuildHelper shopHelper = new ShopBuildHelper();
				// Passes this instance's HasTabs on, where the ticket, coin and story tabs always
				// pass true.
				shopHelper.CreateMotedoShop(HasTabs);
			};
		}

		// オファーの場合はタブボタンを無効にする
		buttonBuilder.IsEnabled += () => !SessionManager.Offer.IsOffer;

		return buttonBuilder;
	}

	/// <summary>
	/// モテDoショップのIconBuilderリスト
	/// </summary>
	/// <returns>ProductIconBuilder</returns>
	IList<IVFGameObjectBuilder> CreateMotedoIcons()
	{
		// Whenever the stamina flag is off, MotedoList is used, whether the event or the normal
		// Motedo DAO filled it. StaminaList is null-checked because the stamina branch builds the
		// panel even without data.
		List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

		if (!SessionManager.Shop.IsStaminaTabSelect)
		{
			// モテDo交換
			foreach (MotedoShopDto dto in MotedoList)
			{
				builderList.AddRange(CreateBuilderList(dto));
			}
		}
		else
		{
			// スタミナ交換
			if(StaminaList != null)
			{
				foreach (StaminaShopDto dto in StaminaList)
				{
					builderList.AddRange(CreateBuilderList(dto));
				}
			}
		}

		return builderList;
	}

	/// <summary>
	/// Motedoのアイコン
	/// </summary>
	/// <param name="icon">画像</param>
	/// <returns>MotedoIconのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateMotedoIcon(IVFTexture icon)
	{
		// Also used by stamina frames. It loads from SrcServer.Image like the coin, story and
		// ticket icons.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Icon;
		builder.Texture = new VFTexture("whiteBG.png");

		builder.AddSetting += (e) => {
			string url = SrcServer.Image + "/" + icon.FileName;
			UITexture iconImg = e.GetComponent<UITexture>();
			VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, iconImg));
		};
		builder.Width = 138;
		builder.Height = 128;
		builder.LocalPosition = new VFPosition(-117, 2, 0);
		builder.HasBoxCollider = false;

		return builder;
	}

	/// <summary>
	/// Motedoの枚数ラベル
	/// </summary>
	/// <param name="motedoName">モテDoの名称テキスト</param>
	/// <returns>MotedoNumberのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateMotedoNumberLabel(string motedoName)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.CoinNumber;
		builder.Height = 50;
		builder.Width = 300;
		builder.Message = StringUtil.AddBoldTags(new VFMessage(motedoName));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 21;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		builder.LocalPosition = new VFPosition(105, 51, 0);

		return builder;
	}

	/// <summary>
	/// Motedoの説明ラベル
	/// </summary>
	/// <param name="caption">テキスト</param>
	/// <returns>TextラベルのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateMotedoCaptionLabel(string caption)
	{
		// Allows up to 3 lines, where the coin, story and ticket captions allow 2.
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.Text;
		builder.Height = 50;
		builder.Width = 230;

		builder.Message = new VFMessage(caption);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.LocalPosition = new VFPosition(69, 16, 0);
		builder.MaxLine = 3;

		return builder;
	}

	/// <summary>
	/// モテDoの価格タグ
	/// </summary>
	/// <param name="price">Motedoの値段</param>
	/// <returns>PriceTagのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateMotedoPriceTag(int price)
	{
		// Coin price tag, as opposed to the yen tag on purchasable items; it shows how many coins
		// the exchange costs.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.PriceTag;
		builder.Sprite = ShopAtlas.PriceTagCoin;
		builder.LocalPosition = new VFPosition(-2, -40, 0);
		builder.HasBoxCollider = false;
		builder.Children.Add(CreateMotedoPriceLabel(price));
		return builder;
	}

	/// <summary>
	/// 価格ラベル
	/// </summary>
	/// <param name="price">Motedoの値段</param>
	/// <returns>PriceLabelのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateMotedoPriceLabel(int price)
	{
		// The price is formatted by StringUtil.FormatNumber and set at x -22, 20 further left than
		// the yen price labels at -2.
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.PriceLabel;
		builder.Message = new VFMessage(StringUtil.FormatNumber(price));
		builder.Font = ResourceFont.MainFont;
		builder.Alignment = NGUIText.Alignment.Right;
		builder.FontSize = 18;
		builder.FontColor = Color.black;
		builder.LocalPosition = new VFPosition(-22, 0, 0);
		return builder;
	}

	/// <summary>
	/// 交換ボタン
	/// </summary>
	/// <param name="dto">モテDo交換情報</param>
	/// <returns>ChangeのVFButtonBuilder</returns>
	IVFGameObjectBuilder CreateMotedoBuyButton(MotedoShopDto dto)
	{
		// This button is enabled through an IsEnabled delegate that reads dto.IsPurchase, while
		// the coin and ticket buy buttons remove their collider instead.
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.Buy;
		// コイン
		builder.Sprite = ShopAtlas.Change;
		builder.LocalPosition = new VFPosition(115, -35, 0);
		builder.SE = ResourceSE.SE_01;
		builder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		// IsPurchaseがFalseの場合は非アクティブにする
		builder.IsEnabled += () => dto.IsPurchase;

		builder.OnClick += () =>
		{
			// モテポイントが足りない場合は交換しない
			if (SessionManager.UserStatus.CoinCount < dto.CoinNumber)
			{
				// The shortage check uses a strict less-than, so holding exactly the price passes.
				// For example, a price of 300 while holding 250 shows the shortage popup with both
				// amounts formatted. Its button destroys this panel and opens the coin shop with
				// the same HasTabs.
				IVFMessage message = new VFMessage(string.Format(Message.RequireAndNowCoin.Message, StringUtil.FormatNumber(dto.CoinNumber), StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount)));
				ShopPopupBuildHelper.CreateAlertPopup(Message.CoinShortage, message, ShopAtlas.PopupButtonGoCoinShop,
					() => {
	        			IsDestroy = true;
						ShopBuildHelper shopHelper = new ShopBuildHelper();
						shopHelper.CreateCoinShop(HasTabs);
					}, null);
				return;
			}

			// The event exchange stores EventMotedoRateId and passes RedrawMotedoShop as the
			// popup's callback. The plain exchange stores MotedoRateId and passes no callback.
			if (SessionManager.Event.IsEventOpen && SessionManager.Shop.IsEventMotedoTabSelect)
			{
				// イベントモテDo交換
				SessionManager.Shop.EventMotedoRateId = dto.MotedoRateId;
				ShopPopupBuildHelper.CreateEventMotedoExchangeComfirmPopup(dto.CoinNumber, dto.MotedoNumber, SessionManager.UserStatus.CoinCount, RedrawMotedoShop);
			}
			else
			{
				// モテDo交換
				SessionManager.Shop.MotedoRateId = dto.MotedoRateId;
				ShopPopupBuildHelper.CreateMotedoExchangeComfirmPopup(dto.CoinNumber, dto.MotedoNumber, SessionManager.UserStatus.CoinCount);
			}
		};

		return builder;
	}

	/// <summary>
	/// スタミナ交換ボタン
	/// </summary>
	/// <param name="dto">スタミナ交換情報</param>
	/// <returns>ChangeのVFButtonBuilder</returns>
	IVFGameObjectBuilder CreateStaminaBuyButton(StaminaShopDto dto)
	{
		// Same shortage rule and popup as the Motedo button. It has no IsEnabled delegate, and a
		// confirmed exchange calls RedrawMotedoShop.
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.Buy;
		// コイン
		builder.Sprite = ShopAtlas.Change;
		builder.LocalPosition = new VFPosition(115, -35, 0);
		builder.SE = ResourceSE.SE_01;

		builder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		builder.OnClick += () =>
		{
			// モテポイントが足りない場合は交換しない
			if (SessionManager.UserStatus.CoinCount < dto.CoinNumber)
			{
				IVFMessage message = new VFMessage(string.Format(Message.RequireAndNowCoin.Message, StringUtil.FormatNumber(dto.CoinNumber), StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount)));
				ShopPopupBuildHelper.CreateAlertPopup(Message.CoinShortage, message, ShopAtlas.PopupButtonGoCoinShop,
					() => {
	        			IsDestroy = true;
						ShopBuildHelper shopHelper = new ShopBuildHelper();
						shopHelper.CreateCoinShop(HasTabs);
					}, null);
				return;
			}
			// スタミナ交換
			SessionManager.Shop.StaminaRateId = dto.StaminaRateId;
			ShopPopupBuildHelper.CreateStaminaExchangeComfirmPopup(dto.CoinNumber, dto.StaminaNumber, SessionManager.UserStatus.CoinCount, RedrawMotedoShop);

		};

		return builder;
	}

	/// <summary>
	/// モテDo交換タブを作成する
	/// </summary>
	/// <param name="isTabOn">タブが選択されているか</param>
	/// <returns>TabButtonのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateEventMotedoTabMotedo(bool isTabOn)
	{
		// In event mode this tab sits at (-133, 268) with event sprites; otherwise it sits at
		// (-80, 258) with plain sprites.
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();
		if (SessionManager.Event.IsEventOpen)
		{
			if (isTabOn)
			{
				buttonBuilder.Sprite = ShopAtlas.EventMotedoTabMotedoOn;
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.EventMotedoTabMotedoOff;
			}
			buttonBuilder.LocalPosition = new VFPosition(-133, 268, 0);
		}
		else
		{
			if (isTabOn)
			{
				buttonBuilder.Sprite = ShopAtlas.MotedoTabOn;
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.MotedoTabOff;
			}
			buttonBuilder.LocalPosition = new VFPosition(-80, 258, 0);
		}
		buttonBuilder.NameAndDepth = ShopDepth.ShopHeader;

		// クリック音を再生する
		buttonBuilder.SE = ResourceSE.SE_01;
		buttonBuilder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		// ボタン押下時に遷移する
		buttonBuilder.OnClick += () =>
		{
			// Clears both sub-tab flags in the session before rebuilding. The new helper reads the
			// flags, so the selected sub-tab persists across rebuilds.
			SessionManager.Shop.IsEventMotedoTabSelect = false;
			SessionManager.Shop.IsStaminaTabSelect = false;
			IsDestroy = true;
			ShopBuildHelper shopHelper = new ShopBuildHelper();
			shopHelper.CreateMotedoShop(HasTabs);
		};
		return buttonBuilder;
	}

	/// <summary>
	/// スタミナ交換タブを作成する
	/// </summary>
	/// <returns>TabButtonのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateEventMotedoTabStamina()
	{
		// Draws itself as selected from the session flag instead of a parameter. It sits at (0,
		// 268) in event mode and (87, 258) otherwise.
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();

		if (SessionManager.Event.IsEventOpen)
		{
			if (SessionManager.Shop.IsStaminaTabSelect)
			{
				buttonBuilder.Sprite = ShopAtlas.EventMotedoTabStaminaOn;
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.EventMotedoTabStaminaOff;
			}
			buttonBuilder.LocalPosition = new VFPosition(0, 268, 0);
		}
		else
		{
			if (SessionManager.Shop.IsStaminaTabSelect)
			{
				buttonBuilder.Sprite = ShopAtlas.StaminaTabOn;
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.StaminaTabOff;
			}
			buttonBuilder.LocalPosition = new VFPosition(87, 258, 0);
		}
		buttonBuilder.NameAndDepth = ShopDepth.ShopHeader;

		// クリック音を再生する
		buttonBuilder.SE = ResourceSE.SE_01;
		buttonBuilder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		// ボタン押下時に遷移する
		buttonBuilder.OnClick += () =>
		{
			// Selects stamina and clears the event flag, then rebuilds through a new helper.
			SessionManager.Shop.IsEventMotedoTabSelect = false;
			SessionManager.Shop.IsStaminaTabSelect = true;
			IsDestroy = true;
			ShopBuildHelper shopHelper = new ShopBuildHelper();
			shopHelper.CreateMotedoShop(HasTabs);
		};
		return buttonBuilder;
	}

	/// <summary>
	/// イベントモテDo交換タブを作成する
	/// </summary>
	/// <param name="isTabOn">タブが選択されているか</param>
	/// <returns>TabButtonのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateEventMotedoTabEventMotedo(bool isTabOn)
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();
		// Only added while the event is open, so its position is fixed at (134, 268).
		buttonBuilder.NameAndDepth = ShopDepth.ShopHeader;
		if (isTabOn)
		{
			buttonBuilder.Sprite = ShopAtlas.EventMotedoTabEveMotedoOn;
		}
		else
		{
			buttonBuilder.Sprite = ShopAtlas.EventMotedoTabEveMotedoOff;
		}
		buttonBuilder.LocalPosition = new VFPosition(134, 268, 0);

		// クリック音を再生する
		buttonBuilder.SE = ResourceSE.SE_01;
		buttonBuilder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		// ボタン押下時に遷移する
		buttonBuilder.OnClick += () =>
		{
			// Selects the event Motedo list; CreateMotedoShop only honours this flag while the
			// event is still open.
			SessionManager.Shop.IsEventMotedoTabSelect = true;
			SessionManager.Shop.IsStaminaTabSelect = false;
			IsDestroy = true;
			ShopBuildHelper shopHelper = new ShopBuildHelper();
			shopHelper.CreateMotedoShop(HasTabs);
		};
		return buttonBuilder;
	}

	/// <summary>
	/// モテDoショップを再描画する
	/// </summary>
	public void RedrawMotedoShop()
	{
		// Passed as the completion callback to the exchange confirmation popups. It rebuilds the
		// Motedo shop on a new helper, which fetches the list again and starts its cursors from
		// the top.
		IsDestroy = true;
		ShopBuildHelper shopHelper = new ShopBuildHelper();
		shopHelper.CreateMotedoShop(HasTabs);
	}

	/// <summary>
	/// モテDoショップフレームのVFGameObjectBuilderのリストを生成する
	/// </summary>
	/// <param name="motedo">モテDo情報データ元</param>
	/// <returns>モテDoショップフレームのVFGameObjectBuilderのリスト</returns>
	IList<IVFGameObjectBuilder> CreateBuilderList(MotedoShopDto motedo)
	{
		// Each Motedo exchange becomes one frame followed by a cursor step, like the other
		// overloads.
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateMotedoFrame(motedo));
		MoveNextPosition();
		return builderList;
	}

	/// <summary>
	/// スタミナショップフレームのVFGameObjectBuilderのリストを生成する
	/// </summary>
	/// <param name="stamina">スタミナ情報データ元</param>
	/// <returns>スタミナショップフレームのVFGameObjectBuilderのリスト</returns>
	IList<IVFGameObjectBuilder> CreateBuilderList(StaminaShopDto stamina)
	{
		// The stamina overload, chosen when CreateMotedoIcons iterates StaminaList.
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateStaminaFrame(stamina));
		MoveNextPosition();
		return builderList;
	}
	#endregion

	#region CreateStoryShop
	/// <summary>
	/// StoryShop
	/// </summary>
	/// <param name="hasTabs">タブを追加するか(ストーリー購入遷移時：false,その他：true)</param>
	public void CreateStoryShop(bool hasTabs)
	{
		// The panel is built even when no episodes come back. StoryEpisodeTitleList is only
		// assigned for a non-empty list, so an empty response leaves it null and the drum shows
		// the fallback title.
		HasTabs = hasTabs;
		// 課金ダイアログを生成する
		ShopBaseBuildHelper.Create();

		IDataDao EpisodeDao = new StoryEpisodeListDao(dataList =>
		{
			if (dataList != null && dataList.Count != 0)
			{
				StoryEpisodeTitleList = dataList;
			}

			// パネルを生成する
			CreateStoryShopPanelBuilder();
		});
		EpisodeDao.Execute(null);
	}

	/// <summary>
	/// ストーリーショップ内のシーンを生成する
	/// </summary>
	/// <returns>ShopのPanelBuilder</returns>
	IVFPanelBuilder CreateStoryShopPanelBuilder()
	{
		// Unlike the other *PanelBuilder methods, this one calls Create itself, and
		// CreateStoryShop ignores the returned builder. The children are added in order:
		// background and scroll view, drum panel, then bottom mask panel.
		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		// panel階層
		panelBuilder.NameAndDepth = PanelDepth.Shop;

		// 破棄フラグを設定する
		panelBuilder.IsDestroy += () => IsDestroy;
		// 破棄時の初期化を設定する
		panelBuilder.AfterDestroy += () =>
		{
			IsDestroy = false;
		};

		panelBuilder.Children.Add(CreateStoryShopBuilder());
		panelBuilder.Children.Add(CreateStoryShopDrumPanelBuilder());
		panelBuilder.Children.Add(CreateStoryShopDrumMaskPanelBuilder());

		// パネルを生成する
		panelBuilder.Create(ShopBaseBuildHelper.ShopBaseGameObject);

		return panelBuilder;
	}

	/// <summary>
	/// ストーリードラム生成
	/// </summary>
	/// <returns>ドラムのPanelBuilder</returns>
	IVFPanelBuilder CreateStoryShopDrumPanelBuilder()
	{
		// The locals below are captured by the Update and UpdatePosition delegates, so each drum
		// panel keeps its own animation values. AnimeStatus, which drives them, is static and
		// shared by all instances.
		float angle = 90;
		float progress = 1.0f;
		float destX = 0;
		float destY = 0;

		float totalMoveY = 0;

		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.ShopDrumScrollBase;

		// タイトルリスト作成
		List<IVFMessage> titleList = new List<IVFMessage>();
		// When StoryEpisodeTitleList is null, the drum shows one fallback title and the OK button
		// is left out, so SelectedAnswerIndex is never used to index a null list.
		if (StoryEpisodeTitleList != null)
		{
			foreach (StoryShopEpisodeDto dto in StoryEpisodeTitleList)
			{
				titleList.Add(new VFMessage(dto.Name));
			}
		}
		else
		{
			// データ取得に失敗した場合は単体で生成する
			titleList.Add(new VFMessage("購入できるストーリーがありません", "No stories available for purchase."));
		}

		// 背景
		panelBuilder.Children.Add(CreateStoryShopDrumBuilder());
		// ドラム
		panelBuilder.Children.Add(ShopDrumScrollBuildHelper.Create(titleList, new VFPosition(0, -137, 0),
		                                                            new ShopDrumScrollBuildHelper.DrumScrollOnCenter(DrumSelected)));

		// The OK button exists only when real titles are present, because its handler indexes
		// StoryEpisodeTitleList with SelectedAnswerIndex.
		if (StoryEpisodeTitleList != null)
		{
			// OKボタン
			panelBuilder.Children.Add(CreateStoryShopDrumOKButtonBuilder());
		}

			
		// 破棄フラグを設定する
		panelBuilder.IsDestroy += () => IsDestroy;

		// Creating the panel starts the slide-in straight away, so the drum opens when the story
		// shop appears.
		panelBuilder.AddSetting += (e) =>
		{
			AnimeStatus = ShopBuildHelper.DrumPanelAnimeStatus.SlideInStart;
		};

		// パネルの更新処理
		panelBuilder.Update += () =>
		{
			// Only the Start and moving states have cases. The Idle states change nothing, so the
			// panel keeps its last offset.
			switch(AnimeStatus)
			{
			case DrumPanelAnimeStatus.SlideInStart:
				totalMoveY = 500;
				angle = 90;
				progress = 1.0f;
				AnimeStatus = ShopBuildHelper.DrumPanelAnimeStatus.SlideIn;
				break;
			case DrumPanelAnimeStatus.SlideIn:
				// The angle drops 3 degrees per update and position Y is -500 × sin(angle). The
				// slide-in therefore takes 30 updates: at 87 degrees Y is about -499.3, at 30
				// degrees it is -250, and at 0 it is 0, fully in place.
				angle -= 3;
				progress = Mathf.Sin(angle * Mathf.Deg2Rad);
				// 表示値変更
				if(angle <= 0)
				{
					// The check uses <= 0, so the state changes on the update where the angle
					// reaches 0.
					AnimeStatus = ShopBuildHelper.DrumPanelAnimeStatus.IdleVisible;
				}
				break;
			case DrumPanelAnimeStatus.SlideOutStart:
				angle = 0;
				progress = 0.0f;
				AnimeStatus = ShopBuildHelper.DrumPanelAnimeStatus.SlideOut;
				break;
			case DrumPanelAnimeStatus.SlideOut:
				// Mirrors the slide-in from 0 up to 90 degrees over 30 updates, moving Y from 0 to
				// -500, then the state becomes IdleInvisible.
				angle += 3;
				progress = Mathf.Sin(angle * Mathf.Deg2Rad);
				// 表示値変更
				if(angle >= 90)
				{
					AnimeStatus = ShopBuildHelper.DrumPanelAnimeStatus.IdleInvisible;
				}
				break;
			}
		};
		// Before the first SlideInStart update totalMoveY is 0, so the panel sits at (0, 0). After
		// that update progress is 1, so it jumps to -500 and starts sliding up.
		panelBuilder.UpdatePosition += () =>
		{
			return new VFPosition(destX, destY - (totalMoveY * progress), 0);
		};

		return panelBuilder;
	}

	/// <summary>
	/// ストーリードラム用マスク生成
	/// </summary>
	/// <returns>マスクのPanelBuilder</returns>
	IVFPanelBuilder CreateStoryShopDrumMaskPanelBuilder()
	{
		// Panel at ShopDrumScrollMask depth holding the bottom mask. It uses the same IsDestroy
		// flag and reset as the other panels.
		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.ShopDrumScrollMask;
		// 下部マスク
		panelBuilder.Children.Add(CreateStoryShopDrumBottomMaskBuilder());

		// 破棄フラグを設定する
		panelBuilder.IsDestroy += () => IsDestroy;
		// 破棄時の初期化を設定する
		panelBuilder.AfterDestroy += () =>
		{
			IsDestroy = false;
		};

		return panelBuilder;
	}

	/// <summary>
	/// ShopのVFGameObjectBuilderを生成する
	/// </summary>
	/// <returns>ShopのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateStoryShopBuilder()
	{
		// Story background with the story tab selected, the story scroll view, which starts empty,
		// the scroll bar and the button that reopens the drum.
		VFGameObjectBuilder goBuilder = new VFGameObjectBuilder();
		goBuilder.NameAndDepth = ShopDepth.ShopBackGround;
		goBuilder.Texture = ShopTexture.ShopBackground;
		goBuilder.LocalPosition = new VFPosition(0, -13, 0);
		// 破棄フラグを設定する
		goBuilder.IsDestroy += () => IsDestroy;

		// Kept in a static field so the OK button and purchaseSuccess can attach a new scroll view
		// and scroll bar under it.
		goBuilder.AddSetting += (e) =>
		{
			StoryShopGameObject = e;
		};

		goBuilder.HasBoxCollider = false;

		// タブを表示するか
		if (HasTabs)
		{
			goBuilder.Children.Add(CreateTicketShopTab(false));
			goBuilder.Children.Add(CreateCoinShopTab(false));
			goBuilder.Children.Add(CreateMotedoShopTab(false));
			goBuilder.Children.Add(CreateStoryShopTab(true));

			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				goBuilder.Children.Add(CreateBirgainCornerTab(false));
			}

			goBuilder.Children.Add(CreateShopBackgroundTabPlate());
		}

		// スクロールビューを生成する
		goBuilder.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Story));

		// スクロールバーを生成する
		goBuilder.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder());

		// ストーリーを選択する
		goBuilder.Children.Add(CreateStoryShopSelectStoryBuilder());

		return goBuilder;
	}

	/// <summary>
	/// ストーリーショップタブを作成する
	/// </summary>
	/// <param name="isTabOn">タブが選択されているか</param>
	/// <returns>TabButtonのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateStoryShopTab(bool isTabOn)
	{
		// Same layout rule as the coin tab, with x 85 in the five-tab layout and 153 in the
		// four-tab layout. It is disabled during an offer.
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();
		buttonBuilder.NameAndDepth = ShopDepth.TabStory;

		if (isTabOn)
		{
			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				buttonBuilder.Sprite = ShopAtlas.TabStoryShopOn;
				buttonBuilder.LocalPosition = new VFPosition(85, 351, 0);
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.Tab4StoryShopOn;
				buttonBuilder.LocalPosition = new VFPosition(153, 351, 0);
			}
		}
		else
		{
			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				buttonBuilder.Sprite = ShopAtlas.TabStoryShopOff;
				buttonBuilder.LocalPosition = new VFPosition(85, 329, 0);
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.Tab4StoryShopOff;
				buttonBuilder.LocalPosition = new VFPosition(153, 329, 0);
			}

			// クリック音を再生する
			buttonBuilder.SE = ResourceSE.SE_01;

			// ボタン押下時に遷移する
			buttonBuilder.OnClick += () =>
			{
				IsDestroy = true;
				ShopBuildHelper shopHelper = new ShopBuildHelper();
				shopHelper.CreateStoryShop(true);
			};
		}

		// オファーの場合はタブボタンを無効にする
		buttonBuilder.IsEnabled += () => !SessionManager.Offer.IsOffer;

		return buttonBuilder;
	}

	/// <summary>
	/// アイコンリストを生成する
	/// </summary>
	/// <returns>アイコンリスト</returns>
	IList<IVFGameObjectBuilder> CreateStoryIcons()
	{
		// StoryDetailList is not null-checked here; CreateScrollViewBuilder only calls this method
		// when the list is set.
		List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

		foreach(StoryShopEpisodeDetailDto dto in StoryDetailList)
		{
			builderList.AddRange(CreateBuilderList(dto));
		}

		return builderList;
	}

	/// <summary>
	/// ストーリーのアイコン
	/// </summary>
	/// <param name="icon">画像</param>
	/// <returns>StoryIconのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateStoryIcon(IVFTexture icon)
	{
		// Same remote icon loading as the other shops, from SrcServer.Image plus the icon's file
		// name.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Icon;
		builder.Texture = new VFTexture("whiteBG.png");

		builder.AddSetting += (e) => {
			string url = SrcServer.Image + "/" + icon.FileName;
			UITexture iconImg = e.GetComponent<UITexture>();
			VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, iconImg));
		};

		builder.Width = 138;
		builder.Height = 128;
		builder.LocalPosition = new VFPosition(-117, 2, 0);
		builder.HasBoxCollider = false;

		return builder;
	}

	/// <summary>
	/// ショップ名ラベル
	/// </summary>
	/// <param name="caption">テキスト</param>
	/// <returns>SubjectラベルのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateStoryTitleLabel(string caption)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.CoinNumber;
		builder.Height = 50;
		builder.Width = 300;
		builder.Message = StringUtil.AddBoldTags(new VFMessage(caption));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 21;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		builder.LocalPosition = new VFPosition(105, 51, 0);

		return builder;
	}

	/// <summary>
	/// 説明ラベル
	/// </summary>
	/// <param name="comment">説明テキスト</param>
	/// <returns>CaptionラベルのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateStoryCaptionLabel(string comment)
	{
		// The caption is built by the caller as the coin count followed by the caption text.
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.Text;
		builder.Height = 50;
		builder.Width = 230;

		builder.Message = new VFMessage(comment);
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.LocalPosition = new VFPosition(69, 16, 0);
        builder.MaxLine = 2;

		return builder;
	}

	/// <summary>
	/// 価格タグ
	/// </summary>
	/// <param name="price">必要コイン数</param>
	/// <returns>PriceTagのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateStoryPriceTag(int price)
	{
		// Coin price tag whose label shows dto.CoinCount, formatted.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.PriceTag;
		builder.Sprite = ShopAtlas.PriceTagCoin;
		builder.LocalPosition = new VFPosition(-2, -40, 0);
		builder.HasBoxCollider = false;
		builder.Children.Add(CreateStoryPriceLabel(price));
		return builder;
	}

	/// <summary>
	/// 価格ラベル
	/// </summary>
	/// <param name="price">必要コイン数</param>
	/// <returns>PriceLabelのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateStoryPriceLabel(int price)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.PriceLabel;
		builder.Message = new VFMessage(StringUtil.FormatNumber(price));
		builder.Font = ResourceFont.MainFont;
		builder.Alignment = NGUIText.Alignment.Right;
		builder.FontSize = 18;
		builder.FontColor = Color.black;
		builder.LocalPosition = new VFPosition(-22, 0, 0);
		return builder;
	}

	/// <summary>
	/// 購入ボタン
	/// </summary>
	/// <param name="dto">エピソード詳細情報</param>
	/// <returns>BuyのVFButtonBuilder</returns>
	IVFGameObjectBuilder CreateStoryPurchaseButton(StoryShopEpisodeDetailDto dto)
	{
		// When an episode is already purchased or cleared, the button is built without a box
		// collider, and the frame also gets the completion mask.
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.Buy;
		builder.Sprite = ShopAtlas.Change;
		// コイン
		builder.LocalPosition = new VFPosition(115, -35, 0);
		builder.SE = ResourceSE.SE_01;

		builder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		// 購入済またはクリア済の場合は非アクティブにする
		if (dto.IsPurchasedOrCleared)
		{
		    builder.HasBoxCollider = false;
		}

		builder.OnClick += () =>
		{
			
			// モテポイントが足りない場合は交換しない
			if (SessionManager.UserStatus.CoinCount < dto.CoinCount)
			{
				// Same shortage rule as the exchange buttons: the user needs at least
				// dto.CoinCount coins. The popup's button opens the coin shop with the same
				// HasTabs.
				ShopPopupBuildHelper.CreateAlertPopup(Message.CoinShortage, new VFMessage(string.Format(Message.RequireAndNowCoin.Message, dto.CoinCount, SessionManager.UserStatus.CoinCount)), ShopAtlas.PopupButtonGoCoinShop,
					() => {
						IsDestroy = true;
						ShopBuildHelper shopHelper = new ShopBuildHelper();
						shopHelper.CreateCoinShop(HasTabs);
					}, null);
				return;
			}

			int exchangeResult = 0;
			IVFMessage message = null;
			int index = 0;

			// The first non-zero rate ID picks the purchase kind. An epilogue set stores the set
			// rate ID and passes 5, an epilogue stores its rate ID and passes 3, and anything else
			// is an episode and passes 1. Only the episode case reads the drum-selected title, so
			// it needs a valid SelectedAnswerIndex.
			if (dto.EpilogueSetRateId != 0)
			{
				// エピローグのエピソードを購入
				SessionManager.StoryMap.PurchaseEpilogueSetRateId = dto.EpilogueSetRateId;
				message = Message.StoryExchangeCompleteEpisode1;
				exchangeResult = 5;
			}
			else if (dto.EpilogueRateId != 0)
			{
				// エピローグを購入
				SessionManager.Shop.EpilogueRateId = dto.EpilogueRateId;
				message = Message.StoryExchangeCompleteEpisode1;
				exchangeResult = 3;
			}
			else
			{
				// エピソードを購入
				SessionManager.Shop.EpisodeRateId = dto.EpisodeRateId;
				message = Message.StoryExchangeCompleteEpisode2;
				// The highlight index is the selected title's SummaryIndex minus one, so
				// SummaryIndex 3 gives index 2. The other two kinds leave it at 0.
				exchangeResult = 1;
                // ストーリーダイアログタイトルハイライト表示に利用するためのインデックス取得
				index = StoryEpisodeTitleList[SelectedAnswerIndex].SummaryIndex - 1;
			}

			// Runs after a confirmed purchase. It removes the scroll view, stores the selected
			// title's episode and type IDs in the session, fetches the episode details again, and
			// rebuilds the view and a scroll bar at (195, -22) under StoryShopGameObject.
			System.Action purchaseSuccess = () =>
			{
				// スクロールビューを破棄
				ShopScrollViewBuildHelper.SetDestroy();
				// リストを更新する
				SessionManager.Shop.EpisodeId = StoryEpisodeTitleList[SelectedAnswerIndex].EpisodeId;
                SessionManager.Shop.EpisodeTypeId = StoryEpisodeTitleList[SelectedAnswerIndex].EpisodeTypeId;
				IDataDao detail_dao = new StoryEpisodeDetailListDao(dataList =>
				{
					StoryDetailList = dataList;
					IVFGameObjectBuilder scrollViewBuilder = CreateScrollViewBuilder(ShopTabTypes.TabType.Story);
					scrollViewBuilder.Create (StoryShopGameObject);
	                ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -22, 0)).Create(StoryShopGameObject);
				});
				detail_dao.Execute(null);
			};

			// エピソードを解放する確認ポップアップ
			ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(
				dto.Name,
				dto.CoinCount,
				SessionManager.UserStatus.CoinCount,
				message,
				index,
				(int)exchangeResult,
				purchaseSuccess,
				null
			);
		};

		return builder;
	}

	/// <summary>
	/// ストーリー達成
	/// </summary>
	IVFGameObjectBuilder CreateStoryCompleteMaskButton()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.MaskStoryComplete;
		builder.Sprite = ShopAtlas.MaskStoryComplete;
		builder.LocalPosition = new VFPosition(0, 4, 0);
		builder.HasBoxCollider = false;
		return builder;
	}

	/// <summary>
	/// ストーリーショップフレームのVFGameObjectBuilderのリストを生成する
	/// </summary>
	/// <param name="storyDto">ストーリー情報データ元</param>
	/// <returns>ストーリーショップフレームのVFGameObjectBuilderのリスト</returns>
	IList<IVFGameObjectBuilder> CreateBuilderList(StoryShopEpisodeDetailDto storyDto)
	{
		// Each episode detail becomes one frame followed by a cursor step; the cursor continues
		// from wherever the last build left it.
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateStoryFrame(storyDto));
		MoveNextPosition();
		return builderList;
	}

	/// <summary>
	/// ドラムで選択されたインデックスを保持する
	/// </summary>
	/// <param name="result">選択されたインデックス</param>
	private static void DrumSelected(int result)
	{
		// Callback given to the drum scroll; the drum reports the index it has centred, which is
		// then stored in the static field.
		SelectedAnswerIndex = result;
	}

	/// <summary>
	/// 押すとドラムを表示するボタン
	/// </summary>
	IVFGameObjectBuilder CreateStoryShopSelectStoryBuilder()
	{
		// Only reopens the drum while it is fully hidden. Presses during either slide or while the
		// drum is visible are ignored.
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.OKButton;
		builder.Texture = ShopTexture.ButtonStorySelect;
		builder.LocalPosition = new VFPosition(0, 277, 0);
		builder.OnClick += () =>
		{
			if(AnimeStatus == ShopBuildHelper.DrumPanelAnimeStatus.IdleInvisible)
			{
				AnimeStatus = ShopBuildHelper.DrumPanelAnimeStatus.SlideInStart;
			}
		};
		return builder;
	}

	/// <summary>
	/// ドラムシーンの背景
	/// </summary>
	IVFGameObjectBuilder CreateStoryShopDrumBuilder()
	{
		// Drum background at the same (0, -137) offset as the drum itself, inside the sliding
		// panel.
		VFGameObjectBuilder goBuilder = new VFGameObjectBuilder();
		goBuilder.NameAndDepth = ShopDepth.Background;
		goBuilder.Texture = ShopTexture.ShopDrumScrollBackground;
		goBuilder.LocalPosition = new VFPosition(0, -137, 0);
		return goBuilder;
	}

	/// <summary>
	/// 決定ボタン
	/// </summary>
	IVFGameObjectBuilder CreateStoryShopDrumOKButtonBuilder()
	{
		// On click it removes the old scroll view, stores the chosen episode's IDs and requests
		// its details. It starts the slide-out at once without waiting for the request to return.
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.OKButton;
		builder.Sprite = ShopAtlas.ButtonDrumOK;
		builder.LocalPosition = new VFPosition(0, -288, 0);
		builder.SE = ResourceSE.SE_01;

		builder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};

		builder.OnClick += () =>
		{
			ShopScrollViewBuildHelper.SetDestroy();
			SessionManager.Shop.EpisodeId = StoryEpisodeTitleList[SelectedAnswerIndex].EpisodeId;
			SessionManager.Shop.EpisodeTypeId = StoryEpisodeTitleList[SelectedAnswerIndex].EpisodeTypeId;

			IDataDao detail_dao = new StoryEpisodeDetailListDao(dataList =>
			{
				StoryDetailList = dataList;
				// The story frames use CurrentPositionFrame, so it is reset to 190 before each
				// rebuild; otherwise the new frames would continue below the previous ones.
				CurrentPositionFrame = StartPosition;
				IVFGameObjectBuilder scrollViewBuilder = CreateScrollViewBuilder(ShopTabTypes.TabType.Story);
				scrollViewBuilder.Create (StoryShopGameObject);

				ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder(new VFPosition(195, -22, 0)).Create(StoryShopGameObject);
			});
			detail_dao.Execute(null);

			AnimeStatus = ShopBuildHelper.DrumPanelAnimeStatus.SlideOutStart;
		};
		return builder;
	}
	/// <summary>
	/// 下部画像のマスク
	/// </summary>
	/// <returns>マスクのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateStoryShopDrumBottomMaskBuilder()
	{
		// The bottom mask is a sliced sprite 129 high at y -300. Its pivot is set to Top after
		// creation, so the sprite hangs down from that point.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.MaskStoryBottom;
		builder.Sprite = ShopAtlas.MaskStoryBottom;
		builder.LocalPosition = new VFPosition(0, -300, 0);
		builder.HasBoxCollider = false;
		// 大きさ調整
		builder.Height = 129;
		builder.SpriteType = UIBasicSprite.Type.Sliced;

		builder.AddSetting += (gameobject) =>
		{
			UISprite sprite = gameobject.GetComponent<UISprite>();
			sprite.pivot = UIWidget.Pivot.Top;
		};

		return builder;
	}
	#endregion

	#region CreateTicketShop
	/// <summary>
	/// TicketShop
	/// </summary>
	/// <param name="hasTabs">タブを追加するか(ストーリー購入遷移時：false,その他：true)</param>
	public void CreateTicketShop(bool hasTabs)
	{
		// The ticket panel is built only for a non-empty list; otherwise only the base dialog is
		// shown.
		HasTabs = hasTabs;

		// 課金ダイアログを生成する
		ShopBaseBuildHelper.Create();

		IDataDao ticket_dao = new TicketShopDao(dataList =>
		{
			if (dataList != null && dataList.Count != 0)
			{
				TicketList = dataList;

				IVFPanelBuilder panelBuilder = CreateTicketShopPanelBuilder();
				panelBuilder.Create(ShopBaseBuildHelper.ShopBaseGameObject);
			}
		});
		ticket_dao.Execute(null);
	}

	/// <summary>
	/// チケットショップシーンを生成する
	/// </summary>
	/// <returns>ShopのPanelBuilder</returns>
	IVFPanelBuilder CreateTicketShopPanelBuilder()
	{
		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		// panel階層
		panelBuilder.NameAndDepth = PanelDepth.Shop;
		// shop
		panelBuilder.Children.Add(CreateTicketShopBuilder());
		// 破棄フラグを設定する
		panelBuilder.IsDestroy += () => IsDestroy;
		// 破棄時の初期化を設定する
		panelBuilder.AfterDestroy += () =>
		{
			IsDestroy = false;
		};

		return panelBuilder;
	}

	/// <summary>
	/// ShopのVFGameObjectBuilderを生成する
	/// </summary>
	/// <returns>ShopのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateTicketShopBuilder()
	{
		// Ticket shop background with the ticket tab selected, the ticket scroll view and the
		// scroll bar at its default position.
		VFGameObjectBuilder goBuilder = new VFGameObjectBuilder();
		goBuilder.NameAndDepth = ShopDepth.ShopBackGround;
		goBuilder.Texture = ShopTexture.ShopBackground;
		goBuilder.LocalPosition = new VFPosition(0, -13, 0);
		// 破棄フラグを設定する
		goBuilder.IsDestroy += () => IsDestroy;
		goBuilder.HasBoxCollider = false;

		// タブを表示するか
		if (HasTabs)
		{
			goBuilder.Children.Add(CreateTicketShopTab(true));
			goBuilder.Children.Add(CreateCoinShopTab(false));
			goBuilder.Children.Add(CreateMotedoShopTab(false));
			goBuilder.Children.Add(CreateStoryShopTab(false));

			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				goBuilder.Children.Add(CreateBirgainCornerTab(false));
			}

			goBuilder.Children.Add(CreateShopBackgroundTabPlate());
		}

		// スクロールビューを生成する
		goBuilder.Children.Add(CreateScrollViewBuilder(ShopTabTypes.TabType.Ticket));

		// スクロールバーを生成する
		goBuilder.Children.Add(ShopScrollViewBuildHelper.CreateScrollBarPrefabBuilder());

		return goBuilder;
	}

	/// <summary>
	/// チケットショップタブを作成する
	/// </summary>
	/// <param name="isTabOn">タブが選択されているか</param>
	/// <returns>TabButtonのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateTicketShopTab(bool isTabOn)
	{
		// Same layout rule as the coin tab, with x -162 in the five-tab layout and -153 in the
		// four-tab layout. Like the coin tab, it has no offer-based IsEnabled.
		VFButtonBuilder buttonBuilder = new VFButtonBuilder();
		buttonBuilder.NameAndDepth = ShopDepth.TabTicket;

		if (isTabOn)
		{
			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				buttonBuilder.Sprite = ShopAtlas.TabTicketOn;
				buttonBuilder.LocalPosition = new VFPosition(-162, 351, 0);
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.Tab4TicketOn;
				buttonBuilder.LocalPosition = new VFPosition(-153, 351, 0);
			}
		}
		else
		{
			if (!SessionManager.UserStatus.SubmissionFlag && SessionManager.UserStatus.IncentiveOpenFlag)
			{
				buttonBuilder.Sprite = ShopAtlas.TabTicketOff;
				buttonBuilder.LocalPosition = new VFPosition(-162, 329, 0);
			}
			else
			{
				buttonBuilder.Sprite = ShopAtlas.Tab4TicketOff;
				buttonBuilder.LocalPosition = new VFPosition(-153, 329, 0);
			}

			// クリック音を再生する
			buttonBuilder.SE = ResourceSE.SE_01;

			// ボタン押下時に遷移する
			buttonBuilder.OnClick += () =>
			{
				IsDestroy = true;
				ShopBuildHelper shopHelper = new ShopBuildHelper();
				shopHelper.CreateTicketShop(true);
			};
		}

		return buttonBuilder;
	}

	/// <summary>
	/// チケットショップのIconBuilderリストを生成します。
	/// </summary>
	/// <returns>チケットのVFGameObjectBuilderリスト</returns>
	IList<IVFGameObjectBuilder> CreateTicketIcons()
	{
		// TicketList is not null-checked; CreateTicketShop only builds after a non-empty list has
		// been stored.
		List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();

		foreach(TicketShopDto dto in TicketList)
		{
			builderList.AddRange(CreateBuilderList(dto));
		}

		return builderList;
	}

	/// <summary>
	/// チケットアイコン
	/// </summary>
	/// <param name="icon">画像</param>
	/// <returns>TicketIconのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateTicketIcon(IVFTexture icon)
	{
		// Same remote icon loading and 138 by 128 size as the coin icon.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Icon;
		builder.Texture = new VFTexture("whiteBG.png");

		builder.AddSetting += (e) => {
			string url = SrcServer.Image + "/" + icon.FileName;
			UITexture iconImg = e.GetComponent<UITexture>();
			VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, iconImg));
		};

		builder.Width = 138;
		builder.Height = 128;
		builder.LocalPosition = new VFPosition(-117, 2, 0);
		builder.HasBoxCollider = false;

		return builder;
	}

	/// <summary>
	/// 枚数ラベル
	/// </summary>
	/// <param name="ticketRateName">枚数テキスト</param>
	/// <returns>TextラベルのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateTicketNumberLabel(string ticketRateName)
	{
		// Bold ticket rate name in the site colour, placed like the other frame headers.
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.CoinNumber;
		builder.Height = 50;
		builder.Width = 300;

		builder.Message = StringUtil.AddBoldTags(new VFMessage(ticketRateName));

		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 21;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
		builder.LocalPosition = new VFPosition(105, 51, 0);

		return builder;
	}

	/// <summary>
	/// 説明ラベル
	/// </summary>
	/// <param name="coin">取得できるモテポイント</param>
	/// <param name="ticket">取得できるチケット</param>
	/// <param name="text">テキスト</param>
	/// <returns>TextラベルのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateTicketCaptionLabel(int coin, int ticket, string text)
	{
		VFLabelBuilder builder = new VFLabelBuilder();
		builder.NameAndDepth = ShopDepth.Text;
		builder.Height = 50;
		builder.Width = 230;

		// {0} takes the first argument, which CreateTicketFrame fills with dto.Price, and {1}
		// takes the ticket count. For example, "{0} for {1} tickets" with 120 and 5 gives "120 for
		// 5 tickets".
		builder.Message = new VFMessage(string.Format(text, coin, ticket));
		builder.Font = ResourceFont.MainFont;
		builder.FontSize = 16;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.LocalPosition = new VFPosition(69, 16, 0);
        builder.MaxLine = 2;

		return builder;
	}

	/// <summary>
	/// 価格タグ作成
	/// </summary>
	/// <param name="productId">プロダクトID</param>
	/// <returns>PriceTagのVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateTicketPriceTag(string productId)
	{
		// Yen price tag for the ticket product; the store price comes from the same price-list
		// lookup as the coin packs.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.PriceTag;
		builder.Sprite = ShopAtlas.PriceTagYen;
		builder.LocalPosition = new VFPosition(-2, -40, 0);
		builder.HasBoxCollider = false;
		builder.Children.Add(CreateTicketPriceLabel(productId));
		return builder;
	}

	/// <summary>
	/// 価格ラベル
	/// </summary>
	/// <returns>PriceLabelのVFLabelBuilder</returns>
	IVFGameObjectBuilder CreateTicketPriceLabel(string productId) {
	    // Same price request and UpdateText polling as CreateCoinPriceLabel: a cached price shows
	    // at once, and a price saved later can reach the label.
	    ShopPriceInfoHelper.Create(productId, (VFJsonDictionary dic) => {
			ShopPriceInfoHelper.SavePriceList(dic);
	    });
	    string currentPrice = null;

	    var builder = new VFLabelBuilder();

	    if(SessionManager.Shop.PriceList.ContainsKey(productId)){
	        currentPrice = SessionManager.Shop.PriceList[productId];
	        builder.Message = new VFMessage(SessionManager.Shop.PriceList[productId]);
	    }

		builder.NameAndDepth = ShopDepth.PriceLabel;
		builder.Overflow = UILabel.Overflow.ShrinkContent;
		builder.Height = 50;
		builder.Width = 70;
		builder.Font = ResourceFont.MainFont;
		builder.Alignment = NGUIText.Alignment.Right;
		builder.FontSize = 18;
		builder.FontColor = Color.black;
		builder.LocalPosition = new VFPosition(-2, 0, 0);

		builder.UpdateText += () =>
		{
			if(SessionManager.Shop.PriceList.ContainsKey(productId)){
				currentPrice = SessionManager.Shop.PriceList[productId];
				return new VFMessage(currentPrice);
			}
			return null;
		};

		return builder;
	}

	/// <summary>
	/// 購入ボタン
	/// </summary>
	/// <param name="dto">ViewModel</param>
	/// <returns>ExchangeのVFButtonBuilder</returns>
	IVFGameObjectBuilder CreateTicketBuyButton(TicketShopDto dto)
	{
		// Same purchase flow as the coin buy button, with ticket-specific limit checks and
		// messages.
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = ShopDepth.TicketExchange;
		builder.Sprite = ShopAtlas.Buy;
		builder.LocalPosition = new VFPosition(115, -35, 0);
		builder.AddSetting += (e) => {
			ButtonUtility.PressedScaleUpEffect(e);
		};
		builder.SE = ResourceSE.SE_01;

		if (!dto.IsPurchase)
		{
		    builder.HasBoxCollider = false;
		}

		builder.OnClick += () =>
		{
			// ネットワークが繋がってない場合はエラー
			NetworkReachability reachability = Application.internetReachability;

			if (reachability == NetworkReachability.NotReachable)
			{
	        	PopupBuildHelper.CreateCommonOKPopup(Message.NetworkMissed, null, null, PopUpAtlas.CommonMaskBackground);
	        	return;
			}

			// チケットの購入上限値を超える場合は警告を表示する
			if (SessionManager.UserStatus.TicketCount + dto.TicketNumber > SessionManager.Shop.TicketLimit)
			{
				// The ticket limit check above blocks a purchase that would exceed
				// SessionManager.Shop.TicketLimit; reaching it exactly is allowed. For example, 8
				// held plus a 5-ticket pack against a limit of 10 gives 13 and shows this warning.
				IVFMessage message = new VFMessage(string.Format(Message.TicketExchangeMaxOver.Message));
				PopupBuildHelper.CreateCommonOKPopup(message, null, null, PopUpAtlas.CommonMaskBackground);
				return;
			}

			// 通信中を出す
			VFLoadingIndicator.Show();

			// 購入処理のDAOを実行する
			PurchaseHelper.Create(dto.ProductId, (VFJsonDictionary dic) =>
			{
				// 通信結果画像表示の場合は消す
				VFLoadingIndicator.Hide();
				if (dic == null)
				{
					Debug.Log("dic is null.");
					return;
				}
				VFAsyncTaskOperation operation = new VFAsyncTaskOperation();
				operation.Retry = () => {};
				operation.Finish = () => {};
				operation.FinishAndMove = (scene) => { scene.Move(); };
				DaoHelper.CheckCommonData(dic, operation);

				string result = dic.GetString(Key.result, string.Empty);
				int error_code = dic.GetInt(Key.ERROR_CODE, 0);
				if (VFStringUtil.ToBool(result))
				{
				    // ヘッダーの情報を更新
				    HeaderBuildHelper.Update();

				    // Adjustトークン送信
				    AdjustSettings.AdjustPurchaseSend(dto.AnalyticsToken,dto.Price.ToString());
					AdjustSettings.TrackEventFirstPurchase();
					// 購入ステータスを消化扱いにする
					PurchaseHelper.FinishTransaction();

					// Unlike the coin flow, closing this popup always resets the offer session. It
					// then asks about using a ticket whenever the purchase started between
					// stories, whatever the offer type.
					ShopPopupBuildHelper.CreateTicketPurchaseCompletePopup(() =>
					{
						// 課金ダイアログを破棄する
						ShopBaseBuildHelper.IsBaseDestroy = true;
						SessionManager.Offer.ResetSession();

						// ストーリーからの購入後、チケットを使ってストーリーを開始するかの確認
						if (SessionManager.Story.IsFromBetweenStory)
						{
							StoryPopupBuildHelper.CreateAskUsingTicketPopup();
						}
					});
				}
				else
				{
					// Same error code mapping as the coin purchase, with ticket-specific messages
					// for 1006, 1007, 1001 and the fallback.
					if (error_code == 200)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseClientInvalid, null, null, PopUpAtlas.CommonMaskBackground);
					}
					else if (error_code == 1003)
					{
						PopupBuildHelper.CreateCommonOKPopup(
							Message.PurchaseClientInvalid, null, null, PopUpAtlas.CommonMaskBackground);

					}
					else if (error_code == 1004)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseUserCancel, null, null, PopUpAtlas.CommonMaskBackground);
					}
					else if (error_code == 1005)
					{
						ShopPopupBuildHelper.CreatePurchaseInvalidPopup(null);
					}
					else if (error_code == 1006)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseTicketPaymentNotAllowed, null, null, PopUpAtlas.CommonMaskBackground);
					}
					else if (error_code == 1007)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseTicketUnresponseWeb, null, null, PopUpAtlas.CommonMaskBackground);
					}
					else if (error_code == 1001)
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseTicketNetworkError, null, null, PopUpAtlas.CommonMaskBackground);
					}
					else
					{
						PopupBuildHelper.CreateCommonOKPopup(Message.PurchaseTicketFailed, null, null, PopUpAtlas.CommonMaskBackground);
					}
				}
			});
		};

		return builder;
	}

	/// <summary>
	/// チケットショップフレームのVFGameObjectBuilderのリストを生成する
	/// </summary>
	/// <param name="ticket">チケット情報データ元</param>
	/// <returns>チケットショップフレームのVFGameObjectBuilderのリスト</returns>
	IList<IVFGameObjectBuilder> CreateBuilderList(TicketShopDto ticket)
	{
		// Each ticket becomes one frame followed by a cursor step.
		IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		builderList.Add(CreateTicketFrame(ticket));
		MoveNextPosition();
		return builderList;
	}
	#endregion

	/// <summary>
	/// 枠のVFGameObjectBuilderを作る(チケット用)
	/// </summary>
	/// <param name="dto">チケットデータ</param>
	/// <returns>枠のVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateTicketFrame(TicketShopDto dto)
	{
		// Each frame is a 379 by 170 sliced sprite at the current cursor Y. The step is -170 and
		// the frames are 170 high, so starting at 190 the centres are 190, 20, -150 and so on, and
		// neighbouring frames touch edge to edge.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Frame;
		builder.Sprite = ShopAtlas.Frame;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = 379;
		builder.Height = 170;
		builder.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);
		builder.Children.Add(CreateTicketIcon(dto.Icon));
		builder.Children.Add(CreateTicketNumberLabel(dto.TicketRateName));
		builder.Children.Add(CreateTicketCaptionLabel(dto.Price, dto.TicketNumber, dto.Caption));
		builder.Children.Add(CreateTicketPriceTag(dto.ProductId));
		builder.Children.Add(CreateTicketBuyButton(dto));
		return builder;
	}

	/// <summary>
	/// 枠のVFGameObjectBuilderを作る(モテポイント用)
	/// </summary>
	/// <param name="dto">コインアイテムデータ</param>
	/// <returns>枠のVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateCoinFrame(CoinItemDto dto)
	{
		// Same frame layout as tickets. The caption receives dto.CoinNumber for its {0}, and the
		// price tag shows the store price for dto.ProductId.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Frame;
		builder.Sprite = ShopAtlas.Frame;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = 379;
		builder.Height = 170;
		builder.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);
		builder.Children.Add(CreateCoinIcon(dto.Icon));
		builder.Children.Add(CreateCoinNumberLabel(dto.CoinRateName));
		builder.Children.Add(CreateCoinCaptionLabel(dto.CoinNumber, dto.Caption));
		builder.Children.Add(CreateCoinPriceTag(dto.ProductId));
		builder.Children.Add(CreateCoinBuyButton(dto));

		return builder;
	}

	/// <summary>
	/// 枠のVFGameObjectBuilderを作る(スタミナ用)
	/// </summary>
	/// <param name="dto">スタミナデータ</param>
	/// <returns>枠のVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateStaminaFrame(StaminaShopDto dto)
	{
		// Reuses the Motedo icon, name, caption and coin price tag, with the stamina exchange
		// button.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Frame;
		builder.Sprite = ShopAtlas.Frame;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = 379;
		builder.Height = 170;
		builder.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);
		builder.Children.Add(CreateMotedoIcon(dto.Icon));
		builder.Children.Add(CreateMotedoNumberLabel(dto.Name));
		builder.Children.Add(CreateMotedoCaptionLabel(dto.Caption));
		builder.Children.Add(CreateMotedoPriceTag(dto.CoinNumber));
		builder.Children.Add(CreateStaminaBuyButton(dto));

		return builder;
	}

	/// <summary>
	/// 枠のVFGameObjectBuilderを作る(モテDo用)
	/// </summary>
	/// <param name="dto">モテDoデータ</param>
	/// <returns>枠のVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateMotedoFrame(MotedoShopDto dto)
	{
		// The Motedo exchange frame, with a coin price tag and a button enabled by dto.IsPurchase.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Frame;
		builder.Sprite = ShopAtlas.Frame;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = 379;
		builder.Height = 170;
		builder.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);
		builder.Children.Add(CreateMotedoIcon(dto.Icon));
		builder.Children.Add(CreateMotedoNumberLabel(dto.Name));
		builder.Children.Add(CreateMotedoCaptionLabel(dto.Caption));
		builder.Children.Add(CreateMotedoPriceTag(dto.CoinNumber));
		builder.Children.Add(CreateMotedoBuyButton(dto));

		return builder;
	}


	/// <summary>
	/// 枠のVFGameObjectBuilderを作る(ストーリー用)
	/// </summary>
	/// <param name="dto">エピソード詳細データ</param>
	/// <returns>枠のVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateStoryFrame(StoryShopEpisodeDetailDto dto)
	{
		// The caption is dto.CoinCount concatenated directly with dto.Caption, so 50 and " coins"
		// give "50 coins". The completion mask is added last so it sits over the other children.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Frame;
		builder.Sprite = ShopAtlas.Frame;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = 379;
		builder.Height = 170;
		builder.LocalPosition = new VFPosition(0, CurrentPositionFrame, 0);
		builder.Children.Add(CreateStoryIcon(dto.Icon));
		builder.Children.Add(CreateStoryTitleLabel(dto.Name));
		builder.Children.Add(CreateStoryCaptionLabel(dto.CoinCount + dto.Caption));
		builder.Children.Add(CreateStoryPriceTag(dto.CoinCount));
		builder.Children.Add(CreateStoryPurchaseButton(dto));
		if (dto.IsPurchasedOrCleared)
		{
			builder.Children.Add(CreateStoryCompleteMaskButton());
		}
		return builder;
	}

    /// <summary>
	/// 枠のVFGameObjectBuilderを作る(バーゲンコーナー用)
	/// </summary>
	/// <param name="dto">キャンペーンデータ</param>
	/// <returns>枠のVFGameObjectBuilder</returns>
	IVFGameObjectBuilder CreateBargainFrame(IncentiveCampaignDto dto)
	{
		// The frames are 130 high and the bargain cursor moves by -130, so bargain frames also
		// touch edge to edge, starting at 170.
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = ShopDepth.Frame;
		builder.Sprite = ShopAtlas.Frame;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = 379;
		builder.Height = 130;
		builder.LocalPosition = new VFPosition(0, CurrentPositionFrameBargain, 0);
		builder.Children.Add(CreateAppIcon(dto.IconFileName));
		builder.Children.Add(CreateBargainSubjectLabel(dto.Subject));
		builder.Children.Add(CreateAppCaptionLabel(dto.Body));

		if (dto.IncentiveFlag)
		{
			// For achieved campaigns, IDs 7 and 8 get the store button and the movie-style mask,
			// and only 7 keeps the detail button. Other IDs get just the plain achieved mask.
			if(dto.IncentiveConversionPointId == 7 ||
			  dto.IncentiveConversionPointId == 8)
	        {
	            builder.Children.Add(CreateAfterMovieFinishButton(dto));
	            builder.Children.Add(CreateCompleteMaskButtonForMovie());

	            if (dto.IncentiveConversionPointId != 8)
	            {
	                builder.Children.Add(CreateDetailButton(dto));
	            }
	        }
	        else
	        {
	            builder.Children.Add(CreateCompleteMaskButton());
	        }
		}
        else
        {
            // インストール済の場合は「もっと詳しくを表示しない」
        	if(!InstallAppInfoUtil.CheckOwn(dto.AppScheme) && dto.IncentiveConversionPointId != 5)
			{
				// For campaigns not yet achieved, the detail button is shown only when the app is
				// not installed and the ID is not 5; the action button is always added.
				builder.Children.Add(CreateDetailButton(dto));
			}
			builder.Children.Add(CreateActionButton(dto));
        }
		return builder;
	}

	/// <summary>
	/// Advances both cursors on every call, whichever shop is building. Each shop reads only its
	/// own cursor, so the other one drifting is harmless. After three coin frames
	/// CurrentPositionFrame is 190 - 510 = -320 and CurrentPositionFrameBargain is 170 - 390 =
	/// -220.
	/// </summary>
	void MoveNextPosition()
	{
		CurrentPositionFrame += MovePosition;
		CurrentPositionFrameBargain += MovePositionBargain;
	}

    /// <summary>
    /// アニメーション用定義
    /// </summary>
    enum DrumPanelAnimeStatus {
        /// <summary>
        /// The two Idle states have no Update case and leave the panel where it is. Each Start
        /// state sets the initial angle and progress, then hands over to its moving state on the
        /// same update.
        /// </summary>
        IdleVisible,
        IdleInvisible,
        SlideInStart,
        SlideIn,
        SlideOutStart,
        SlideOut,
    }
}
