/*
 * Builds the story-map popup that lists the endings of one doubt entry, using the DTO at the given
 * index in SessionManager.DoubtTwoStoryMap. Create stores that entry's set-purchase state in a
 * static flag before anything is built, because the scroll-view child builders read it to decide
 * which elements exist and where they sit. Each ending and set button either starts a story, opens
 * a coin-shortage alert, or opens an exchange confirmation. That confirmation's completion popup
 * receives a combined close-and-refresh action. The panel destroys itself once closed, and if a
 * refresh was requested it is rebuilt from scratch so the layout reflects the new purchase state.
 */
using System;
using UnityEngine;
using LANNEZO.Core;


public static class DoubtTwoStoryMapDoubtEndBuildHelper
{
    /// <summary>
    /// Name and depth keys for the three panel-level children added in CreatePanel.
    /// </summary>
    enum PopupDepth
    {
        Mask,
        Background,
        CloseButton,        
    }

    /// <summary>
    /// Name and depth keys for the scroll view contents; LabelEndSetPrice is used by both price
    /// labels on the set link button.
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

    /// <summary>
    /// Static, so it always holds the state of the most recent Create call; CreateScrollView,
    /// CreateSummaryBuilder, CreateEndButtonBuilder and CreateBadEndBgBuilder all read it while
    /// building.
    /// </summary>
    static bool IsEndSetPurchased = false;
    
    
    public static void Create(int doubtIndex, System.Action callback = null)
    {
        // Must be assigned before CreatePanel runs, since the child builders read the flag as they
        // are constructed.
        IsEndSetPurchased = SessionManager.DoubtTwoStoryMap.DoubtDtoList[doubtIndex].IsEndSetPurchased;
        CreatePanel(doubtIndex, callback).Create();
    }

        
    static IVFGameObjectBuilder CreatePanel(int doubtIndex, Action callback)
    {
        // These locals are captured by the lambdas, so close and refresh write to the same
        // variables that IsDestroy and AfterDestroy read later.
        bool isExist = true;
        Action close = () => {isExist = false;};
        bool isRefresh = false;        
        Action refresh = () => {isRefresh = true;};
        
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.StoryMapPopup;
        builder.Children.Add(CreateMask());
        builder.Children.Add(CreateBackground());
        // Combined delegates run in order, so close marks the panel for destruction before the
        // caller's callback runs; with no callback only close is used.
        builder.Children.Add(CreateCloseButton(callback == null ? close : close + callback));
        // Purchase paths get close + refresh but not the caller's callback. A completed exchange
        // destroys and rebuilds the popup, and the callback is handed to the rebuilt popup
        // instead.
        builder.Children.Add(CreateScrollView(SessionManager.DoubtTwoStoryMap.DoubtDtoList[doubtIndex], close + refresh));
        builder.IsDestroy += () => { return !isExist; };
        builder.AfterDestroy += () =>
        {
            // Set only through a purchase path; the rebuild rereads the DTO, so a freshly bought
            // set removes the set section and moves everything up.
            if (isRefresh)
            {
                Create(doubtIndex, callback);
            }
        };
        builder.Animation = new PopupAnimation();
        return builder;
    }

    
    /// <summary>
    /// The mask is 100 units larger than the base width and height, so it covers past the screen
    /// edges.
    /// </summary>
    static VFGameObjectBuilder CreateMask()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = PopupDepth.Mask,
            Sprite = StoryMapDoubtEndExplainAtlas.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }
        
        
    static VFGameObjectBuilder CreateBackground()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = PopupDepth.Background,
            Sprite = PopUpAtlas.BgPopupLarge,
            LocalPosition = new VFPosition(0, 11, 0),
        };
    }
    
    
    static VFButtonBuilder CreateCloseButton(Action action)
    {
        return new VFButtonBuilder()
        {
            NameAndDepth = PopupDepth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            LocalPosition = new VFPosition(5, -352, 0),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action,
        };
    }
    
    
    static IVFGameObjectBuilder CreateScrollView(StoryMapDoubtDto doubtDto, Action refresh)
    {
        var builder = new VFScrollViewBuilder();
        builder.NameAndDepth = PanelDepth.StoryMapPopupScrollView;
        // Dragging stays enabled even when the content fits the 400×623 view.
        builder.DisableDragIfFits = false;
        builder.Width = 400;
        builder.Height = 623;
        builder.LocalPosition = new VFPosition(0, 11, 0);
        builder.DragEffect = UIScrollView.DragEffect.Momentum;        
        builder.Children.Add(CreateHeaderBarBuilder(doubtDto.EndPopupHeader));
        // The set link button and set background exist only while the set is unpurchased, which is
        // why summaries, end buttons and the bad-end section use lower positions in that case.
        if (!IsEndSetPurchased)
        {
            builder.Children.Add(CreateButtonEndSetLinkBuilder(new VFMessage(doubtDto.EndSetRegularPrice.ToString()),
                                                               new VFMessage("[b]" + doubtDto.EndSetPrice.ToString())));
            builder.Children.Add(CreateEndSetBgBuilder(doubtDto, refresh));
        }
        // Each ending adds a summary image and a button, stepping 197 units down per index.
        for (var i = 0; i < doubtDto.EndDtoList.Count; ++i)
        {
            builder.Children.Add(CreateSummaryBuilder(i, doubtDto.EndDtoList[i].Summary));
            builder.Children.Add(CreateEndButtonBuilder(i, doubtDto.EndDtoList[i], refresh));
        }
        builder.Children.Add(CreateBadEndBgBuilder(doubtDto, refresh));        
        return builder;
    }
    
    
    static IVFGameObjectBuilder CreateHeaderBarBuilder(IVFTexture texture)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ScrollViewDepth.HeaderBar,
            LocalPosition = new VFPosition(0, 268, 0),
            Texture = texture,
        };
    }        
    
    
    static IVFGameObjectBuilder CreateButtonEndSetLinkBuilder(IVFMessage regularPrice, IVFMessage price)
    {
        VFButtonBuilder builder = new VFButtonBuilder()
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
        
        // builder.Parent is read at click time, so this button must sit directly under the scroll
        // view; the click scrolls it by a fixed wheel delta of -10.
        builder.OnClick += () =>
            {
                UIScrollView scrollView = builder.Parent.GetComponent<UIScrollView>();
                scrollView.Scroll(-10f);
            };
        
        return builder;
    }
    
    
    static VFLabelBuilder CreateRegularPriceLabelBuilder(IVFMessage regularPrice)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetPrice,
            Message = regularPrice,
            Height = 19,
            Width = 50,
            FontSize = 17, 
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new VFPosition(-110.5f, -11, 0),
        };
    }

    
    static VFLabelBuilder CreatePriceLabelBuilder(IVFMessage price)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetPrice,
            Message = price,
            Height = 39,
            Width = 90,
            FontSize = 39,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
            LocalPosition = new VFPosition(5, -1, 0),
        };
    }

     
    static IVFGameObjectBuilder CreateSummaryBuilder(int index, IVFTexture texture)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ScrollViewDepth.Summary,
            LocalPosition = IsEndSetPurchased ? new VFPosition(0, 143 - index * 197, 0) : new VFPosition(0, 50 - index * 197, 0),
            Texture = texture,
        };
    }
    
    
    static IVFGameObjectBuilder CreateEndButtonBuilder(int index, StoryMapDoubtEndDto dto, Action refresh)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = ScrollViewDepth.ButtonEnd,
            LocalPosition = IsEndSetPurchased ? new VFPosition(-0.5f, 63 - index * 197, 0) : new VFPosition(-0.5f, -30 - index * 197, 0),
            Sprite = dto.Button,
            IsEnabled = () => { return dto.IsAvailable; },
            Hover = Color.white,
            Pressed = Color.white,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
		    Children =
            {
                CreateButtonLabelBuilder(dto.ButtonLabel, dto.IsAvailable),
            },
            SE = ResourceSE.SE_01,
		    OnClick = () =>
            {
                string episodeName = null;
                // Owned endings start at once with no coin check. Otherwise, coins below the price
                // show the shortage alert, and coins equal to the price pass.
                if (dto.IsPurchased)
                {
                    StoryManager.SelectStoryStart(dto.StoryId);
                    return;
                }
                if (SessionManager.UserStatus.CoinCount < dto.Price)
                {
                    CreateCoinShortagePopUp(dto.Price);
                    return;
                }

                // The rate id is stored in the shop session before the confirmation popup opens.
                SessionManager.Shop.EpilogueRateId = dto.EpilogueRateId;
                episodeName = dto.EndName;
                ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(
                    episodeName,
                    dto.Price,
                    SessionManager.UserStatus.CoinCount,
                    Message.StoryExchangeCompleteEpisode1,
                    0,
                    ShopPopupBuildHelper.ExchangeItemType_Epilogue_Storymap,
                    () => {CreateCompleteExchangeStoryPopUp(refresh);},
                    null
                );                
            },
        };
        return builder;
    }
    
    
    static VFLabelBuilder CreateButtonLabelBuilder(IVFMessage buttonMessage, bool isAvailable)
    {
        return new VFLabelBuilder()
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

    
    static IVFGameObjectBuilder CreateEndSetBgBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ScrollViewDepth.BgEndSet,
            LocalPosition = new VFPosition(0, -920, 0),
            Texture = DoubtTwoStoryMapDoubtPartTexture.BgEndSet,
            Children =
            {
                CreateEndSetButtonBuilder(dto, refresh),
            }
        };
    }

    
    static IVFGameObjectBuilder CreateEndSetButtonBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = ScrollViewDepth.ButtonEndSet,
            LocalPosition = new VFPosition(-3, -10, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonEndSet,
            Hover = Color.white,
            Pressed = Color.white,
            IsEnabled = () => { return dto.IsEndSetAvailable; },
            AddSetting = ButtonUtility.PressedScaleUpEffect +
                         ((UnityEngine.GameObject gameObject) =>
                        {
                            // UIDragScrollView lets a drag that starts on this button still scroll
                            // the list.
                            gameObject.AddComponent<UIDragScrollView>();
                        }),
		    Children =
            {
                CreateEndSetLabelBuilder(dto.EndSetButtonLabel, dto.IsEndSetAvailable),
            },
            SE = ResourceSE.SE_01,
		    OnClick = () =>
            {
                // No owned-set branch is needed, because this button is only built while the set
                // is unpurchased.
                if (SessionManager.UserStatus.CoinCount < dto.EndSetPrice)
                {
                    CreateCoinShortagePopUp(dto.EndSetPrice);
                    return;
                }

                // Unlike single endings, the set's rate id goes to the StoryMap session rather
                // than the Shop session.
                SessionManager.StoryMap.PurchaseEpilogueSetRateId = dto.EpilogueSetRateId;
                
                ShopPopupBuildHelper.CreateStoryEpisodeExchangeComfirmPopup(
                    dto.EndSetName,
                    dto.EndSetPrice,
                    SessionManager.UserStatus.CoinCount,
                    Message.StoryExchangeCompleteEpisode1,
                    0,
                    ShopPopupBuildHelper.ExchangeItemType_EndSet_StoryMap,
                    () => {CreateCompleteExchangeStoryPopUp(refresh);},
                    null
                );
            },
        };
        return builder;
    }
    
    
    static VFLabelBuilder CreateEndSetLabelBuilder(IVFMessage buttonMessage, bool isAvailable)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = ScrollViewDepth.LabelEndSetButton,
            Message = buttonMessage,
            Height = 60,
            Width = 299,
            FontSize = 21,
            FontColor = isAvailable ? Color.white : VFSettingManager.Config.ButtonPressedColor.Value,
            Effect = UILabel.Effect.Shadow,
            LocalPosition = new VFPosition(30, 0, 0),
            EffectColor = new Color(0, 0, 0, 0.5f),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ClampContent,
        };
    }
    
    
    static IVFGameObjectBuilder CreateBadEndBgBuilder(StoryMapDoubtDto dto, Action refresh)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = ScrollViewDepth.BgBadEnd,
            LocalPosition = IsEndSetPurchased ? new VFPosition(0, -684, 0) : new VFPosition(0, -1077, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.BgBadEnd,
            Children =
            {
                CreateBadEndButtonBuilder(dto),
            }
        };
    }
    
    
    static IVFGameObjectBuilder CreateBadEndButtonBuilder(StoryMapDoubtDto dto)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = ScrollViewDepth.ButtonBadEnd,
            LocalPosition = new VFPosition(-0.5f, -43, 0),
            Sprite = StoryMapDoubtEndPurchaseAtlas.ButtonBadEnd,
            Hover = Color.white,
            Pressed = Color.white,
            AddSetting = ButtonUtility.PressedScaleUpEffect +
                         ((UnityEngine.GameObject gameObject) =>
                        {
                            // As with the set button, dragging on this button still scrolls the
                            // list.
                            gameObject.AddComponent<UIDragScrollView>();
                        }),
            SE = ResourceSE.SE_01,
            OnClick = () =>
            {
                // The bad end starts directly: no price, coin check or refresh is involved.
                StoryManager.SelectStoryStart(dto.BadEndStoryId);
            },        
        };        
        return builder;
    }
    

    /// <summary>
    /// The action passed in is CreatePanel's close + refresh. Whether the end popup closes and
    /// rebuilds depends on the completion popup invoking it.
    /// </summary>
    static void CreateCompleteExchangeStoryPopUp(Action refresh)
    {
        ShopPopupBuildHelper.CreateEpilogueExchangeCompletePopupForDoubtMap(refresh);
    }
    
    static void CreateCoinShortagePopUp(int price)
    {
        // The alert fills the required-and-current message with both coin counts formatted by
        // StringUtil. Its button opens the coin shop.
        ShopPopupBuildHelper.CreateAlertPopup(
            Message.CoinShortage,
            new VFMessage(string.Format(Message.RequireAndNowCoin.Message, StringUtil.FormatNumber(price), StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
            ShopAtlas.PopupButtonGoCoinShop,
            () =>
                        {
                            new ShopBuildHelper().CreateCoinShop(true);
                        },
            null
        );
    }          
}
