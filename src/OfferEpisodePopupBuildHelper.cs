/*
 * Builds the offer-episode popup from SessionManager.Offer.CurrentOfferDto: a screen mask, a
 * background, a close button, and a vertical scroll view with one row per offered episode, each
 * row showing an icon, name, caption, price and purchase button. Create resets the shared static
 * layout state through Init and then builds the whole tree. The base panel's AddSetting records
 * the panel object, creates the scroll view under it, and queues a scrollbar when there are more
 * than two episodes. Rows are stacked by lowering the static CurrentPositionFrame by 165 after
 * each one. Closing is driven by IsPopupPanelDestroy: buttons set it, IsDestroy returns it, and
 * AfterDestroy clears it.
 */
using System;
using System.Linq;
using UnityEngine;
using LANNEZO.Core;

public static class OfferEpisodePopupBuildHelper
{
    // デプス
    private enum Depth
    {
        /// <summary>
        /// Members are passed as NameAndDepth for the popup's own parts, and their declaration
        /// order gives the integer values, from Mask = 0 up to CloseButton = 11.
        /// </summary>
        Mask,
        PopupBase,
        PopupBackground,
        IconImage,
        EpisodeName,
        EpisodeCaption,
        OfferCaption,
        Line,
        OfferParts,
        Button,
        Doubtyna,
        CloseButton
    }

    /// <summary>
    /// Set to true by the close, story map and purchase buttons; the root builder's IsDestroy
    /// callback returns it, so the popup closes once it is true.
    /// </summary>
    static bool IsPopupPanelDestroy;

    /// <summary>
    /// Parent object for the scroll view; it is assigned only when the base panel's AddSetting
    /// runs.
    /// </summary>
    static GameObject PopupBasePanelGameObject;
    
    /// <summary>
    /// Read by the scrollbar's AddSetting, so the scroll view must already have been created when
    /// the scrollbar is built.
    /// </summary>
    static GameObject ScrollObject;
    static GameObject ScrollbarPrefabObject;

    /// <summary>
    /// Y position for the next row. It starts at 110 and drops 165 per episode, so three rows sit
    /// at 110, -55 and -220.
    /// </summary>
    static float CurrentPositionFrame = 110f;

    /// <summary>
    /// These sizes are passed to the scroll view and to the scrollbar sprite height, and Create
    /// overrides them for a single episode.
    /// </summary>
    static int ScrollViewHeight = 380;
    static int ScrollViewWidth = 388;

    public static void Create()
    {
        // Init must run first because the static fields keep the previous popup's values. Without
        // it, a 386x390 single-episode size or a lowered row position would carry over into the
        // next popup.
        Init();
        // A lone episode gets a slightly larger view of 386 by 390 instead of 380 by 388.
        if (SessionManager.Offer.CurrentOfferDto.OfferEpisodeDtoList.Count == 1)
        {
            ScrollViewHeight = 386;
            ScrollViewWidth = 390;
        }
        CreatePopupPanelBuilder().Create();
    }

    static void Init()
    {
        PopupBasePanelGameObject = null;
        CurrentPositionFrame = 110f;
        ScrollViewHeight = 380;
        ScrollViewWidth = 388;
        IsPopupPanelDestroy = false;

        ScrollbarPrefabObject = null;
        ScrollObject = null;
    }

    /// <summary>
    /// ポップアップ全体
    /// </summary>
    static IVFPanelBuilder CreatePopupPanelBuilder()
    {
        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.PopupMask,
            Children =
            {
                CreateCommonMask(),
                CreatePopupBasePanelBuilder()
            }
        };

        // Polled by the panel builder; the flag is the only condition for destroying the popup.
        builder.IsDestroy += () =>
        {
            return IsPopupPanelDestroy;
        };
        // Cleared after destruction so the next popup built by Create does not close at once.
        builder.AfterDestroy += () =>
        {
            IsPopupPanelDestroy = false;
        };

