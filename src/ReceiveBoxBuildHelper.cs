/*
 * Builds the receive box popup panel, fills its scroll view with one row per entry returned by
 * ReceiveBoxDao, and claims every entry at once on request. Create builds the panel tree, and
 * CreatePanel also starts the fetch. ReceiveBoxDaoCallback then stores the list, enables the
 * whole-receive button and adds rows under the captured scroll view. Static fields carry the
 * fetched list and the game objects captured in AddSetting handlers between the separate builder
 * callbacks. After a claim, closing the result popup sets IsPanelReload, so the panel's
 * AfterDestroy handler builds a fresh panel and fetches again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LANNEZO.Core;

public static class ReceiveBoxBuildHelper
{

    #region Method

    /// <summary>
    /// Entry point: builds the panel description and instantiates it; the data request is already
    /// started inside CreatePanel.
    /// </summary>
    public static void Create()
    {
        CreatePanel().Create();
    }

    /// <summary>
    /// Receives the fetched entries and replaces the shared list; with an empty list the
    /// whole-receive button stays disabled and no rows are created.
    /// </summary>
    private static void ReceiveBoxDaoCallback(IList<ReceiveBoxDto> dtoList)
    {
        ReceiveBoxDtoList = dtoList;
        if (ReceiveBoxDtoList.Count > 0)
        {
            WholeReceiveButtonGameObject.GetComponent<UIButton>().isEnabled = true;
            // Rows are instantiated directly under ScrollObject, so this relies on the scroll
            // view's AddSetting handler having already captured it.
            CreateChildrenItemBuilderList();
        }
    }


    #endregion

    #region CreateUIBuilder

    /// <summary>
    /// Values passed as NameAndDepth to the panel's own children and to the parts of each row.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        CloseButton,
        ItemBackground,
        LabelBase,
        WholeReceiveButton,
        ItemIcon,
        ItemCaption,
        ItemText,
        ItemReceiveTimeLimit,
        ScrollbarPrefab,
    }
    #region Panel Builder

    /// <summary>
    /// Layout sizes in UI units: a 390-high, 304-wide viewport holds four 96-unit rows (384) before
    /// there is anything to scroll.
    /// </summary>
    private static int ScrollViewHeight = 390;
    private static int ScrollViewWidth = 304;
    private static int ItemHeight = 96;
    /// <summary>
    /// Captured when the scroll view and scrollbar prefab are instantiated, so row creation and
    /// scrollbar setup can reach the live objects.
    /// </summary>
    private static GameObject ScrollObject;
    private static GameObject ScrollbarPrefabObject;
    /// <summary>
    /// Latest fetched entries, also read when claiming all to build the stock ID string.
    /// </summary>
    private static IList<ReceiveBoxDto> ReceiveBoxDtoList;
    /// <summary>
    /// Set true by the popup-close delegate after a claim and false by the close button; read in
    /// AfterDestroy to decide whether to rebuild.
    /// </summary>
    private static bool IsPanelReload;
    /// <summary>
    /// Captured at creation so the DAO callback can enable the button once entries exist.
    /// </summary>
    private static GameObject WholeReceiveButtonGameObject;
    /// <summary>
    /// Completion text assembled in the normal-status branch, one line per reward kind.
    /// </summary>
    private static string message;

    /// <summary>
    /// Builds the root panel with the mask and background. Destruction is driven by the local
    /// isPanelDestroy flag, which the close action sets and IsDestroy reports; each panel gets its
    /// own flag through the closure.
    /// </summary>
    private static IVFPanelBuilder CreatePanel()
    {
        var isPanelDestroy = false;
        Action closePanelAction = () =>
        {
            isPanelDestroy = true;
        };
        // Reset for every new panel, so a reload only happens when a later claim asks for one.
        IsPanelReload = false;
        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.ReceiveBox,
            IsDestroy = () =>
            {
                return isPanelDestroy;
            },
            Children =
            {
                CreateMaskBuilder(),
                CreateBackgroundBuilder(closePanelAction),
            }
        };
        // Once the panel is torn down after a claim's popup closes, IsPanelReload is true and a
        // new panel, with a new fetch, replaces it.
        panelBuilder.AfterDestroy += () =>
        {
            if (IsPanelReload)
            {
                CreatePanel().Create();
            }
        };

        // Every panel build, including each reload, issues a fresh fetch that reports to
        // ReceiveBoxDaoCallback.
        new ReceiveBoxDao(ReceiveBoxDaoCallback).Execute();
        return panelBuilder;
    }

    /// <summary>
    /// Background with popup animation; the close and whole-receive buttons share the panel's close
    /// action.
    /// </summary>
    private static IVFGameObjectBuilder CreateBackgroundBuilder(Action closeAction)
    {
        return new VFGameObjectBuilder
        {
            Texture = ReceiveBoxTexture.Background,
            LocalPosition = new VFPosition(0f, 0f, 0),
            NameAndDepth = Depth.Background,
            Animation = new PopupAnimation(),
            Children = 
            {
                CreateCloseButtonBuilder(closeAction),
                CreateWholeReceiveButtonBuilder(closeAction),
                CreateScrollViewBuilder(),
                CreateScrollBarPrefabBuilder()
            }
        };
    }

    #endregion

    #region Button Builder

    /// <summary>
    /// Close button: at tutorial step TA00 it advances the tutorial and removes its arrow, then
    /// closes the panel without reload.
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action panelCloseAction)
    {
        var closeButtonBuilder = new VFButtonBuilder
        {
            Texture = ReceiveBoxTexture.BackgroundCloseButton,
            Position = new VFPosition(0, -314, 0),
            NameAndDepth = Depth.CloseButton,
            SE = ResourceSE.SE_02,
        };
        closeButtonBuilder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        closeButtonBuilder.OnClick += () =>
        {
            /** [ チュートリアル ]	自宅ページ_受け取りBOXを閉じる	*/
            var startRegStep = MyPageTutorialHelper.StartRegStep;
            if (startRegStep == UStatusRegStep.TUTORIAL_TA00 && startRegStep != null)
            {
                MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00WaitTutorialFinish);
                TutorialArrowBuildHelper.Destroy();
            }
            // Cleared before closing so AfterDestroy does not rebuild the panel.
            IsPanelReload = false;
            panelCloseAction();
        };
        return closeButtonBuilder;
    }

    /// <summary>
    /// Whole-receive button: starts disabled, claims every listed stock ID through
    /// ReceiveBoxWholeReceiveDao and reports the result in a popup.
    /// </summary>
    private static IVFGameObjectBuilder CreateWholeReceiveButtonBuilder(Action panelCloseAction)
    {
        var wholeReceiveButtonBuilder = new VFButtonBuilder
        {
            Texture = ReceiveBoxTexture.WholeReceiveButton,
            Position = new VFPosition(5, -235, 0),
            NameAndDepth = Depth.WholeReceiveButton,
            SE = ResourceSE.SE_01,
        };
        wholeReceiveButtonBuilder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);

        // Runs when the result popup closes: marks a reload, closes the panel so AfterDestroy
        // rebuilds it with fresh data, and moves the TA00 tutorial to its third arrow.
        Action panelReloadDelegate = () =>
            {
                IsPanelReload = true;
                panelCloseAction();

                /**	[ チュートリアル ]	自宅ページ_受け取りBOXを全受取を押す	*/
                var startRegStep = MyPageTutorialHelper.StartRegStep;
                if (startRegStep == UStatusRegStep.TUTORIAL_TA00 && startRegStep != null)
                {
                    MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00Arrow3);
                }
            };

        // Second setup handler alongside the pressed effect: stores the object and disables it
        // until ReceiveBoxDaoCallback finds entries.
        wholeReceiveButtonBuilder.AddSetting += gameObject =>
        {
            WholeReceiveButtonGameObject = gameObject;
            WholeReceiveButtonGameObject.GetComponent<UIButton>().isEnabled = false;
        };
        // The tutorial step is set before the empty check, so it advances even when nothing is
        // claimed.
        wholeReceiveButtonBuilder.OnClick += () =>
        {

            /**	[ チュートリアル ]	自宅ページ_受け取りBOXを全受取を押す	*/
            var startRegStep = MyPageTutorialHelper.StartRegStep;
            if (startRegStep == UStatusRegStep.TUTORIAL_TA00 && startRegStep != null)
            {
                MyPageTutorialHelper.SetTutorialNumber(MyPageTutorialHelper.TutorialMyPage.TA00WaitReceiveButton);
            }

            if (ReceiveBoxDtoList.Count == 0)
            {
                return;
            }

            // Joins stock IDs with commas and no trailing comma; entries with IDs 12, 7 and 30
            // give "12,7,30".
            var stockIdList = string.Empty;
            var receiveBoxDtoListCount = ReceiveBoxDtoList.Count;
            for (var i = 0; i < receiveBoxDtoListCount; i++)
            {
                stockIdList += ReceiveBoxDtoList[i].StockId.ToString();
                if (i < ReceiveBoxDtoList.Count-1)
                {
                    stockIdList += ",";
                }
            }
            // The joined IDs go into the shared stock session before the request is made.
            SessionManager.Stock.StockIdList = stockIdList;

            new ReceiveBoxWholeReceiveDao((dto) =>
            {
                // A null response ends the handler here, skipping the header update and the
                // tutorial arrow removal below.
                if (dto == null)
                {
                    return;
                }

                switch (dto.StockStatus)
                {
                    case ReceiveBoxWholeReceiveDto.StatusCode.STOCK_STATUS_NORMAL:
                        HeaderBuildHelper.Update();
                        // Reset because the static field may still hold text from an earlier
                        // claim.
                        message = null;
                        // Each reward above zero adds a line in the order tickets, coins, stamina,
                        // appeal items, joined by newlines; for example 5 tickets and 10 stamina
                        // give two lines and no coin line.
                        if (dto.ReceivedTicket > 0)
                        {
                            message = string.Format(Message.WholeReceiveTicketComplete.Message, StringUtil.FormatNumber(dto.ReceivedTicket));
                        }
                        if (dto.ReceivedCoin > 0)
                        {
                            if (string.IsNullOrEmpty(message))
                            {
                                message = string.Format(Message.WholeReceiveCoinComplete.Message, StringUtil.FormatNumber(dto.ReceivedCoin));
                            }
                            else
                            {
                                message = message + "\n" + string.Format(Message.WholeReceiveCoinComplete.Message, StringUtil.FormatNumber(dto.ReceivedCoin));
                            }
                            
                        }
                        if (dto.ReceivedStamina > 0)
                        {
                            // Received stamina cancels the pending stamina recovery local
                            // notification.
                            LocalPushHelper.CancelStaminaRecoverPush();
                            if (string.IsNullOrEmpty(message))
                            {
                                message = string.Format(Message.WholeReceiveStaminaComplete.Message, StringUtil.FormatNumber(dto.ReceivedStamina));
                            }
                            else
                            {
                                message = message + "\n" + string.Format(Message.WholeReceiveStaminaComplete.Message, StringUtil.FormatNumber(dto.ReceivedStamina));
                            }
                        }
                        if (dto.ReceivedAppealItem > 0)
                        {
                            if (string.IsNullOrEmpty(message))
                            {
                                message = string.Format(Message.WholeReceiveAppealItemComplete.Message, StringUtil.FormatNumber(dto.ReceivedAppealItem));
                            }
                            else
                            {
                                message = message + "\n" + string.Format(Message.WholeReceiveAppealItemComplete.Message, StringUtil.FormatNumber(dto.ReceivedAppealItem));
                            }
                        }

                        // Coins switch to the middle-sized popup with the caution label; both
                        // popups run panelReloadDelegate when closed.
                        if (dto.ReceivedCoin > 0)
                        {
                            PopupBuildHelper.CreateCommonMiddleClosePopup(
                                CreatePopupLabelBuilderList(message, true), panelReloadDelegate, PopUpAtlas.CommonMaskBackground);
                        }
                        else
                        {
                            PopupBuildHelper.CreateCommonClosePopup(
                                CreatePopupLabelBuilderList(message, false), panelReloadDelegate, PopUpAtlas.CommonMaskBackground);
                        }
 
                        break;

                    // Over the receive limit: an OK popup with the max-over message, which also
                    // reloads the panel when closed.
                    case ReceiveBoxWholeReceiveDto.StatusCode.STOCK_STATUS_REMAINING:
                        HeaderBuildHelper.Update();
                        PopupBuildHelper.CreateCommonOKPopup(Message.WholeReceiveMaxOver, null, panelReloadDelegate, PopUpAtlas.CommonMaskBackground);
                        break;

                    // Expired: only the header refreshes; no popup is shown, so the panel is not
                    // reloaded.
                    case ReceiveBoxWholeReceiveDto.StatusCode.STOCK_STATUS_TERMOUT:
                        HeaderBuildHelper.Update();
                        break;

                    // Any other status, including unexecuted, shows nothing.
                    default:
                        break;
                }

                /**	[ チュートリアル ]	自宅ページ_受け取りBOXを全受取を押す	*/
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TA01)
                {
                    // Runs for every non-null response, whatever the status.
                    TutorialArrowBuildHelper.Destroy();
                }

            }).Execute();
        };
        return wholeReceiveButtonBuilder;
    }

    /// <summary>
    /// Assembles the completion popup's labels: title and message always, plus the coin caution
    /// label only when coins were received.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList(string message, bool coinFlag)
    {
        var popupLabelBuilderList = new List<IVFGameObjectBuilder>();

        // 全受け取り完了
        popupLabelBuilderList.Add(CreateWholeReceiveCompleteTitleLabel(coinFlag));

        // 全受け取り完了時のメッセージ
        popupLabelBuilderList.Add(CreateWholeReceiveCompleteLabel(message, coinFlag));

        // コイン注意文言
        if (coinFlag)
        {
            popupLabelBuilderList.Add(CreateCoinReceiveCautionLabel());
        }
        return popupLabelBuilderList;
    }

    //全受け取り完了タイトル
    private static VFLabelBuilder CreateWholeReceiveCompleteTitleLabel(bool coinFlag)
    {
        // ラベルを生成する
        var label = new VFLabelBuilder();
        label.NameAndDepth = PopupDepth.Label;
        // With the coin caution present the title sits higher (y 110) to leave room; otherwise it
        // is near the centre (y 5).
        if (coinFlag)
        {
            label.LocalPosition = new VFPosition(0, 110, 0);
        }
        else
        {
            label.LocalPosition = new VFPosition(0, 5, 0);
        }
        label.Message = new VFMessage("[b]" + Message.WholeReceiveCompleteTitle.Message);
        label.Height = 172;
        label.Width = 296;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 22;
        label.MaxLine = 8;
        label.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        return label;
    }

    //全受け取り完了テキストの背景/ラベル台のサイズのバランス調整用
    private static VFGameObjectBuilder CreateLabelBase()
    {
        // Sliced sprite added as a child of the coin caution label, so its (0, 10) position is
        // relative to that label.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.LabelBase,
            Sprite = PopUpAtlas.NoPlayPopupLabelBase,
            LocalPosition = new VFPosition(0, 10, 0),
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 584,
            Height = 304,
        };
    }

    //全受け取り完了テキスト
    private static VFLabelBuilder CreateWholeReceiveCompleteLabel(string message, bool coinFlag)
    {
        // ラベルを生成する
        var label = new VFLabelBuilder();
        label.NameAndDepth = PopupDepth.Label;
        // Shifted up with coins (y 60) and down without them (y -30), following the title's
        // placement.
        if (coinFlag)
        {
            label.LocalPosition = new VFPosition(-10, 60, 0);
        }
        else
        {
            label.LocalPosition = new VFPosition(-10, -30, 0);
        }
        label.Message = new VFMessage(message);
        label.Height = 172;
        label.Width = 296;
        label.Font = ResourceFont.MainFont;
        label.FontSize = 18;
        label.MaxLine = 8;
        label.SpacingY = 3;
        label.FontColor = Color.black;
        return label;
    }

    //コイン受け取り時の注意文章
    private static VFLabelBuilder CreateCoinReceiveCautionLabel()
    {
        // ラベルを生成する
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, -85, 0),
            Message = new VFMessage(Message.ReceiveCoinCaution.Message),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 16,
            MaxLine = 8,
            SpacingY = 5,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            Children =
            {
                CreateLabelBase(),
            }
        };
    }

    #endregion

    #region ScrollView Builder

    /// <summary>
    /// Scroll view that disables dragging when its content fits; its AddSetting captures
    /// ScrollObject for the rows and the scrollbar.
    /// </summary>
    private static IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        var scrollViewBuilder = new VFScrollViewBuilder
        {
            NameAndDepth = PanelDepth.ReceiveBoxScrollView,
            Height = ScrollViewHeight,
            Width = ScrollViewWidth,
            DisableDragIfFits = true,
            Position = new VFPosition(0, 7, 0),
        };
        scrollViewBuilder.AddSetting += gameObject =>
        {
            ScrollObject = gameObject;
        };
        return scrollViewBuilder;
    }
    /// <summary>
    /// Creates and instantiates one row per fetched entry directly under ScrollObject, from top to
    /// bottom.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreateChildrenItemBuilderList()
    {
        var childrenItemBuilderList = new List<IVFGameObjectBuilder>();
        // Rows start at y 150 and step down by ItemHeight: 150, 54, -42, -138 for the first four
        // entries.
        var positionY = 150f;
        foreach (var dto in ReceiveBoxDtoList)
        {
            var ItemBackgroundBuilder = CreateItemBackgroundBuilder(dto, positionY);
            ItemBackgroundBuilder.Create(ScrollObject);
            positionY = positionY - ItemHeight;
        }
        return childrenItemBuilderList;
    }

    /// <summary>
    /// Row background sized to the viewport width and 94 high, which leaves a 2-unit gap between
    /// 96-unit steps.
    /// </summary>
    private static VFGameObjectBuilder CreateItemBackgroundBuilder(ReceiveBoxDto dto,float positionY)
    {
        var itemBackgroundBuilder = new VFGameObjectBuilder
        {
            Position = new VFPosition(0, positionY, 0),
            NameAndDepth = Depth.ItemBackground,
            Width = ScrollViewWidth,
            Height = (ItemHeight - 2),
            HasBoxCollider = true,
            Children =
            {
                CreateItemIconBuilder(dto.Icon),
                CreateItemCaptionBuilder(dto.Subject),
                CreateItemTextBuilder(dto.Body),
                CreateItemReceiveTimeLimitBuilder(dto.ReceiveEndDate),
            }
        };
        // The box collider plus UIDragScrollView lets a drag that starts on a row scroll the list.
        itemBackgroundBuilder.AddSetting += gameObject =>
                {
                    gameObject.AddComponent<UIDragScrollView>();
                };
        return itemBackgroundBuilder;
    }

    //アイテムアイコンの作成
    private static VFGameObjectBuilder CreateItemIconBuilder(IVFTexture icon)
    {
        // Icon at the row's left, x -105 from its centre, 90 by 84.
        return new VFGameObjectBuilder
        {
            Texture = icon,
            LocalPosition = new VFPosition(-105, 0, 0),
            NameAndDepth = Depth.ItemIcon,
            Width = 90,
            Height = 84
        };
    }
    //アイテムタイトル作成
    private static IVFGameObjectBuilder CreateItemCaptionBuilder(IVFMessage caption)
    {
        // Subject label shrinks its text to fit 200 by 40.
        return new VFLabelBuilder
        {
            LocalPosition = new VFPosition(50, 24, 0),
            NameAndDepth = Depth.ItemCaption,
            Message = caption,
            Font = ResourceFont.MainFont,
            FontSize = 18,
            FontColor = StringUtil.HexToColor("#E1017D"),
            Width = 200,
            Height = 40,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    //アイテムテキスト作成
    private static IVFGameObjectBuilder CreateItemTextBuilder(IVFMessage text)
    {
        // Body text grows in height, up to two lines.
        return new VFLabelBuilder
        {
            LocalPosition = new VFPosition(50, -4, 0),
            NameAndDepth = Depth.ItemText,
            Message = text,
            Font = ResourceFont.MainFont,
            FontSize = 14,
            MaxLine = 2,
            Width = 196,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeHeight
        };
    }

    //アイテム受け取り期限テキスト作成
    private static IVFGameObjectBuilder CreateItemReceiveTimeLimitBuilder(IVFMessage receiveTimeLimit)
    {
        // Formats the same end-date string as a Japanese date and as an English date-time and
        // passes both to VFMessage.
        return new VFLabelBuilder
        {
            LocalPosition = new VFPosition(50, -30, 0),
            NameAndDepth = Depth.ItemReceiveTimeLimit,
            Message = new VFMessage("受取期限：" + TimeUtil.FormatJpnDate(receiveTimeLimit.Message) + "まで", "Available until：" + TimeUtil.FormatEnDateTime(receiveTimeLimit.Message)),
            Font = ResourceFont.MainFont,
            FontColor = StringUtil.HexToColor("#333333"),
            FontSize = 14,
            MaxLine = 1,
            Width = 196,
            Height = 20,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ShrinkContent
        };
    }

    //スクロールバー作成
    private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
    {
        // Vertical scrollbar prefab at the viewport's right edge (x 154, about half the 304
        // width).
        var prefabBuilder = new VFPrefabBuilder();
        var prefabObject = new LoadVerticalScrollbarPrefab();
        prefabBuilder.Prefab = prefabObject;
        prefabBuilder.LocalPosition = new VFPosition(154, 8, 0);
        prefabBuilder.NameAndDepth = Depth.ScrollbarPrefab;
        // Needs ScrollObject, which is captured by the scroll view listed before this prefab among
        // the background's children.
        prefabBuilder.AddSetting += gameObject =>
        {
            ScrollbarPrefabObject = gameObject;
            var scrollView = ScrollObject.GetComponent<UIScrollView>();
            var scrollbarPrefab = ScrollbarPrefabObject.GetComponent<UISprite>();
            // Matches the bar to the 390-unit viewport.
            scrollbarPrefab.height = ScrollViewHeight;
            var sliderForeground = ScrollbarPrefabObject.GetComponent<UIScrollBar>();

            var backgroundWidget = ScrollbarPrefabObject.GetComponent<UIWidget>();
            // The foreground at depth 80 draws above the background at 79.
            backgroundWidget.depth = 79;

            var foregroundWidget = ScrollbarPrefabObject.transform.FindChild("Foreground").gameObject.GetComponent<UIWidget>();
            foregroundWidget.depth = 80;
            // Linking the bar makes the scroll view drive and follow it.
            scrollView.verticalScrollBar = sliderForeground;
        };
        return prefabBuilder;
    }

    #endregion

    /// <summary>
    /// Full-screen mask behind the popup, sized from the base resolution.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = VFSettingManager.Config.BaseHeight,
            Width = VFSettingManager.Config.BaseWidth,
            SpriteType = UIBasicSprite.Type.Sliced
        };
    }

    #endregion

}
