/*
 * Builds and shows a scroll-view popup listing the endings of one entry of
 * SessionManager.StoryMap.DoubtDtoList. Each ending gets a play or purchase button, and the popup
 * also holds an optional end-set purchase area and a bad-end play button. Create copies the
 * entry's IsEndSetPurchased flag into a static field that the layout methods read, so the field
 * must be set before CreatePanel runs; it decides whether the end-set parts are added and how far
 * later elements are shifted. Closing and refreshing work through two flags captured in
 * CreatePanel, and a purchase path rebuilds the whole popup through Create after the old panel is
 * destroyed. Purchases pass a coin check and a ShopPopupBuildHelper confirm popup, and stories
 * start through StoryManager.SelectStoryStart.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapDoubtEndBuildHelper
{
    /// <summary>
    /// Snapshot of the end-set purchase state for the popup being built. CreateScrollView,
    /// CreateSummaryBuilder, CreateEndButtonBuilder and CreateBadEndBgBuilder all read it, and
    /// every call to Create overwrites it, including the rebuild after a purchase.
    /// </summary>
    private static bool IsEndSetPurchased;

    /// <summary>
    /// 指定した心当たりの結末一覧ポップアップを生成します。
    /// </summary>
    /// <param name="doubtIndex">心当たりのインデックス</param>
    /// <param name="callback">コールバック関数</param>
    public static void Create(int doubtIndex, Action callback = null)
    {
        // Read again on every Create, so a rebuild after a purchase picks up the new purchase
        // state before any layout is computed.
        IsEndSetPurchased = SessionManager.StoryMap.DoubtDtoList[doubtIndex].IsEndSetPurchased;
        // CreatePanel only assembles builders; calling Create on the returned builder is what
        // instantiates the popup.
        CreatePanel(doubtIndex, callback).Create();
    }

    /// <summary>
    /// 心当たりの結末一覧パネルを生成します。
    /// </summary>
    /// <param name="doubtIndex">心当たりのインデックス</param>
    /// <param name="callback">コールバック関数</param>
    /// <returns>パネルビルダー</returns>
    private static IVFGameObjectBuilder CreatePanel(int doubtIndex, Action callback)
    {
        // The two flags are captured by the lambdas below, so every button in this one popup
        // instance shares the same pair.
        bool isExist = true;
        Action close = () => isExist = false;
        bool isRefresh = false;
        Action refresh = () => isRefresh = true;

        var panel = new VFPanelBuilder();

        panel.NameAndDepth = PanelDepth.StoryMapPopup;
        panel.Children.Add(CreateMask());
        panel.Children.Add(CreateBackground());
        // With a callback, the combined delegate runs close first and then the caller's callback.
        panel.Children.Add(CreateCloseButton(callback == null ? close : close + callback));
        // Purchase flows receive close + refresh, so invoking it both marks the panel for
        // destruction and requests a rebuild.
        panel.Children.Add(CreateScrollView(SessionManager.StoryMap.DoubtDtoList[doubtIndex], close + refresh));
        // The panel is destroyed once close has cleared isExist.
        panel.IsDestroy += () => !isExist;
        panel.AfterDestroy += () =>
        {
            // Only a path that invoked refresh rebuilds; the close button alone just destroys the
            // panel.
            if (isRefresh)
            {
                // Rebuilding through Create re-reads the DTO at the same index, so a newly bought
                // ending or end set changes the layout and button states.
                Create(doubtIndex, callback);
            }
        };
        panel.Animation = new PopupAnimation();

        return panel;
    }

    /// <summary>
    /// マスクを生成します。
    /// </summary>
    /// <returns>ゲームオブジェクトビルダー</returns>
    private static VFGameObjectBuilder CreateMask()
    {
        // Centered at the origin and 100 units larger than the base size, so the mask extends 50
        // units past each edge of the base resolution.
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    /// <summary>
    /// 背景を生成します。
    /// </summary>
    /// <returns>ゲームオブジェクトビルダー</returns>
    private static VFGameObjectBuilder CreateBackground()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = PopupDepth.Background,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(0, 11, 0)
        };
    }

    /// <summary>
    /// ×ボタンを生成します。
	/// </summary>
	/// <param name="action">ボタンが押された時に実行するアクション</param>
    /// <returns>ゲームオブジェクトビルダー</returns>
    private static VFButtonBuilder CreateCloseButton(Action action)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = PopupDepth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new VFPosition(5, -352, 0),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action
        };
    }

    /// <summary>
    /// ScrollViewを生成します。
    /// </summary>
    /// <param name="doubtDto">心当たりのDTO</param>
    /// <param name="refresh">表示更新の関数</param>
    /// <returns>VFObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateScrollView(StoryMapDoubtDto doubtDto, Action refresh)
    {
        // A 400×623 view at the same offset as the background. DisableDragIfFits is false, so
        // dragging stays enabled even when the content fits, and Momentum gives inertial
        // scrolling.
        var scrollView = new VFScrollViewBuilder();
        scrollView.NameAndDepth = PanelDepth.StoryMapPopupScrollView;
        scrollView.DisableDragIfFits = false;
        scrollView.Width = 400;
        scrollView.Height = 623;
        scrollView.LocalPosition = new VFPosition(0, 11, 0);
        scrollView.DragEffect = UIScrollView.DragEffect.Momentum;
        scrollView.Children.Add(CreateHeaderBarBuilder(doubtDto.EndPopupHeader));

        // Without the end set, the link button and the end-set area are inserted, and summaries,
        // ending buttons and the bad-end area are placed lower to make room.
        if (!IsEndSetPurchased)
        {
            // The NGUI [b] bold markup is applied only to the set price, not to the regular price.
            scrollView.Children.Add(CreateButtonEndSetLinkBuilder(
                new VFMessage(doubtDto.EndSetRegularPrice.ToString()),
                new VFMessage("[b]" + doubtDto.EndSetPrice.ToString())));
            scrollView.Children.Add(CreateEndSetBgBuilder(doubtDto, refresh));
        }

        // Each ending adds a summary image and a button whose y positions step down 197 units per
        // index. An empty EndDtoList leaves only the header, the optional end-set parts and the
        // bad-end area.
        for (int i = 0; i < doubtDto.EndDtoList.Count; i++)
        {
            scrollView.Children.Add(CreateSummaryBuilder(i, doubtDto.EndDtoList[i].Summary));
            scrollView.Children.Add(CreateEndButtonBuilder(i, doubtDto.EndDtoList[i], refresh));
        }

        // The bad-end area is added in both cases; only its position depends on IsEndSetPurchased.
        scrollView.Children.Add(CreateBadEndBgBuilder(doubtDto, refresh));

        return scrollView;
    }

    /// <summary>
    /// ボーダーを生成します。
    /// </summary>
    /// <param name="texture">画像データ</param>
    /// <returns>VFObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateHeaderBarBuilder(IVFTexture texture)
    {
        // Placed at y = 268, above every other child of the scroll view.
        return new VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.HeaderBar,
            LocalPosition = new VFPosition(0, 268, 0),
            Texture = texture,
        };
    }

    /// <summary>
    /// 「沼ってDXを買って全部見る！」ボタンを生成します。
    /// </summary>
    /// <param name="regularPrice">正規購入の値段</param>
    /// <param name="price">セットの値段</param>
    /// <returns>コンテナ用VFObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateButtonEndSetLinkBuilder(IVFMessage regularPrice, IVFMessage price)
    {
        // The hover and pressed colors are both white, so only the scale-up effect shows a press.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = ScrollViewDepth.ButtonEndSetLink,
            LocalPosition = new VFPosition(0, 169, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonEndSetLink,

            Hover = Color.white,
            Pressed = Color.white,
            AddSetting = ButtonUtility.PressedScaleUpEffect,

            Children =
                {
                     CreateRegularPriceLabelBuilder(regularPrice),
                    CreatePriceLabelBuilder(price),
                },
            SE = ResourceSE.SE_01,
        };

        builder.OnClick += () =>
        {
            // Parent is read when the button is clicked, after the builder sits under the scroll
            // view. The view then moves by a fixed delta of -10 through NGUI's
            // UIScrollView.Scroll.
            var panel = builder.Parent.GetComponent<UIScrollView>();
            panel.Scroll(-10);
        };

        return builder;
    }

    /// <summary>
    /// 「沼ってDXを買って全部見る！」ボタン上の通常購入の値段ラベルを生成します。
    /// </summary>
    /// <param name="regularPrice">通常購入の値段</param>
    /// <returns>VFLabelビルダー</returns>
    private static VFLabelBuilder CreateRegularPriceLabelBuilder(IVFMessage regularPrice)
    {
        // Small white text at the button's left, at x = -110.5. ClampContent clips any text that
        // overflows the 50×19 area.
        return new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetPrice,

            Message = regularPrice,
            Height = 19,
            Width = 50,
            FontSize = 19,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new VFPosition(-110.5f, -11f, 0),
        };

    }
    /// <summary>
    /// 「沼ってDXを買って全部見る！」ボタン上の値段ラベルを生成します。
    /// </summary>
    /// <param name="price">値段</param>
    /// <returns>VFLabelビルダー</returns>
    private static VFLabelBuilder CreatePriceLabelBuilder(IVFMessage price)
    {
        // Larger 39-size text right of center. Unlike the regular price label, no FontColor is set
        // here.
        return new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetPrice,

            Message = price,
            Height = 39,
            Width = 90,
            FontSize = 39,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new VFPosition(11f, -4.5f, 0),
        };
    }

    /// <summary>
    /// エンディングサマリーを生成します。
    /// </summary>
    /// <param name="index">インデックス</param>
    /// <param name="texture">画像データ</param>
    /// <returns>VFObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateSummaryBuilder(int index, IVFTexture texture)
    {
        // Example: index 2 gives y = 143 - 394 = -251 with the end set bought, or 50 - 394 = -344
        // without it. That 93-unit shift is the space taken by the end-set link.
        return new VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.Summary,
            LocalPosition = IsEndSetPurchased
                ? new VFPosition(0, 143 - 197 * index, 0)
                : new VFPosition(0, 50 - 197 * index, 0),
            Texture = texture,
        };
    }

    /// <summary>
    /// ButtonEndを生成します。
    /// </summary>
    /// <param name="index">インデックス</param>
    /// <param name="dto">結末のDTO</param>
    /// <param name="refresh">表示更新の関数</param>
    /// <returns>VFObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateEndButtonBuilder(int index, StoryMapDoubtEndDto dto, Action refresh)
    {
        // Sets the shared download flag to true while the button is built. IsEnabled below reads
        // the flag each time it is evaluated, so the button follows any later change to it.
        SessionManager.Download.IsBytesDownload = true;
        // Each button sits 80 units below its summary: 143 → 63 with the set bought, 50 → -30
        // without it, both minus 197 per index.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = ScrollViewDepth.ButtonEnd,
            LocalPosition = IsEndSetPurchased
                ? new VFPosition(-0.5f, 63 - 197 * index, 0)
                : new VFPosition(-0.5f, -30 - 197 * index, 0),
            Sprite = dto.Button,

            IsEnabled = () => dto.IsAvailable && SessionManager.Download.IsBytesDownload,
            Hover = Color.white,
            Pressed = Color.white,
            AddSetting = ButtonUtility.PressedScaleUpEffect,

            Children =
                {
                    CreateButtonLabelBuilder(dto.ButtonLabel, dto.IsAvailable),
                },
            SE = ResourceSE.SE_01,
        };

        // The disabled color is forced to white only when the button is enabled at build time.
        if (dto.IsAvailable && SessionManager.Download.IsBytesDownload)
        {
            builder.Disabled = Color.white;
        }

        builder.OnClick += () =>
        {
            string episodeName = null;
            // Endings already purchased start at once; the others go through the coin check and
            // the exchange confirmation.
            if (dto.IsPurchased)
            {
                StoryManager.SelectStoryStart(dto.StoryId);
            }
            else
            {
                // The comparison is strict, so coins equal to the price are enough. For example,
                // 300 coins for a 300-coin ending proceed to confirmation.
                if (SessionManager.UserStatus.CoinCount < dto.Price)
                {
                    CreateCoinShortagePopUp(dto.Price);
                    return;
                }

                // 補完クリア回数Idを保持
                SessionManager.Shop.EpilogueRateId = dto.EpilogueRateId;
                episodeName = dto.EndName;
                // itemType 4 is passed for a single ending. On success the completion popup
                // receives refresh, which is how the list gets rebuilt.
                ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(
                    exchangeStoryName: episodeName,
                    requireCoin: dto.Price,
                    nowCoin: SessionManager.UserStatus.CoinCount,
                    guidanceChapter: Message.StoryExchangeCompleteEpisode1,
                    loveSummaryEpisodeIndex: 0,
                    itemType: 4,  // 心当たり
                    successCallback: () => CreateCompleteExchangeStoryPopUp(refresh),
                    callbackNo: null
                );
            }
        };
        return builder;
    }

    /// <summary>
    /// エンディングボタンラベルを生成します。
    /// </summary>
    /// <param name="buttonMessage">ラベルメッセージ</param>
    /// <param name="isAvailable">購入の場合がtrue</param>
    /// <returns>VFObjectビルダー</returns>
    private static VFLabelBuilder CreateButtonLabelBuilder(IVFMessage buttonMessage, bool isAvailable)
    {
        // Available endings get white text; otherwise the configured pressed color is used,
        // matching the button's enabled state.
        return new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.LabelEndButton,

            Message = buttonMessage,
            Height = 60,
            Width = 299,
            FontSize = 21,
            FontColor = isAvailable ? Color.white : VFSettingManager.Config.ButtonPressedColor.Value,
            Effect = UILabel.Effect.Shadow,
            LocalPosition = new VFPosition(15, 0, 0),
            EffectColor = new Color(0, 0, 0, 0.5f),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }
    /// <summary>
    /// エンドセットボタンの背景を生成します。
    /// </summary>
    /// <param name="dto">心当たりのDTO</param>
    /// <param name="refresh">表示更新の関数</param>
    /// <returns>VFObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateEndSetBgBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        // Built only when the end set is not bought, at a fixed y = -820, with the end-set button
        // as its child.
        return new VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.BgEndSet,
            LocalPosition = new VFPosition(0, -820, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.BgEndSet,
            Children =
            {
                CreateEndSetButtonBuilder(dto, refresh),
            },
        };
    }

    /// <summary>
    /// 「沼って全部見る！」ボタンを生成します。
    /// </summary>
    /// <param name="dto">心当たりのDTO</param>
    /// <param name="refresh">表示更新の関数</param>
    /// <returns>コンテナ用VFObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateEndSetButtonBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        // The button's enabled state follows IsEndSetAvailable. The extra UIDragScrollView lets a
        // drag that starts on the button still scroll the view.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = ScrollViewDepth.ButtonEndSet,
            LocalPosition = new VFPosition(-3, -108, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonEndSet,

            Hover = Color.white,
            Pressed = Color.white,
            IsEnabled = () => dto.IsEndSetAvailable,
            AddSetting = ButtonUtility.PressedScaleUpEffect + ((gameObject) => gameObject.AddComponent<UIDragScrollView>()),

            Children =
                {
                    CreateEndSetLabelBuilder(dto.EndSetButtonLabel, dto.IsEndSetAvailable),
                },
            SE = ResourceSE.SE_01,
        };

        builder.OnClick += () =>
        {
            // Same strict coin check as single endings, using the set price.
            if (SessionManager.UserStatus.CoinCount < dto.EndSetPrice)
            {
                CreateCoinShortagePopUp(dto.EndSetPrice);
                return;
            }

            // 補完クリア回数Idを保持
            SessionManager.StoryMap.PurchaseEpilogueSetRateId = dto.EpilogueSetRateId;

            // Unlike single endings, the set's rate id is stored on SessionManager.StoryMap rather
            // than SessionManager.Shop, and itemType 6 is passed.
            ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(
                exchangeStoryName: dto.EndSetName,
                requireCoin: dto.EndSetPrice,
                nowCoin: SessionManager.UserStatus.CoinCount,
                guidanceChapter: Message.StoryExchangeCompleteEpisode1,
                loveSummaryEpisodeIndex: 0,
                itemType: 6,  // 沼ってDXを買って全部見る！
                successCallback: () => CreateCompleteExchangeStoryPopUp(refresh),
                callbackNo: null
            );
            return;
        };
        return builder;
    }

    /// <summary>
    /// 「沼って全部見る！」ボタンラベルを生成します。
    /// </summary>
    /// <param name="buttonMessage">ラベルメッセージ</param>
    /// <param name="isAvailable">購入の場合がtrue</param>
    /// <returns>VFObjectビルダー</returns>
    private static VFLabelBuilder CreateEndSetLabelBuilder(IVFMessage buttonMessage, bool isAvailable)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetButton,

            Message = buttonMessage,
            Height = 60,
            Width = 299,
            FontSize = 21,
            FontColor = isAvailable ? Color.white : VFSettingManager.Config.ButtonPressedColor.Value,
            Effect = UILabel.Effect.Shadow,
            LocalPosition = new VFPosition(30, 0, 0),
            EffectColor = new Color(0f, 0f, 0f, 0.5f),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    /// <summary>
    /// メリーバッドエンドボタンの背景を生成します。
    /// </summary>
    /// <param name="dto">心当たりのDTO</param>
    /// <returns>VFObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateBadEndBgBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        // The area sits at y = -684 with the set bought or y = -1077 without it, a 393-unit shift.
        return new VFGameObjectBuilder
        {
            NameAndDepth = ScrollViewDepth.BgBadEnd,
            LocalPosition = IsEndSetPurchased ?
                new VFPosition(0, -684, 0) :
                new VFPosition(0, -1077, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.BgBadEnd,
            Children =
            {
                CreateBadEndButtonBuilder(dto),
            },
        };
    }

    /// <summary>
    /// メリーバッドエンドボタンを生成します。
    /// </summary>
    /// <param name="dto">心当たりのDTO</param>
    /// <returns>コンテナ用VFObjectビルダー</returns>
    private static IVFGameObjectBuilder CreateBadEndButtonBuilder(StoryMapDoubtDto dto)
    {
        // Sets the shared download flag again; IsEnabled below reads it at evaluation time.
        SessionManager.Download.IsBytesDownload = true;
        // The disabled color is always white here, unlike the ending buttons, where it depends on
        // the state at build time.
        var builder = new VFButtonBuilder
        {
            NameAndDepth = ScrollViewDepth.ButtonBadEnd,
            LocalPosition = new VFPosition(-0.5f, -43f, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonBadEnd,

            Hover = Color.white,
            Pressed = Color.white,
            AddSetting = ButtonUtility.PressedScaleUpEffect + ((gameObject) => gameObject.AddComponent<UIDragScrollView>()),
            IsEnabled = () => SessionManager.Download.IsBytesDownload,
            Disabled = Color.white,
            SE = ResourceSE.SE_01,
        };

        // Plays the bad end directly, with no purchase or coin check.
        builder.OnClick += () => StoryManager.SelectStoryStart(dto.BadEndStoryId);
        return builder;
    }

    /// <summary>
    /// 結末購入完了時のポップアップを生成します。
    /// </summary>
    private static void CreateCompleteExchangeStoryPopUp(Action refresh)
    {
        // Passes refresh on unchanged; the ending list rebuilds only if the completion popup
        // invokes it.
        ShopPopupBuildHelper.CreateEpilogueExchangeCompletePopupForDoubtMap(refresh);
    }

    /// <summary>
    /// コイン不足のポップアップを生成します。
    /// </summary>
    /// <param name="price">価格</param>
    private static void CreateCoinShortagePopUp(int price)
    {
        // The body fills Message.RequireAndNowCoin with the required and current coin counts, both
        // formatted by StringUtil.FormatNumber. The yes button opens the coin shop.
        ShopPopupBuildHelper.CreateAlertPopup(
            title: Message.CoinShortage,
            body: new VFMessage(string.Format(Message.RequireAndNowCoin.Message, StringUtil.FormatNumber(price), StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
            spriteYes: ShopAtlas.PopupButtonGoCoinShop,
            callbackYes: () =>
            {
                var helper = new ShopBuildHelper();
                helper.CreateCoinShop(true);
            });
    }

    /// <summary>
   /// ポップアップの表示順を表すEnum
   /// </summary>
    private enum PopupDepth
    {
        /// <summary>
        /// The members take values 0, 1 and 2 in declaration order and are passed as NameAndDepth
        /// to the popup's own children.
        /// </summary>
        Mask,
        Background,
        CloseButton
    }

    /// <summary>
    /// ScrollViewの表示順を表すEnum
    /// </summary>
    private enum ScrollViewDepth
    {
        /// <summary>
        /// Passed as NameAndDepth to the children of the scroll view; the values follow declaration
        /// order starting at 0.
        /// </summary>
        Background,
        BgEndSet,
        BgBadEnd,
        ButtonEndSetLink,
        ButtonEndSet,
        ButtonBadEnd,
        ButtonEnd,
        HeaderBar,
        Summary,
        LabelEndSetPrice,
        LabelEndSetButton,
        LabelEndButton,
    }
}