        return builder;
    }

    /// <summary>
    /// ポップアップ表示部分
    /// </summary>
    static IVFPanelBuilder CreatePopupBasePanelBuilder()
    {
        var builder = new VFPanelBuilder()
        {
            Animation = new PopupAnimation(),
            NameAndDepth = PanelDepth.OfferPopup,
            Children =
            {
                CreatePopupBaseBuilder(),
                CreatePopupBackgroundBuilder(),
                CreateCloseButton(),
            }
        };

        builder.AddSetting += (gameObject) =>
        {
            PopupBasePanelGameObject = gameObject;

            // The scroll view can only be created here, once the base panel's GameObject exists to
            // act as its parent.
            CreateOfferScrollViewPanel().Create(PopupBasePanelGameObject);
            
            // Shown only for three or more episodes, which matches the scroll view being disabled
            // for fewer than three.
            if (SessionManager.Offer.CurrentOfferDto.OfferEpisodeDtoList.Count > 2)
            {
                builder.Children.Add(CreateScrollBarPrefabBuilder());
            }
        };

        return builder;
    }

    static IVFGameObjectBuilder CreatePopupBaseBuilder()
    {
        return new VFGameObjectBuilder()
        {
            Position = new VFPosition(0, -13.5F, 0),
            Sprite = PopUpAtlas.BgPopupLarge,
            NameAndDepth = Depth.PopupBase,
            HasBoxCollider = false
        };
    }

    static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PopupBackground,
            Width = 412,
            Height = 632,
            Position = new VFPosition(0, -13.5F, 0),
            HasBoxCollider = false,
            Texture = new VFTexture("whiteBG.png")
        };
        builder.AddSetting += gameObject =>
        {
            // The image URL is the image server root plus "/" plus the DTO's file name.
            // whiteBG.png stays visible until the coroutine draws the downloaded image into the
            // UITexture.
            string imageAPI = SrcServer.Image + "/" + SessionManager.Offer.CurrentOfferDto.PopupBackgroundFileName.FileName;
            UITexture image = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(imageAPI, image));
        };
        return builder;
    }

    static VFGameObjectBuilder CreateCommonMask()
    {
        return new VFGameObjectBuilder()
        {
            Sprite = PopUpAtlas.CommonMaskBackground,
            NameAndDepth = Depth.Mask,
            Position = new VFPosition(0, 0, 0),
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    static VFButtonBuilder CreateCloseButton()
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(5, -370, 0),
            SE = ResourceSE.SE_02,
        };

        builder.OnClick += () =>
        {
            // The offer timing is checked before ResetSession, because the check reads
            // CurrentOfferDto. When the timing is ReadEnd, the popup asking about finishing the
            // story opens as this one closes.
            IsPopupPanelDestroy = true;
            if (SessionManager.Offer.CurrentOfferDto.OfferTimingType == (int)OfferAnimationBuildHelper.OfferTimingType.ReadEnd)
            {
                StoryPopupBuildHelper.CreateAskFinishingStoryPopup();
            }
            SessionManager.Offer.ResetSession();
        };

        return builder;
    }

    static IVFPanelBuilder CreateOfferScrollViewPanel()
    {
		// Gives the 1-based number of the row being built, so that CreateOfferPartsBuilder can
		// recognise the last row.
		int num = 0;

        var builder = new VFScrollViewBuilder()
        {
            NameAndDepth = PanelDepth.OfferPopupScroolView,
            Height = ScrollViewHeight,
            Width = ScrollViewWidth,
            Movement = UIScrollView.Movement.Vertical,
            DragEffect = UIScrollView.DragEffect.MomentumAndSpring,
            Position = new VFPosition(0, 4, 0),
            DisableDragIfFits = true
        };

        builder.AddSetting += (gameObject) =>
        {
            ScrollObject = gameObject; 

            // With one or two episodes the UIScrollView component is disabled, so the rows stay
            // fixed.
            if (SessionManager.Offer.CurrentOfferDto.OfferEpisodeDtoList.Count < 3)
            {
                var scrollView = gameObject.GetComponent<UIScrollView>();
                scrollView.enabled = false;
            }
        };

        foreach (OfferEpisodeDto dto in SessionManager.Offer.CurrentOfferDto.OfferEpisodeDtoList)
        {
			num++;

            if (SessionManager.Offer.CurrentOfferDto.OfferEpisodeDtoList.Count > 0)
            {
                builder.Children.Add(CreateOfferPartsBuilder(dto,SessionManager.Offer.CurrentOfferDto.OfferEpisodeDtoList.Count,num));
            }
            // Each row reads CurrentPositionFrame when its builder is constructed, so the position
            // must be advanced after building each row and not before.
            MoveNextPosition();
        }
        return builder;
    }

    public static IVFGameObjectBuilder CreateScrollBarPrefabBuilder(VFPosition position = null)
    {

        var builder = new VFPrefabBuilder()
        {
            Prefab = new LoadVerticalScrollbarPrefab(),
            NameAndDepth = ShopDepth.ScrollbarPrefab,
			LocalPosition = new VFPosition(188, 5, 0)
        };
        builder.AddSetting += gameObject =>
        {
            ScrollbarPrefabObject = gameObject;

            // This depends on ScrollObject having been set by the scroll view's AddSetting.
            UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
            UISprite sprite = ScrollbarPrefabObject.GetComponent<UISprite>();
            // The bar sprite is made as tall as the scroll view it tracks.
            sprite.height = ScrollViewHeight;
            UIScrollBar scrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
            UIWidget widget = ScrollbarPrefabObject.GetComponent<UIWidget>();
            // The "Foreground" child is given a depth one higher than the bar, so NGUI draws it on
            // top of the bar.
            widget.depth = 79;
            widget = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject.GetComponent<UIWidget>();
            widget.depth = 80;
            scrollView.verticalScrollBar = scrollBar;
            // ResetPosition is called after the bar is linked, so the view and the bar start from
            // the same position.
            scrollView.ResetPosition();
        };
        return builder;

    }


    /// <summary>
    /// Builds one row, 380 by 150, at the current stacking position. The list count and the row
    /// number decide which extra parts the row gets.
    /// </summary>
    static IVFGameObjectBuilder CreateOfferPartsBuilder(OfferEpisodeDto dto, int listCount, int currentListNumber)
    {
        // 部品生成
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.OfferParts,
            LocalPosition = new VFPosition(0, CurrentPositionFrame, 0),
            HasBoxCollider = true,
            Width = 380,
            Height = 150,
            Children =
            {
                CreateIconImageBuilder(dto),
                CreateEpisodeNameLabel(dto),
                CreateOfferCaptionLabel(dto),
                CreateStoryPriceTag(dto.CoinCount),
				CreateStoryPurchaseButton(dto)
            }
        };

        // A single row gets the Doubtyna sprite instead. With several rows, every row except the
        // last gets a separator line, and the last row gets the story map button; for three rows,
        // rows 1 and 2 get lines and row 3 gets the button.
        if (listCount == 1)
        {
            builder.Children.Add(CreateDoubtynaBuilder());
        }
        else
        {
            if (currentListNumber != listCount)
            {
                builder.Children.Add(CreateLineBuilder());
            }
            if (currentListNumber == listCount)
            {
                builder.Children.Add(CreateStoryMapButtonBuilder());
            }
        }
        return builder;

    }


    /// <summary>
    /// アイコン画像
    /// </summary>
    static IVFGameObjectBuilder CreateIconImageBuilder(OfferEpisodeDto dto)
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.IconImage,
            Width = 138,
            Height = 130,
            HasBoxCollider = true,
            LocalPosition = new VFPosition(-114, 00, 0),
            Texture = new VFTexture("whiteBG.png")
        };
        builder.AddSetting += gameObject =>
        {
            // The icon is loaded the same way as the background: the image server root plus "/"
            // plus the file name, with whiteBG.png shown until the download completes.
            string imageAPI = SrcServer.Image + "/" + dto.IconImageFileName.FileName;
            UITexture image = gameObject.GetComponent<UITexture>();
            VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(imageAPI, image));
        };
        return builder;
    }

    /// <summary>
    /// エピソード名のラベル
    /// </summary>
    static VFLabelBuilder CreateEpisodeNameLabel(OfferEpisodeDto dto)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.EpisodeName,
            LocalPosition = new VFPosition(76, 43, 0),
            Message = new VFMessage(dto.Name),
            Height = 50,
            Width = 220,
            Font = ResourceFont.MainFont,
            FontSize = 21,
            MaxLine = 1,
            FontColor = SiteSettings.SiteColor.HexToColor(),
            Alignment = NGUIText.Alignment.Left
        };
    }
    /// <summary>
    /// キャプションのラベル
    /// </summary>
    static VFLabelBuilder CreateOfferCaptionLabel(OfferEpisodeDto dto)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.OfferCaption,
            LocalPosition = new VFPosition(77, 12, 0),
            Message = new VFMessage(dto.StoryText),
            Height = 50,
            Width = 220,
            Font = ResourceFont.MainFont,
            FontSize = 16,
            MaxLine = 2,
            Alignment = NGUIText.Alignment.Left
        };
    }

    /// <summary>
    /// ストーリーマップへのボタン
    /// </summary>
    static IVFGameObjectBuilder CreateStoryMapButtonBuilder()
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.Button,
            LocalPosition = new VFPosition(70, -108, 0),
            SE = ResourceSE.SE_01
        };

        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.Sprite = OfferAtlas.StorymapButton;

        builder.OnClick += () =>
        {
            // Closes the popup and clears the offer session, then opens the story map with
            // SeasonId set to LovePart.
            IsPopupPanelDestroy = true;
            SessionManager.Offer.ResetSession();
            var message = StringUtil.HexToColor("#000000");
            SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
            Scene.StoryMap.Move();
        };

        return builder;
    }

    /// <summary>
    /// 区切りの線
    /// </summary>
    static IVFGameObjectBuilder CreateLineBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Line,
            Sprite = OfferAtlas.OfferItemBrockLine,
            HasBoxCollider = true,
            LocalPosition = new VFPosition(0, -84, 0)
        };
    }

    /// <summary>
    /// ドゥービナのイラスト
    /// </summary>
    static IVFGameObjectBuilder CreateDoubtynaBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Doubtyna,
            Sprite = OfferAtlas.EpisodePopupDoubtyna,
            LocalPosition = new VFPosition(3, -194, 0),
            HasBoxCollider = true
        };
    }

    /// <summary>
    /// 値段
    /// </summary>
    static IVFGameObjectBuilder CreateStoryPriceTag(int coinCount)
    {
        // The price label is a child of the coin tag, so it moves with the tag.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ShopDepth.PriceTag,
            Sprite = ShopAtlas.PriceTagCoin,
            LocalPosition = new VFPosition(-2, -40, 0),
            HasBoxCollider = false,
            Children =
            {
                CreateStoryPriceLabel(coinCount)
            }
        };
    }

    /// <summary>
    /// 値段ラベル
    /// </summary>
    static IVFGameObjectBuilder CreateStoryPriceLabel(int coinCount)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ShopDepth.PriceLabel,
            Message = new VFMessage(StringUtil.FormatNumber((int)coinCount)),
            Font = ResourceFont.MainFont,
            Alignment = NGUIText.Alignment.Right,
            FontSize = 18,
            FontColor = Color.black,
            LocalPosition = new VFPosition(-22, 0, 0)
        };
    }
    /// <summary>
    /// エピソード交換ボタン
    /// </summary>
    static IVFGameObjectBuilder CreateStoryPurchaseButton(OfferEpisodeDto dto)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = ShopDepth.Buy,
            Sprite = ShopAtlas.Change,
            LocalPosition = new VFPosition(115, -35, 0),
            SE = ResourceSE.SE_01
        };
        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            IsPopupPanelDestroy = true;
            // If the user has fewer coins than the episode costs, a shortage alert appears. Its
            // first action opens the coin shop, and its second calls Create to rebuild this popup,
            // which the flag has already closed.
            if (SessionManager.UserStatus.CoinCount < dto.CoinCount)
            {
                ShopPopupBuildHelper.CreateAlertPopup(
					Message.CoinShortage,
					new VFMessage(
						String.Format(Message.RequireAndNowCoin.Message,
									  dto.CoinCount,
									  SessionManager.UserStatus.CoinCount)),
					ShopAtlas.PopupButtonGoCoinShop,
					() =>
					{
						ShopBuildHelper shop = new ShopBuildHelper();
						shop.CreateCoinShop(false);
					},
					() =>
					{
						Create();
					});
            }
            else
            {

                // These defaults are all overwritten below before they are used.
                int storyEpisodeNotation = 0;
                IVFMessage message = null;
                int number = 0;

				//購入への確認のポップアップ
                SessionManager.Shop.EpisodeRateId = dto.EpisodeRateId;
				message = Message.StoryExchangeCompleteEpisode2;
				storyEpisodeNotation = ShopPopupBuildHelper.ExchangeItemType_Episode_Shop;
				// The index is passed zero-based; for example, LoveSummaryEpisodeIndex 3 becomes
				// 2.
				number = dto.LoveSummaryEpisodeIndex - 1;

				Action buttonYesAction = () =>
				{
					// ExchangeEpisodeRateId holds the episode's rate ID only while the exchange
					// request runs, and the DAO callback resets it to 0.
					SessionManager.Offer.ExchangeEpisodeRateId = dto.EpisodeRateId;
					OfferEpisodeExchangeHistoryDao dao = new OfferEpisodeExchangeHistoryDao((ret) =>
                    {
						SessionManager.Offer.ExchangeEpisodeRateId = 0;
                        ShopScrollViewBuildHelper.SetDestroy();
                        // When the exchange returns, the shop scroll view is marked for
                        // destruction and the shop session records the episode ID and type.
                        SessionManager.Shop.EpisodeId = dto.EpisodeId;
                        SessionManager.Shop.EpisodeTypeId = dto.EpisodeTypeId;
					});
					dao.Execute();
                };

				ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(
					dto.Name,
					dto.CoinCount,
					SessionManager.UserStatus.CoinCount,
					message,
                    number,
					storyEpisodeNotation,
					buttonYesAction,
					() =>
					{
						// Cancelling the confirmation rebuilds the offer popup from scratch
						// through Create.
						Create();
					});
            }
        };

        return builder;
    }

    /// <summary>
    /// The step of 165 is the row height of 150 plus a 15-unit gap between rows.
    /// </summary>
    static void MoveNextPosition()
    {
        CurrentPositionFrame -= 165f;     // Y座標の値が減れば、下に段が行く
    }
}
