/*
 * Builds a popup listing the endings of one doubt entry, taken by index from
 * SessionManager.DoubtThreeStoryMap.DoubtDtoList. Create first caches that entry's end-set
 * purchase flag in a static field, which the layout methods read to shift positions. CreatePanel
 * then assembles a mask, a background, a close button and a scroll view. The scroll view holds a
 * header, an end-set offer when the set is unpurchased, a summary and button per ending, and a
 * bad-end block. Closing sets a captured flag that the panel's IsDestroy condition reads. The
 * purchase path also sets a refresh flag, so after destruction Create runs again with the same
 * arguments and re-reads the DTO list.
 */
using System;
using UnityEngine;

public static class DoubtThreeStoryMapDoubtEndBuildHelper
{
    /// <summary>
    /// Shared by every layout method at build time. Each call to Create overwrites it, so it always
    /// reflects the entry of the most recent Create.
    /// </summary>
    static bool IsEndSetPurchased;
    public static void Create(int doubtIndex, Action callback = null)
    {
        // Must be assigned before CreatePanel, because the summary, end-button, bad-end and
        // scroll-view builders read it while being constructed. An index outside DoubtDtoList
        // throws here before anything is built.
        IsEndSetPurchased = SessionManager.DoubtThreeStoryMap.DoubtDtoList[doubtIndex].IsEndSetPurchased;

        CreatePanel(doubtIndex, callback).Create();
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreatePanel(int doubtIndex, Action callback)
    {
        // Captured by the close action and by IsDestroy; the panel stays alive while this is true.
        bool isExist = true;
        Action close = () => { isExist = false; };

        // Set only through the action given to the scroll view. AfterDestroy checks it to decide
        // whether to rebuild.
        bool isRefresh = false;
        Action refreshPopup = () => { isRefresh = true; };

        var builder = new LANNEZO.Core.VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.StoryMapPopup;

        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground());
        // The close button always marks the panel for destruction, and afterwards runs the
        // caller's callback when one was given.
        builder.Children.Add(CreateCloseButton(callback == null ? close : close + callback));

        // Purchase paths receive close and refreshPopup combined, so one invocation both destroys
        // this panel and requests a rebuild. The caller's callback is not part of this action.
        builder.Children.Add(CreateScrollView(SessionManager.DoubtThreeStoryMap.DoubtDtoList[doubtIndex], close + refreshPopup));

        // Returns true once close has run.
        builder.IsDestroy += () => !isExist;
        builder.AfterDestroy += () =>
        {
            if (isRefresh)
            {
                // The rebuild passes the same callback on, so the close button of the new popup
                // still invokes it.
                Create(doubtIndex, callback);
            }
        };
        builder.Animation = new PopupAnimation();

        return builder;
    }

    /// <summary>
    /// The mask covers the configured base screen size plus 100 units on each axis.
    /// </summary>
    static LANNEZO.Core.VFGameObjectBuilder CreateMask()
    {
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = PopupDepth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 0, 0),
            Height = LANNEZO.Core.VFSettingManager.Config.BaseHeight + 100,
            Width = LANNEZO.Core.VFSettingManager.Config.BaseWidth + 100,
        };
    }

    static LANNEZO.Core.VFGameObjectBuilder CreateBackground()
    {
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = PopupDepth.Background,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 11, 0),
        };
    }

    static LANNEZO.Core.VFButtonBuilder CreateCloseButton(Action action)
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = PopupDepth.CloseButton;
        builder.Sprite = PopUpAtlas.ButtonPopupClose;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(5, -352, 0);
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.SE = ResourceSE.SE_02;
        builder.OnClick += action;
        return builder;
    }

    /// <summary>
    /// Children are added in this order: header, optional end-set link and block, one
    /// summary/button pair per ending, and finally the bad-end block.
    /// </summary>
    static LANNEZO.Core.IVFGameObjectBuilder CreateScrollView(StoryMapDoubtDto doubtDto, Action refresh)
    {
        var builder = new LANNEZO.Core.VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.StoryMapPopupScrollView;
        builder.DisableDragIfFits = false;
        builder.Width = 400;
        builder.Height = 623 - 0;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(0, 11 + 0, 0);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;

        builder.Children.Add(CreateHeaderBarBuilder(doubtDto.EndPopupHeader));

        // When the set is already purchased, the link button and end-set block are omitted. The
        // summary, end-button and bad-end positions switch to their purchased offsets to fill that
        // space.
        if (!IsEndSetPurchased)
        {
            // The regular price is shown plain. The sale price is prefixed with the NGUI bold tag.
            builder.Children.Add(CreateButtonEndSetLinkBuilder(new LANNEZO.Core.VFMessage(doubtDto.EndSetRegularPrice.ToString()), new LANNEZO.Core.VFMessage("[b]" + doubtDto.EndSetPrice.ToString())));
            builder.Children.Add(CreateEndSetBgBuilder(doubtDto, refresh));
        }

        // The index of each ending drives a 197-unit downward step between rows.
        for (int i = 0; i < doubtDto.EndDtoList.Count; i++)
        {
            builder.Children.Add(CreateSummaryBuilder(i, doubtDto.EndDtoList[i].Summary));
            builder.Children.Add(CreateEndButtonBuilder(i, doubtDto.EndDtoList[i], refresh));
        }

        builder.Children.Add(CreateBadEndBgBuilder(doubtDto, refresh));

        return builder;
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateHeaderBarBuilder(LANNEZO.Core.IVFTexture texture)
    {
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = ScrollViewDepth.HeaderBar,
            LocalPosition = new LANNEZO.Core.VFPosition(0, 268, 0),
            Texture = texture,
        };
    }

    static LANNEZO.Core.IVFGameObjectBuilder CreateButtonEndSetLinkBuilder(LANNEZO.Core.IVFMessage regularPrice, LANNEZO.Core.IVFMessage price)
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = ScrollViewDepth.ButtonEndSetLink;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(0.0f, 169.0f, 0.0f);
        builder.Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonEndSetLink;
        builder.Hover = UnityEngine.Color.white;
        builder.Pressed = UnityEngine.Color.white;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.Children.Add(CreateRegularPriceLabelBuilder(regularPrice));
        builder.Children.Add(CreatePriceLabelBuilder(price));
        builder.SE = ResourceSE.SE_01;
        // builder.Parent is read at click time, so it refers to the object the scroll view
        // created. The click scrolls that view by a delta of -10.
        builder.OnClick += () =>
        {
            var scrollView = builder.Parent.GetComponent<UIScrollView>();
            scrollView.Scroll(-10.0f);
        };

        return builder;
    }

    static LANNEZO.Core.VFLabelBuilder CreateRegularPriceLabelBuilder(LANNEZO.Core.IVFMessage regularPrice)
    {
        return new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetPrice,
            Message = regularPrice,
            Height = 19,
            Width = 50,
            FontSize = 17,
            FontColor = UnityEngine.Color.white,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new LANNEZO.Core.VFPosition(-110.5f, -11f, 0),
        };
    }

    static LANNEZO.Core.VFLabelBuilder CreatePriceLabelBuilder(LANNEZO.Core.IVFMessage price)
    {
        return new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetPrice,
            Message = price,
            Height = 39,
            Width = 90,
            FontSize = 39,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new LANNEZO.Core.VFPosition(5f, -1f, 0),
        };
    }

    /// <summary>
    /// With the set unpurchased, index 2 is placed at 50 - 2*197 = -344. With it purchased, the
    /// same row sits at 143 - 394 = -251, 93 units higher.
    /// </summary>
    static LANNEZO.Core.IVFGameObjectBuilder CreateSummaryBuilder(int index, LANNEZO.Core.IVFTexture texture)
    {
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = ScrollViewDepth.Summary,
            LocalPosition = IsEndSetPurchased ? new LANNEZO.Core.VFPosition(0, 143 - index * 197, 0) : new LANNEZO.Core.VFPosition(0, 50 - index * 197, 0),
            Texture = texture,
        };
    }
    static LANNEZO.Core.IVFGameObjectBuilder CreateEndButtonBuilder(int index, StoryMapDoubtEndDto dto, Action refresh)
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = ScrollViewDepth.ButtonEnd;
        // In both layouts the button sits 80 units below its summary (143 to 63, or 50 to -30),
        // with the same 197-unit step per index.
        builder.LocalPosition = IsEndSetPurchased ? new LANNEZO.Core.VFPosition(-0.5f, 63 - index * 197, 0) : new LANNEZO.Core.VFPosition(-0.5f, -30 - index * 197, 0);
        builder.Sprite = dto.Button;
        // Evaluated through a delegate, so it reads dto.IsAvailable whenever the builder checks
        // it. The label colour below is fixed from IsAvailable at build time.
        builder.IsEnabled += () => dto.IsAvailable;
        builder.Hover = UnityEngine.Color.white;
        builder.Pressed = UnityEngine.Color.white;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.Children.Add(CreateButtonLabelBuilder(dto.ButtonLabel, dto.IsAvailable));
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // An owned ending plays its story at once; an unowned one goes through the coin check
            // and a confirmation popup.
            string popupTitle = null;

            // 未購入ならコイン足りてるかしらべる
            if (dto.IsPurchased)
            {
                // ここでストーリー再生
                StoryManager.SelectStoryStart(dto.StoryId);
            }
            else
            {
                // A strict comparison, so equal coins are enough: a price of 300 with 300 coins
                // proceeds to the confirmation.
                if (SessionManager.UserStatus.CoinCount < dto.Price)
                {
                    CreateCoinShortagePopUp(dto.Price);
                }
                else
                {
                    // The rate id is stored on the shop session before the confirmation popup
                    // opens. When confirmed, that popup leads to the exchange-complete popup,
                    // which is given the close-and-refresh action.
                    SessionManager.Shop.EpilogueRateId = dto.EpilogueRateId;
                    popupTitle = dto.EndName;
                    ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(popupTitle, dto.Price, SessionManager.UserStatus.CoinCount
                        , Message.StoryExchangeCompleteEpisode1, 0, 4, () => CreateCompleteExchangeStoryPopUp(refresh));
                }
            }
        };

        return builder;
    }

    /// <summary>
    /// Available buttons get white text. Unavailable ones use the configured pressed-button colour.
    /// </summary>
    static LANNEZO.Core.VFLabelBuilder CreateButtonLabelBuilder(LANNEZO.Core.IVFMessage buttonMessage, bool isAvailable)
    {
        return new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = ScrollViewDepth.LabelEndButton,
            Message = buttonMessage,
            Height = 60,
            Width = 299,
            FontSize = 21,
            FontColor = isAvailable ? UnityEngine.Color.white : LANNEZO.Core.VFSettingManager.Config.ButtonPressedColor.Value,
            Effect = UILabel.Effect.Shadow,
            LocalPosition = new LANNEZO.Core.VFPosition(15, 0, 0),
            EffectColor = new UnityEngine.Color(0, 0, 0, .5f),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    /// <summary>
    /// Placed at a fixed -920, below the ending rows. It is only added when the set is unpurchased.
    /// </summary>
    static LANNEZO.Core.IVFGameObjectBuilder CreateEndSetBgBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = ScrollViewDepth.BgEndSet,
            LocalPosition = new LANNEZO.Core.VFPosition(0, -920, 0),
            Texture = DoubtThreeStoryMapDoubtPartTexture.BgEndSet,
            Children =
            {
                CreateEndSetButtonBuilder(dto, refresh)
            }
        };
    }

    /// <summary>
    /// Buys all endings as a set. Its enabled state follows dto.IsEndSetAvailable.
    /// </summary>
    static LANNEZO.Core.IVFGameObjectBuilder CreateEndSetButtonBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = ScrollViewDepth.ButtonEndSet;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-3, -10, 0);
        builder.Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonEndSet;
        builder.Hover = UnityEngine.Color.white;
        builder.Pressed = UnityEngine.Color.white;
        builder.IsEnabled += () => dto.IsEndSetAvailable;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        // UIDragScrollView lets a drag that starts on this button still move the enclosing scroll
        // view.
        builder.AddSetting += (gameObject) => gameObject.AddComponent<UIDragScrollView>();
        builder.Children.Add(CreateEndSetLabelBuilder(dto.EndSetButtonLabel, dto.IsEndSetAvailable));
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            // Uses the same strict coin comparison as single endings, but against EndSetPrice.
            if (SessionManager.UserStatus.CoinCount < dto.EndSetPrice)
            {
                CreateCoinShortagePopUp(dto.EndSetPrice);
            }
            else
            {
                // Unlike single endings, the set's rate id goes to the story-map session rather
                // than the shop session.
                SessionManager.StoryMap.PurchaseEpilogueSetRateId = dto.EpilogueSetRateId;
                ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(dto.EndSetName, dto.EndSetPrice, SessionManager.UserStatus.CoinCount
                    , Message.StoryExchangeCompleteEpisode1
                    , 0, 6, () => CreateCompleteExchangeStoryPopUp(refresh));
            }
        };

        return builder;
    }

    static LANNEZO.Core.VFLabelBuilder CreateEndSetLabelBuilder(LANNEZO.Core.IVFMessage buttonMessage, bool isAvailable)
    {
        return new LANNEZO.Core.VFLabelBuilder()
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetButton,
            Message = buttonMessage,
            Height = 60,
            Width = 299,
            FontSize = 21,
            FontColor = isAvailable ? UnityEngine.Color.white : LANNEZO.Core.VFSettingManager.Config.ButtonPressedColor.Value,
            Effect = UILabel.Effect.Shadow,
            LocalPosition = new LANNEZO.Core.VFPosition(30, 0, 0),
            EffectColor = new UnityEngine.Color(0, 0, 0, .5f),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }

    /// <summary>
    /// The block moves from -1077 to -684 when the set is purchased. That 393-unit shift accounts
    /// for the removed end-set content.
    /// </summary>
    static LANNEZO.Core.IVFGameObjectBuilder CreateBadEndBgBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        return new LANNEZO.Core.VFGameObjectBuilder()
        {
            NameAndDepth = ScrollViewDepth.BgBadEnd,
            LocalPosition = IsEndSetPurchased ? new LANNEZO.Core.VFPosition(0f, -684f, 0f) : new LANNEZO.Core.VFPosition(0f, -1077f, 0f),
            Sprite = StoryMapDoubtEndPurchaseAtlas.BgBadEnd,
            Children =
            {
                CreateBadEndButtonBuilder(dto)
            }
        };
    }

    /// <summary>
    /// No price check or purchase flag is consulted; a click always starts BadEndStoryId.
    /// </summary>
    static LANNEZO.Core.IVFGameObjectBuilder CreateBadEndButtonBuilder(StoryMapDoubtDto dto)
    {
        var builder = new LANNEZO.Core.VFButtonBuilder();
        builder.NameAndDepth = ScrollViewDepth.ButtonBadEnd;
        builder.LocalPosition = new LANNEZO.Core.VFPosition(-0.5f, -43f, 0f);
        builder.Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonBadEnd;
        builder.Hover = UnityEngine.Color.white;
        builder.Pressed = UnityEngine.Color.white;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.AddSetting += (gameObject) => gameObject.AddComponent<UIDragScrollView>();
        builder.SE = ResourceSE.SE_01;
        builder.OnClick += () =>
        {
            StoryManager.SelectStoryStart(dto.BadEndStoryId);
        };

        return builder;
    }

    static void CreateCompleteExchangeStoryPopUp(Action refresh)
    {
        ShopPopupBuildHelper.CreateEpilogueExchangeCompletePopupForDoubtMap(refresh);
    }
    /// <summary>
    /// Fills the RequireAndNowCoin format with the formatted price and the current coin count. The
    /// popup's shop button opens the coin shop through a new ShopBuildHelper.
    /// </summary>
    static void CreateCoinShortagePopUp(int price)
    {
        ShopPopupBuildHelper.CreateAlertPopup(Message.CoinShortage, new LANNEZO.Core.VFMessage(string.Format(Message.RequireAndNowCoin.Message
                                                                        , StringUtil.FormatNumber(price)
                                                                        , StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
                                                ShopAtlas.PopupButtonGoCoinShop
                                                , () => { var shopBuildHelper = new ShopBuildHelper(); shopBuildHelper.CreateCoinShop(true); }
                                                , null);
    }

    /// <summary>
    /// Declaration order gives the values passed through NameAndDepth, so reordering members
    /// changes the layering.
    /// </summary>
    enum PopupDepth
    {
        Mask,
        Background,
        CloseButton,
    }

    /// <summary>
    /// Same ordering rule as PopupDepth, applied to children of the scroll view.
    /// </summary>
    enum ScrollViewDepth
    {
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
