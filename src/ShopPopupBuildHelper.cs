/*
 * Builds the shop's modal popups: purchase notices, coin exchanges for motedo, event motedo and
 * stamina, story episode, epilogue and end-set exchanges, share and follow rewards, and alerts.
 * Most methods assemble builders and pass them to CreatePanel, which hangs a mask and a background
 * on one panel and attaches every other part to the background before Create is called. Confirm
 * popups send a Dao request from their OK button. The Dao callback updates session state, calls
 * HeaderBuildHelper.Update and opens the result popup, so a flow runs confirm, response, then
 * result. Result popups write SessionManager fields before moving scenes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// Holds only constants, a private enum and static methods, so all popup state lives in the
/// builders, in the lambdas they capture and in SessionManager.
/// </summary>
public static class ShopPopupBuildHelper
{
    /// <summary>
    /// Public shop category ids, numbered 1 to 5 in declaration order; the methods shown here do
    /// not branch on them.
    /// </summary>
    public const int ShopCategory_Ticket = 1;

    public const int ShopCategory_Coin = 2;

    public const int ShopCategory_Motedo = 3;

    public const int ShopCategory_Story = 4;

    public const int ShopCategory_Bargain = 5;

    /// <summary>
    /// Item-type codes for the itemType argument of CreateStoryEpisodeExchangeComfirmPopup. 0 is
    /// that argument's default and matches none of its three request branches, so confirming with
    /// it sends no request, yet the panel still closes through CreatePanel's click hook.
    /// </summary>
    public const int ExchangeItemType_None = 0;

    /// <summary>
    /// Types 1 and 2 both send StoryEpisodeExchangeDao. On success, 1 opens
    /// CreateEpisodeExchangeCompletePopup, while 2 chooses a popup from
    /// SessionManager.StoryMap.NowPlace.
    /// </summary>
    public const int ExchangeItemType_Episode_Shop = 1;

    public const int ExchangeItemType_Episode_Storymap = 2;

    /// <summary>
    /// Types 3 and 4 both send StoryEpilogueExchangeDao. Only 3 opens
    /// CreateEpilogueExchangeCompletePopup on success; 4 stops after successCallback.
    /// </summary>
    public const int ExchangeItemType_Epilogue_Shop = 3;
    
    public const int ExchangeItemType_Epilogue_Storymap = 4;

    /// <summary>
    /// Types 5 and 6 both send StoryMapDoubtEndSetPurchaseDao. Only 5 opens
    /// CreateEpilogueExchangeCompletePopup; 6 relies on successCallback alone.
    /// </summary>
    public const int ExchangeItemType_EndSet = 5;

    public const int ExchangeItemType_EndSet_StoryMap = 6;

    /// <summary>
    /// Each popup part passes one of these as NameAndDepth. The members carry no explicit values,
    /// so they number in declaration order from Mask 0 to CloseButton 10, and inserting or
    /// reordering a member shifts every value after it.
    /// </summary>
    enum Depth
    {
        Mask,
        Background,
        Charm,
        Title,
        Label,
        OKButton,
        NGButton,
        OtherButton,
        ButtonLabel,
        IconCaution,
        CloseButton
    }

    #region ------------------------ 購入完了 ------------------------
    /// <summary>
    /// Coin purchase notice with a title and no OK button. The callback runs only when the close
    /// button is clicked, not when the panel is built.
    /// </summary>
    public static void CreateCoinPurchaseCompletePopup(Action callback)
    {
        // The title sits at y 5 because there is no body label. The close button at y -158 lies
        // outside the 272-high background, whose edges are at ±136 from its centre.
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 5, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.PurchaseComplete.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            okButton: null,
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: callback)).Create();
    }

    /// <summary>
    /// Builds the same parts and message as CreateCoinPurchaseCompletePopup; again, callback fires
    /// only from the close button.
    /// </summary>
    public static void CreateTicketPurchaseCompletePopup(Action callback)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 5, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.PurchaseComplete.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            okButton: null,
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: callback)).Create();
    }
    #endregion

    #region ------------------------ モテ度交換 ------------------------
    /// <summary>
    /// The title formats motedo and the body formats requireCoin and nowCoin through
    /// StringUtil.FormatNumber. These numbers are only displayed: the OK handler builds
    /// MotedoExchangeDao with nothing but a callback.
    /// </summary>
    public static void CreateMotedoExchangeComfirmPopup(int requireCoin, int motedo, int nowCoin)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 71, 0),
                message: new VFMessage(StringUtil.AddBoldTags(string.Format(Message.MotedoExchangeConfirmTitle.Message,StringUtil.FormatNumber(motedo)))),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, 0, 0),
                message: new VFMessage(string.Format(Message.MotedoExchangeConfirmBody.Message, StringUtil.FormatNumber(requireCoin), StringUtil.FormatNumber(nowCoin))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: CreateCommonOKButton(
                position: new VFPosition(0, -69, 0),
                message: null,
                action: ()=>
                {
                    // Clicking OK sends the request. CreatePanel's hook also marks this panel for
                    // destruction on the same click, so every outcome is shown in a new popup.
                    new MotedoExchangeDao(dto => 
                    {
                        // A null response ends the handler here. No popup opens and MotedoRateId
                        // keeps its current value.
                        if (dto == null)
                        {
                            return;
                        }
                        // Cleared for every non-null response, success or failure, before the
                        // status is examined.
                        SessionManager.Shop.MotedoRateId = 0;
                        switch (dto.Status)
                        {
                            // Success forwards a non-empty ConversionToken to
                            // AdjustSettings.AdjustSend, refreshes the header, then opens the
                            // result popup with the same dto.
                            case MotedoExchangeDto.StatusCode.SUCCEED:
                                if (!string.IsNullOrEmpty(dto.ConversionToken))
                                {
                                    AdjustSettings.AdjustSend(dto.ConversionToken);
                                }
                                HeaderBuildHelper.Update();
                                ShopPopupBuildHelper.CreateMotedoExchangeCompletePopup(dto);
                                break;
                            // The limit and coin-shortage cases refresh the header before their
                            // message; the default case below shows its message without a refresh.
                            case MotedoExchangeDto.StatusCode.EXCEED_LIMIT:
                                HeaderBuildHelper.Update();
                                PopupBuildHelper.CreateCommonOKPopup(Message.MotedoExchangeMaxOver, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                            case MotedoExchangeDto.StatusCode.COIN_SHORTAGE:
                                HeaderBuildHelper.Update();
                                PopupBuildHelper.CreateCommonOKPopup(Message.MotedoExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                            default:
                                PopupBuildHelper.CreateCommonOKPopup(Message.MotedoExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                        }
                    }).Execute();
                },
                sprite: ShopAtlas.PopupButtonExchange,
                width:240,
                height:58),
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose)).Create();
    }

    /// <summary>
    /// When PlayingSeasonId is 5 or 9, MotedoCount is overwritten with DoubtTwoMotedoCount or
    /// DoubtThreeMotedoCount before the body is formatted. The change is made to the dto object
    /// itself, so the close-button lambda and any other holder of the dto see the replaced count.
    /// </summary>
    public static void CreateMotedoExchangeCompletePopup(MotedoExchangeDto dto)
    {
        if (dto.PlayingSeasonId == 5)
        {
            dto.MotedoCount = dto.DoubtTwoMotedoCount;
        }
        else if (dto.PlayingSeasonId == 9)
        {
            dto.MotedoCount = dto.DoubtThreeMotedoCount;
        }
        // The title at y 35 and the body at y -20 share the space that confirm popups split with
        // an OK button. The body shows dto.MotedoCount and dto.CoinCount.
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 35, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.MotedoExchangeCompleteTitle.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, -20, 0),
                message: new VFMessage(string.Format(Message.MotedoExchangeCompleteBody.Message, StringUtil.FormatNumber(dto.MotedoCount), StringUtil.FormatNumber(dto.CoinCount))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: null,
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: ()=>
                {
                    // The mission check runs only on close, only outside the event scene, and only
                    // when the response reports a mission in progress.
                    if (!SessionManager.Event.IsEventSceneDisplay && dto.IsMotedoMissionOccurring)
                    {
                        // A season not listed here, or a response with no mission, leaves every
                        // clear flag as it was.
                        switch (SessionManager.Story.SeasonId)
                        {
                            case SeasonId.DoubtPart:
                            case SeasonId.LovePart:
                                // DoubtPart and LovePart share SessionManager.AppealTime. The
                                // response's cleared value is stored first and then read back;
                                // when true, IsBaseDestroy is set before the clear popup opens.
                                SessionManager.AppealTime.HurdleClearFlag = dto.IsMotedoMissionCleared;
                                if (SessionManager.AppealTime.HurdleClearFlag)
                                {
                                    ShopBaseBuildHelper.IsBaseDestroy = true;
                                    MotedoMissionBuildHelper.CreateMotedoMissionClearPopup();
                                }
                                break;
                            // Same steps as above, using DoubtTwoAppealTime and the DoubtTwo clear
                            // popup.
                            case SeasonId.DoubtTwo:
                                SessionManager.DoubtTwoAppealTime.HurdleClearFlag = dto.IsMotedoMissionCleared;
                                if (SessionManager.DoubtTwoAppealTime.HurdleClearFlag)
                                {
                                    ShopBaseBuildHelper.IsBaseDestroy = true;
                                    DoubtTwoMotedoMissionBuildHelper.CreateDoubtTwoMotedoMissionClearPopup();
                                }
                                break;
                            // Same steps again, using DoubtThreeAppealTime and the DoubtThree
                            // clear popup.
                            case SeasonId.DoubtThree:
                                SessionManager.DoubtThreeAppealTime.HurdleClearFlag = dto.IsMotedoMissionCleared;
                                if (SessionManager.DoubtThreeAppealTime.HurdleClearFlag)
                                {
                                    ShopBaseBuildHelper.IsBaseDestroy = true;
                                    DoubtThreeMotedoMissionBuildHelper.CreateMotedoMissionClearPopup();
                                }
                                break;
                        }
                    }
                }
            )).Create();
    }
    #endregion

    #region ------------------------ イベント中モテ度交換 ------------------------
    /// <summary>
    /// Event variant of the motedo confirm. The body text is shared, but it uses its own title,
    /// EventMotedoExchangeDao and EventMotedoRateId, and hands redrawAction through to the result
    /// popup.
    /// </summary>
    public static void CreateEventMotedoExchangeComfirmPopup(int requireCoin, int motedo, int nowCoin, Action redrawAction)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 71, 0),
                message: new VFMessage(StringUtil.AddBoldTags(string.Format(Message.EventMotedoExchangeConfirmTitle.Message,StringUtil.FormatNumber(motedo)))),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, 0, 0),
                message: new VFMessage(string.Format(Message.MotedoExchangeConfirmBody.Message, StringUtil.FormatNumber(requireCoin), StringUtil.FormatNumber(nowCoin))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: CreateCommonOKButton(
                position: new VFPosition(0, -69, 0),
                message: null,
                action: ()=>
                {
                    // Sent on OK; a null response returns before EventMotedoRateId is reset, as in
                    // the non-event flow.
                    new EventMotedoExchangeDao(dto => 
                    {
                            if (dto == null)
                            {
                                return;
                            }
                            // Reset for every non-null response before the status switch.
                            SessionManager.Shop.EventMotedoRateId = 0;
                            switch (dto.Status)
                            {
                                // Success matches the non-event path, except that redrawAction is
                                // forwarded to CreateEventMotedoExchangeCompletePopup.
                                case MotedoExchangeDto.StatusCode.SUCCEED:
                                    if (!string.IsNullOrEmpty(dto.ConversionToken))
                                    {
                                        AdjustSettings.AdjustSend(dto.ConversionToken);
                                    }
                                    HeaderBuildHelper.Update();
                                    ShopPopupBuildHelper.CreateEventMotedoExchangeCompletePopup(dto, redrawAction);
                                    break;
                                case MotedoExchangeDto.StatusCode.EXCEED_LIMIT:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.EventMotedoExchangeMaxOver, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                                case MotedoExchangeDto.StatusCode.COIN_SHORTAGE:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.MotedoExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                                // This status occurs only in this event flow. After the header
                                // refresh, the OK on its message leaves through
                                // SceneMoveUtil.MyPageSceneMoveFromEvent.
                                case MotedoExchangeDto.StatusCode.EVENT_TERM_OVER:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.EventMotedoExchangeTermOver, null, () =>
                                    {
                                        SceneMoveUtil.MyPageSceneMoveFromEvent();
                                    }, PopUpAtlas.CommonMaskBackground);
                                    break;
                                // Any other status shows the event failure text without refreshing
                                // the header.
                                default:
                                    PopupBuildHelper.CreateCommonOKPopup(Message.EventMotedoExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                            }
                    }).Execute();
                },
                sprite: ShopAtlas.PopupButtonExchange,
                width:240,
                height:58),
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose)).Create();
    }

    /// <summary>
    /// Unlike CreateMotedoExchangeCompletePopup, this one does not replace MotedoCount by season;
    /// dto.MotedoCount is shown as received.
    /// </summary>
    public static void CreateEventMotedoExchangeCompletePopup(MotedoExchangeDto dto, Action redrawAction)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 35, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.MotedoExchangeCompleteTitle.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, -20, 0),
                message: new VFMessage(string.Format(Message.EventMotedoExchangeCompleteBody.Message,StringUtil.FormatNumber(dto.MotedoCount), StringUtil.FormatNumber(dto.CoinCount))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: null,
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: ()=>
                {
                    // Runs only inside the event scene, the reverse of the non-event popup's
                    // condition; the stored cleared value decides whether the clear popup opens.
                    if (SessionManager.Event.IsEventSceneDisplay && dto.IsMotedoMissionOccurring)
                    {
                        SessionManager.EventAppealTime.EventHurdleClearFlag = dto.IsMotedoMissionCleared;
                        if (SessionManager.EventAppealTime.EventHurdleClearFlag)
                        {
                            ShopBaseBuildHelper.IsBaseDestroy = true;
                            EventMotedoMissionBuildHelper.CreateEventMotedoMissionClearPopup();
                        }
                    }
                    // redrawAction runs only while IsBaseDestroy is false. A mission cleared just
                    // above sets it, so no redraw follows the clear popup. redrawAction must be
                    // non-null when the flag is false.
                    if (!ShopBaseBuildHelper.IsBaseDestroy)
                    {
                        redrawAction.Invoke();
                    }
                }
            )).Create();
    }
    #endregion

    #region ------------------------ Stamina交換 ------------------------
    /// <summary>
    /// Stamina confirm. It follows the motedo flow, but it sends no ConversionToken, resets
    /// StaminaRateId, and uses STAMINA_MAX where motedo uses EXCEED_LIMIT.
    /// </summary>
    public static void CreateStaminaExchangeComfirmPopup(int requireCoin, int stamina, int nowCoin, Action redrawAction)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 71, 0),
                message: new VFMessage(StringUtil.AddBoldTags(string.Format(Message.StaminaExchangeConfirmTitle.Message,StringUtil.FormatNumber(stamina)))),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, 0, 0),
                message: new VFMessage(string.Format(Message.StaminaExchangeConfirmBody.Message, StringUtil.FormatNumber(requireCoin), StringUtil.FormatNumber(nowCoin))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: CreateCommonOKButton(
                position: new VFPosition(0, -69, 0),
                message: null,
                action: ()=>
                {
                    // A null response returns before StaminaRateId is reset, leaving it unchanged.
                    new StaminaExchangeDao(dto => 
                    {
                            if (dto == null)
                            {
                                return;
                            }
                            SessionManager.Shop.StaminaRateId = 0;
                            switch (dto.Status)
                            {
                                // Success refreshes the header before building the result popup,
                                // which reads its figures from SessionManager.UserStatus.
                                case StaminaExchangeDto.StatusCode.SUCCEED:
                                    HeaderBuildHelper.Update();
                                    ShopPopupBuildHelper.CreateStaminaExchangeCompletePopup(dto, redrawAction);
                                    break;
                                case StaminaExchangeDto.StatusCode.STAMINA_MAX:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StaminaExchangeMaxOver, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                                case StaminaExchangeDto.StatusCode.COIN_SHORTAGE:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StaminaExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                                // Unlisted statuses show the failure text with no header refresh.
                                default:
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StaminaExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                            }
                    }).Execute();
                },
                sprite: ShopAtlas.PopupButtonExchange,
                width:240,
                height:58),
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose)).Create();
    }

    /// <summary>
    /// The body reads stamina and coins from SessionManager.UserStatus when the popup is built, not
    /// from the dto. For example, Stamina 3 and FreeStamina 2 are shown as 5.
    /// </summary>
    public static void CreateStaminaExchangeCompletePopup(StaminaExchangeDto dto, Action redrawAction)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 35, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.StaminaExchangeCompleteTitle.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, -20, 0),
                message: new VFMessage(string.Format(Message.StaminaExchangeCompleteBody.Message,StringUtil.FormatNumber(SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina), StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: null,
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: ()=>
                {
                    // The close button always calls redrawAction, so callers must pass a non-null
                    // action.
                    redrawAction.Invoke();
                }
            )).Create();
    }
    #endregion

    #region ------------------------ ストーリー交換確認 ------------------------
    /// <summary>
    /// Story exchange confirm. itemType selects the request, and exchangeStoryName appears as
    /// label2 at y 41, between the title at 71 and the body at 0. guidanceChapter and
    /// loveSummaryEpisodeIndex are only passed on to the result popups, and callbackNo runs from
    /// the close button.
    /// </summary>
    public static void CreateStoryEpisodeExchangeComfirmPopup(string exchangeStoryName, int requireCoin, int nowCoin, IVFMessage guidanceChapter, int loveSummaryEpisodeIndex = 0, int itemType = ExchangeItemType_None, Action successCallback = null, Action callbackNo = null)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 71, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeConfirmTitle.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 18),
            label: CreateCommonLabel(
                position: new VFPosition(0, 0, 0),
                message: new VFMessage(string.Format(Message.StoryExchangeConfirmBody.Message, StringUtil.FormatNumber(requireCoin), StringUtil.FormatNumber(nowCoin))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: CreateCommonOKButton(
                position: new VFPosition(0, -69, 0),
                message: null,
                action: ()=>
                {
                    // Branches are tested in order (episode types, then epilogue types, then
                    // end-set types); any other itemType skips all three.
                    if (itemType == ExchangeItemType_Episode_Shop || itemType == ExchangeItemType_Episode_Storymap)
                    {
                        new StoryEpisodeExchangeDao(dto => 
                        {
                            // A null response returns without a popup or a header refresh; the
                            // confirm panel is already marked closed by then.
                            if (dto == null)
                            {
                                return;
                            }
                            switch (dto.Status)
                            {
                                case StoryEpisodeExchangeDto.StatusCode.SUCCEED:
                                    if (!string.IsNullOrEmpty(dto.ConversionToken))
                                    {
                                        AdjustSettings.AdjustSend(dto.ConversionToken);
                                    }
                                    HeaderBuildHelper.Update();
                                    // successCallback runs after the header refresh and before the
                                    // result popup, and may be null.
                                    if (successCallback != null)
                                    {
                                        successCallback.Invoke();
                                    }
                                    // The shop type always gets the shop result popup, whatever
                                    // the story map's NowPlace is.
                                    if (itemType == ExchangeItemType_Episode_Shop)
                                    {
                                        ShopPopupBuildHelper.CreateEpisodeExchangeCompletePopup(dto.CoinCount,guidanceChapter,loveSummaryEpisodeIndex);
                                    }
                                    else if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Summary)
                                    {
                                        // For the story map type, NowPlace Summary and Chapter
                                        // pick different result popups. Any other place opens no
                                        // popup, though successCallback has already run.
                                        ShopPopupBuildHelper.CreateEpisodeExchangeCompletePopupForLoveSummaryPart(dto.CoinCount,guidanceChapter,loveSummaryEpisodeIndex);
                                    }
                                    else if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Chapter)
                                    {
                                        ShopPopupBuildHelper.CreateEpisodeExchangeCompletePopupForLoveChapterPart(dto.CoinCount,guidanceChapter,loveSummaryEpisodeIndex);
                                    }
                                    break;
                                case StoryEpisodeExchangeDto.StatusCode.COIN_SHORTAGE:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                                // The episode response's FAILED status shows
                                // StoryExchangePurchased, not the generic failure text used by the
                                // default case.
                                case StoryEpisodeExchangeDto.StatusCode.FAILED:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangePurchased, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                                default:
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                            }
                        }).Execute();
                    }
                    else if (itemType == ExchangeItemType_Epilogue_Shop || itemType == ExchangeItemType_Epilogue_Storymap)
                    {
                        // Epilogue responses are switched on StoryEpisodeExchangeDto.StatusCode.
                        // This branch has no FAILED case, so FAILED falls to the default text
                        // without a header refresh.
                        new StoryEpilogueExchangeDao(dto => 
                        {
                            if (dto == null)
                            {
                                return;
                            }
                            switch (dto.Status)
                            {
                                case StoryEpisodeExchangeDto.StatusCode.SUCCEED:
                                    if (!string.IsNullOrEmpty(dto.ConversionToken))
                                    {
                                        AdjustSettings.AdjustSend(dto.ConversionToken);
                                    }
                                    HeaderBuildHelper.Update();
                                    if (successCallback != null)
                                    {
                                        successCallback.Invoke();
                                    }
                                    // Only the shop epilogue type opens the epilogue result popup;
                                    // the story map type ends after successCallback.
                                    if (itemType == ExchangeItemType_Epilogue_Shop)
                                    {
                                        ShopPopupBuildHelper.CreateEpilogueExchangeCompletePopup(dto, guidanceChapter);
                                    }
                                    break;
                                case StoryEpisodeExchangeDto.StatusCode.COIN_SHORTAGE:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                                default:
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                            }
                        }).Execute();
                    }
                    else if (itemType == ExchangeItemType_EndSet || itemType == ExchangeItemType_EndSet_StoryMap)
                    {
                        // The end-set branch handles FAILED like the episode branch (header
                        // refresh plus StoryExchangePurchased), and it passes its dto to the same
                        // epilogue result popup.
                        new StoryMapDoubtEndSetPurchaseDao(dto => 
                        {
                            if (dto == null)
                            {
                                return;
                            }
                            switch (dto.Status)
                            {
                                case StoryEpisodeExchangeDto.StatusCode.SUCCEED:
                                    if (!string.IsNullOrEmpty(dto.ConversionToken))
                                    {
                                        AdjustSettings.AdjustSend(dto.ConversionToken);
                                    }
                                    HeaderBuildHelper.Update();
                                    if (successCallback != null)
                                    {
                                        successCallback.Invoke();
                                    }
                                    // Only ExchangeItemType_EndSet opens a popup;
                                    // ExchangeItemType_EndSet_StoryMap ends after successCallback.
                                    if (itemType == ExchangeItemType_EndSet)
                                    {
                                        ShopPopupBuildHelper.CreateEpilogueExchangeCompletePopup(dto, guidanceChapter);
                                    }
                                    break;
                                case StoryEpisodeExchangeDto.StatusCode.COIN_SHORTAGE:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeCoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                                case StoryEpisodeExchangeDto.StatusCode.FAILED:
                                    HeaderBuildHelper.Update();
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangePurchased, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                                default:
                                    PopupBuildHelper.CreateCommonOKPopup(Message.StoryExchangeFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                    break;
                            }
                        }).Execute();
                    }
                },
                sprite: ShopAtlas.PopupButtonExchange,
                width:240,
                height:58),
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: callbackNo),
                    label2: CreateCommonLabel2(
                    position: new VFPosition(0, 41, 0),
                    message: new VFMessage(exchangeStoryName),
                    cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                    fontSize: 16)).Create();
    }
    #endregion

    #region ------------------------ エピローグ既読完了 ------------------------

    /// <summary>
    /// Result popup for epilogue and end-set exchanges. It shows dto.CoinCount, places
    /// guidanceChapter as label2 at y -8, and offers an OK that opens the story map.
    /// </summary>
    public static void CreateEpilogueExchangeCompletePopup(StoryEpisodeExchangeDto dto, IVFMessage guidanceChapter)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 71, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, 38, 0),
                message: new VFMessage(string.Format(Message.NowCoin.Message,StringUtil.FormatNumber(dto.CoinCount))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: CreateCommonOKButton(
                position: new VFPosition(0, -69, 0),
                message: null,
                action: ()=>
                {
                    // The map season is derived from the current story season. LovePart maps to
                    // DoubtPart. Event sets both the map and story seasons to
                    // dto.ExchangeSeasonId. Any other season is copied unchanged into the map.
                    switch (SessionManager.Story.SeasonId)
                    {
                        case SeasonId.LovePart:
                            SessionManager.StoryMap.SeasonId = SeasonId.DoubtPart;
                            break;
                        case SeasonId.Event:
                            SessionManager.StoryMap.SeasonId = dto.ExchangeSeasonId;
                            SessionManager.Story.SeasonId = dto.ExchangeSeasonId;
                            break;
                        default:
                            SessionManager.StoryMap.SeasonId = SessionManager.Story.SeasonId;
                            break;
                    }
                    // EpisodeTypeId is reset to 0 before the scene move, so the map opens without
                    // an episode type carried over.
                    SessionManager.StoryMap.EpisodeTypeId = 0;
                    SceneMoveUtil.StoryMapSceneMove();
                },
                sprite: ShopAtlas.PopupButtonGoStoryMap,
                width:240,
                height:58),
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose),
                    label2: CreateCommonLabel2(
                    position: new VFPosition(0, -8, 0),
                    message: guidanceChapter,
                    cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                    fontSize: 16)).Create();
    }

    #endregion

    #region ------------------------ ストーリーマップ既読完了 ------------------------

    /// <summary>
    /// No close button is built, so OK is the only button; it closes the panel. The coin count
    /// comes from SessionManager.UserStatus, not from a response.
    /// </summary>
    public static void CreateEpilogueExchangeCompletePopupForDoubtMap(Action refresh)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 71, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, 15, 0),
                message: new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: CreateCommonOKButton(
                position: new VFPosition(0, -69, 0),
                message: null,
                action: ()=>
                {
                    // Reloads map data for the current season, stores CommonDto and
                    // TabDataContainer in that season's store, then calls refresh. An unlisted
                    // season only logs, and refresh is never called.
                    switch (SessionManager.Story.SeasonId)
                    {
                        case SeasonId.DoubtPart:
                        case SeasonId.LovePart:
                            // DoubtPart and LovePart share StoryMapDoubtDao and write into
                            // SessionManager.StoryMap.
                            new StoryMapDoubtDao(_ =>
                            {
                                SessionManager.StoryMap.CommonDto = _.CommonDto;
                                SessionManager.StoryMap.DoubtDtoList = _.TabDataContainer;
                                refresh();
                            }).Execute();
                            break;
                        case SeasonId.DoubtTwo:
                            // DoubtTwo has its own Dao and writes into
                            // SessionManager.DoubtTwoStoryMap.
                            new DoubtTwoStoryMapDoubtDao(_ =>
                            {
                                SessionManager.DoubtTwoStoryMap.CommonDto = _.CommonDto;
                                SessionManager.DoubtTwoStoryMap.DoubtDtoList = _.TabDataContainer;
                                refresh();
                            }).Execute();
                            break;
                        case SeasonId.DoubtThree:
                            // DoubtThree has its own Dao and writes into
                            // SessionManager.DoubtThreeStoryMap.
                            new DoubtThreeStoryMapDoubtDao(_ =>
                            {
                                SessionManager.DoubtThreeStoryMap.CommonDto = _.CommonDto;
                                SessionManager.DoubtThreeStoryMap.DoubtDtoList = _.TabDataContainer;
                                refresh();
                            }).Execute();
                            break;
                        default:
                            Debug.Log("ShopPopupBuildHelper CreateEpilogueExchangeCompletePopupForDoubtMap:Error:SeasonIdが不正 : SeasonId = " + SessionManager.Story.SeasonId);
                            break;
                    }
                },
                sprite: PopUpAtlas.ButtonPopupOK,
                width:150,
                height:50),
            closeButton: null).Create();
    }

    #endregion

    #region ------------------------ 購入完了 ------------------------

    /// <summary>
    /// Shop episode result popup. OK opens the purchased chapter, and close ends the offer session,
    /// possibly first asking about finishing the story.
    /// </summary>
    public static void CreateEpisodeExchangeCompletePopup(int dtoNowCoin, IVFMessage guidanceChapter, int loveSummaryEpisodeIndex = 0)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 71, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, 38, 0),
                message: new VFMessage(string.Format(Message.NowCoin.Message,StringUtil.FormatNumber(dtoNowCoin))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: CreateCommonOKButton(
                position: new VFPosition(0, -69, 0),
                message: null,
                action: ()=>
                {
                    // Copies the shop's EpisodeTypeId and EpisodeId into StoryMap with season
                    // LovePart and place Chapter, then moves. The Offer session is reset after
                    // Move is called.
                    SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                    SessionManager.StoryMap.EpisodeTypeId = SessionManager.Shop.EpisodeTypeId;
                    SessionManager.StoryMap.EpisodeId = SessionManager.Shop.EpisodeId;
                    SessionManager.StoryMap.NowPlace = StorymapNowPlace.Chapter;
                    SessionManager.StoryMap.LoveSummaryEpisodeIndex = loveSummaryEpisodeIndex;
                    Scene.StoryMap.Move();
                    SessionManager.Offer.ResetSession();
                },
                sprite: ShopAtlas.PopupButtonGoChapter,
                width:240,
                height:58),
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: () =>
                {
                    // The offer is read before ResetSession, and the && short-circuit means
                    // CurrentOfferDto is read only while IsOffer is true.
                    if (SessionManager.Offer.IsOffer && SessionManager.Offer.CurrentOfferDto.OfferTimingType == 2)
                    {
                        StoryPopupBuildHelper.CreateAskFinishingStoryPopup();
                    }
                    SessionManager.Offer.ResetSession();
                }
            ),
                    label2: CreateCommonLabel2(
                    position: new VFPosition(0, -8, 0),
                    message: guidanceChapter,
                    cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                    fontSize: 16)).Create();
    }

    /// <summary>
    /// Both buttons navigate to the story map with the same episode. OK sets NowPlace to Chapter
    /// and close sets it to Summary. Neither touches the Offer session.
    /// </summary>
    public static void CreateEpisodeExchangeCompletePopupForLoveSummaryPart(int dtoNowCoin, IVFMessage guidanceChapter, int loveSummaryEpisodeIndex = 0)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 71, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, 38, 0),
                message: new VFMessage(string.Format(Message.NowCoin.Message,StringUtil.FormatNumber(dtoNowCoin))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: CreateCommonOKButton(
                position: new VFPosition(0, -69, 0),
                message: null,
                action: ()=>
                {
                    SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                    SessionManager.StoryMap.EpisodeTypeId = SessionManager.Shop.EpisodeTypeId;
                    SessionManager.StoryMap.EpisodeId = SessionManager.Shop.EpisodeId;
                    SessionManager.StoryMap.NowPlace = StorymapNowPlace.Chapter;
                    SessionManager.StoryMap.LoveSummaryEpisodeIndex = loveSummaryEpisodeIndex;
                    Scene.StoryMap.Move();
                },
                sprite: ShopAtlas.PopupButtonGoChapter,
                width:240,
                height:58),
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: ()=>
                {
                    // Same assignments as the OK handler except NowPlace, which returns the player
                    // to Summary.
                    SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                    SessionManager.StoryMap.EpisodeTypeId = SessionManager.Shop.EpisodeTypeId;
                    SessionManager.StoryMap.EpisodeId = SessionManager.Shop.EpisodeId;
                    SessionManager.StoryMap.NowPlace = StorymapNowPlace.Summary;
                    SessionManager.StoryMap.LoveSummaryEpisodeIndex = loveSummaryEpisodeIndex;
                    Scene.StoryMap.Move();
                }
            ),
                    label2: CreateCommonLabel2(
                    position: new VFPosition(0, -8, 0),
                    message: guidanceChapter,
                    cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                    fontSize: 16)).Create();
    }

    /// <summary>
    /// No OK button is built, so the title and label move to y 30 and -20. Closing still moves to
    /// the story map at Chapter with the shop's episode.
    /// </summary>
    public static void CreateEpisodeExchangeCompletePopupForLoveChapterPart(int dtoNowCoin, IVFMessage guidanceChapter, int loveSummaryEpisodeIndex = 0)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 30, 0),
                message: new VFMessage(StringUtil.AddBoldTags(Message.StoryExchangeCompleteTitle.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, -20, 0),
                message: new VFMessage(string.Format(Message.NowCoin.Message,StringUtil.FormatNumber(dtoNowCoin))),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: null,
            closeButton: CreateCloseButton(
                position: new VFPosition(0,-158,0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: ()=>
                {
                    SessionManager.StoryMap.SeasonId = SeasonId.LovePart;
                    SessionManager.StoryMap.EpisodeTypeId = SessionManager.Shop.EpisodeTypeId;
                    SessionManager.StoryMap.EpisodeId = SessionManager.Shop.EpisodeId;
                    SessionManager.StoryMap.NowPlace = StorymapNowPlace.Chapter;
                    SessionManager.StoryMap.LoveSummaryEpisodeIndex = loveSummaryEpisodeIndex;
                    Scene.StoryMap.Move();
                }
            )).Create();
    }
    #endregion

    #region ------------------------ ソーシャル報酬獲得 ------------------------
    /// <summary>
    /// Share reward notice. The title shows the caller's mes as given, without AddBoldTags. The
    /// body passes Message.BargainGetCoinComment directly as the message object, rather than
    /// wrapping its text in a new VFMessage.
    /// </summary>
    public static void CreateFacebookShareCompletePopup(string mes)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 35, 0),
                message: new VFMessage(mes),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, -52, 0),
                message: Message.BargainGetCoinComment,
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 14),
            okButton: null,
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose)).Create();
    }
    /// <summary>
    /// Same layout as the share notice; colours come from SiteSettings.SiteColorMain and
    /// Color.black rather than from hex strings.
    /// </summary>
    public static void CreateFollowCompletePopup(string mes)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 35, 0),
                message: new VFMessage(mes),
                cl: SiteSettings.SiteColorMain,
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, -52, 0),
                message: Message.BargainGetCoinComment,
                cl: Color.black,
                fontSize: 14),
            okButton: null,
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose)).Create();
    }
    #endregion

    #region ------------------------ 確認ポップアップ ------------------------
    /// <summary>
    /// Generic alert with a caution icon at y 82 above the title at 24. The caller picks the OK
    /// sprite. Either callback may be null, in which case that button only closes the panel.
    /// </summary>
    public static void CreateAlertPopup(IVFMessage title, IVFMessage body, IVFSprite spriteYes, Action callbackYes = null, Action callbackNo = null)
    {
        CreatePanel(
            mask: CreateCommonMask(PopUpAtlas.CommonMaskBackground),
            background: CreateCommonBackground(height: 272, width: 400),
            charm: CreateCharmSmallObjectBuilder(),
            title: CreateTitleLabel(
                position: new VFPosition(0, 24, 0),
                message: new VFMessage(StringUtil.AddBoldTags(title.Message)),
                cl: StringUtil.HexToColor(SiteSettings.SiteColor),
                fontSize: 20),
            label: CreateCommonLabel(
                position: new VFPosition(0, -18, 0),
                message: new VFMessage(body.Message),
                cl: StringUtil.HexToColor("#000000"),
                fontSize: 18),
            okButton: CreateCommonOKButton(
                position: new VFPosition(-0, -76, 0),
                message: null,
                action: callbackYes,
                sprite: spriteYes,
                width:240,
                height:58),
            closeButton: CreateCloseButton(
                position: new VFPosition(0, -158, 0),
                sprite: PopUpAtlas.ButtonPopupClose,
                action: callbackNo),
            iconCaution: CreateCautionIcon()).Create();
    }
    #endregion

    #region ------------------------ 動画関連ポップアップ ------------------------

    /// <summary>
    /// Delegates to PopupBuildHelper.CreateCommonClosePopup with two bargain labels instead of
    /// going through CreatePanel.
    /// </summary>
    public static void CreateMovieCompletePopup()
    {
        PopupBuildHelper.CreateCommonClosePopup(CreatePopupLabelBuilderList(), null, PopUpAtlas.CommonMaskBackground);
    }

    #endregion

    #region ------------------------ その他ポップアップ ------------------------
    /// <summary>
    /// Delegates to PopupBuildHelper.CreateCommonOKPopup with one label and the shared OK sprite;
    /// callback may be null.
    /// </summary>
    public static void CreatePurchaseInvalidPopup(Action callback = null)
    {
        PopupBuildHelper.CreateCommonOKPopup(CreatePurchaseInvalidPopupLabelBuilderList(), PopUpAtlas.ButtonPopupOK, callback, PopUpAtlas.CommonMaskBackground);
    }
    #endregion

    #region ------------------------ 共通部品 ------------------------
    /// <summary>
    /// Returns the panel builder without calling Create, so every caller chains .Create(). Charm,
    /// labels, buttons and the icon become children of background, so background must be non-null
    /// whenever any of them is passed; every caller here passes CreateCommonBackground.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder mask, VFGameObjectBuilder background, VFGameObjectBuilder charm = null, VFLabelBuilder title = null, VFLabelBuilder label = null,VFButtonBuilder okButton = null, VFButtonBuilder ngButton = null, VFButtonBuilder otherButton = null, Action callback = null,VFButtonBuilder closeButton = null,VFGameObjectBuilder iconCaution = null,VFLabelBuilder label2 = null)
    {
        // Shared by every button's click handler and the IsDestroy predicate below; it starts true
        // and only goes false.
        var isExist = true;
        Action action = () => isExist = false;
        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CommonPopup
        };
        if (mask != null)
        {
            panelBuilder.Children.Add(mask);
        }
        if (background != null)
        {
            panelBuilder.Children.Add(background);
        }
        if (charm != null)
        {
            background.Children.Add(charm);
        }
        if (title != null)
        {
            background.Children.Add(title);
        }
        if (label != null)
		{
			background.Children.Add(label);
        }
        if (okButton != null)
        {
            // Subscribed after the action that CreateCommonOKButton already added, so that action
            // is registered first and the close flag second.
            okButton.OnClick += action;
            background.Children.Add(okButton);
        }
        if (ngButton != null)
        {
            ngButton.OnClick += action;
            background.Children.Add(ngButton);
        }
        if (otherButton != null)
        {
            otherButton.OnClick += action;
            background.Children.Add(otherButton);
        }
        // callback hangs on the background's AfterDestroy, not on a button, so it fires when the
        // background is torn down.
        if (callback != null)
        {
            background.AfterDestroy += callback;
        }
        if (closeButton != null)
        {
            // The close button gets the same flag setter, so any button in the panel closes it.
            closeButton.OnClick += action;
            background.Children.Add(closeButton);
        }
        if (iconCaution != null)
        {
            background.Children.Add(iconCaution);
        }
        if (label2 != null)
        {
            background.Children.Add(label2);
        }
        // The panel reports itself destroyable once any button has been clicked, because the
        // predicate reads the captured flag.
        panelBuilder.IsDestroy += () => !isExist;
        return panelBuilder;
    }

    /// <summary>
    /// A null sprite leaves the builder's sprite unset. The mask is centred at the origin.
    /// </summary>
    private static VFGameObjectBuilder CreateCommonMask(IVFSprite sprite = null)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask
        };
        if (sprite != null)
        {
            builder.Sprite = sprite;
        }
        builder.LocalPosition = new VFPosition(0, 0, 0);
        // Exceeds the configured base size by 100 in each dimension; a 640 by 1136 base, for
        // example, gives a 740 by 1236 mask.
        builder.Height = VFSettingManager.Config.BaseHeight + 100;
        builder.Width = VFSettingManager.Config.BaseWidth + 100;
        return builder;
    }

    /// <summary>
    /// Uses the small popup sprite at the origin with PopupAnimation; every caller passes height
    /// 272 and width 400.
    /// </summary>
    private static VFGameObjectBuilder CreateCommonBackground(int height, int width)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 0, 0),
            Height = height,
            Width = width,
            Animation = new PopupAnimation()
        };
    }

    /// <summary>
    /// The setup callback sets the widget pivot to Top, so Position places the charm's top edge.
    /// </summary>
    private static VFGameObjectBuilder CreateCharmSmallObjectBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            // GetComponent<UIWidget> is called without a null check, so the created object must
            // carry a UIWidget.
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 95, 0),
            Animation = new CharmLeftAnimation()
        };
    }

    /// <summary>
    /// Same as the small charm but placed at y 240 instead of 95, for a taller background.
    /// </summary>
    private static VFGameObjectBuilder CreateCharmMiddleObjectBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
        {
            var widget = gameObject.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Top;
        })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-146.5f, 240, 0),
            Animation = new CharmLeftAnimation()
        };
    }

    /// <summary>
    /// Labels allow up to 3 lines in a 400 by 200 box. When cl is omitted, FontColor gets
    /// default(Color), whose components are all zero; every caller here passes a colour.
    /// </summary>
    private static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, Color cl = default(Color), int fontSize = 28)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Title,
            Position = position,
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 3,
            FontColor = cl
        };
    }

    /// <summary>
    /// Up to 4 lines. A null cl falls back to the site colour, which is why body labels pass black
    /// explicitly.
    /// </summary>
    private static VFLabelBuilder CreateCommonLabel(VFPosition position, IVFMessage message, Color? cl = null, int fontSize = 20)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Position = position,
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 4,
            FontColor = (cl == null) ? StringUtil.HexToColor(SiteSettings.SiteColor) : (Color)cl
        };
    }

    /// <summary>
    /// Sprite falls back to PopUpAtlas.Back. The action is subscribed here, before CreatePanel adds
    /// its close flag.
    /// </summary>
    private static VFButtonBuilder CreateCommonOKButton(VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.OKButton,
            Sprite = sprite ?? PopUpAtlas.Back,
            Position = position,
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            }
        };
        // Width and height are applied only when above zero; passing 0 or a negative value leaves
        // the builder's own size.
        if (width > 0)
        {
            builder.Width = width;
        }

        if (height > 0)
        {
            builder.Height = height;
        }
        // A null message adds no label child, so the button shows only its sprite; every caller
        // here passes null.
        if (message != null)
        {
            builder.Children.Add(CreateButtonLabel(message));
        }
        if (action != null)
        {
            builder.OnClick += action;
        }
        return builder;
    }

    /// <summary>
    /// Identical to CreateCommonOKButton except for Depth.NGButton.
    /// </summary>
    private static VFButtonBuilder CreateCommonNGButton(VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.NGButton,
            Sprite = sprite ?? PopUpAtlas.Back,
            Position = position,
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            }
        };
        if (width > 0)
        {
            builder.Width = width;
        }

        if (height > 0)
        {
            builder.Height = height;
        }

        if (message != null)
        {
            builder.Children.Add(CreateButtonLabel(message));
        }

        if (action != null)
        {
            builder.OnClick += action;
        }
        return builder;
    }

    /// <summary>
    /// Identical to CreateCommonOKButton except for Depth.OtherButton.
    /// </summary>
    private static VFButtonBuilder CreateCommonOtherButton(VFPosition position, IVFMessage message, Action action = null, IVFSprite sprite = null, int width = 150, int height = 50)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.OtherButton,
            Sprite = sprite ?? PopUpAtlas.Back,
            Position = position,
            SE = ResourceSE.SE_01,
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            }
        };
        if (width > 0)
        {
            builder.Width = width;
        }

        if (height > 0)
        {
            builder.Height = height;
        }

        if (message != null)
        {
            builder.Children.Add(CreateButtonLabel(message));
        }

        if (action != null)
        {
            builder.OnClick += action;
        }
        return builder;
    }

    /// <summary>
    /// Centred on its button in a 300 by 50 box, font 20, at most 2 lines.
    /// </summary>
    private static VFLabelBuilder CreateButtonLabel(IVFMessage message)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.ButtonLabel,
            Height = 50,
            Width = 300,
            Message = message,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 2,
            Position = new VFPosition(0, 0, 0)
        };
    }

    /// <summary>
    /// Differs from the OK button: it plays SE_02, sets no width or height, and has no label.
    /// </summary>
    private static VFButtonBuilder CreateCloseButton(VFPosition position, IVFSprite sprite = null, Action action = null)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = sprite ?? PopUpAtlas.Back,
            Position = position,
            SE = ResourceSE.SE_02,
            AddSetting = gameObject =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            }
        };
        if (action != null)
        {
            builder.OnClick += action;
        }
        return builder;
    }

    /// <summary>
    /// Placed at y 82 on the background, above the alert title.
    /// </summary>
    private static VFGameObjectBuilder CreateCautionIcon()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.IconCaution,
            Sprite = PopUpAtlas.IconCaution,
            Position = new VFPosition(0, 82, 0)
        };
    }
    //-------------------中のコメントだけ置く用
    private static VFLabelBuilder CreateCommonLabel2(VFPosition position, IVFMessage message, Color? cl = null, int fontSize = 18)
    {
        // Matches CreateCommonLabel, including the Depth.Label value and the site-colour fallback,
        // but defaults to font size 18; callers pass it as label2, a second line placed under the
        // title.
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Position = position,
            Message = message,
            Height = 200,
            Width = 400,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 4,
            FontColor = (cl == null) ? StringUtil.HexToColor(SiteSettings.SiteColor) : (Color)cl
        };
    }
    
    /// <summary>
    /// No Height or Width is set, so the sprite's own size applies; the background is offset 30
    /// upward.
    /// </summary>
    private static VFGameObjectBuilder CreateMiddleBackground()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Sprite = PopUpAtlas.BgPopupMiddle,
            LocalPosition = new VFPosition(0, 30, 0),
            Animation = new PopupAnimation()
        };
    }
    
    /// <summary>
    /// Order sets child order: the bold end-of-movie line first, then the coin comment.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreatePopupLabelBuilderList()
	{
	    var builderList = new List<IVFGameObjectBuilder>();
        builderList.Add(CreateBargainMoviePlayEndLabel());
        builderList.Add(CreateBargainGetCoinCommentLabel());
	    return builderList;
	}

    /// <summary>
    /// The "[b]" prefix is NGUI bold markup added by hand rather than through
    /// StringUtil.AddBoldTags. It uses PopupDepth.Label, not this class's Depth, because
    /// PopupBuildHelper lays it out.
    /// </summary>
    private static VFLabelBuilder CreateBargainMoviePlayEndLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, 37, 0),
            Message = new VFMessage("[b]" + Message.BargainMoviePlayEnd.Message),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 22,
            MaxLine = 8,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            SpacingX = -1,
            SpacingY = 15
        };
    }

    /// <summary>
    /// Left-aligned, black, font 14, shifted 8 to the right and placed at y -54 below the movie
    /// line.
    /// </summary>
    private static VFLabelBuilder CreateBargainGetCoinCommentLabel()
        {
            return new VFLabelBuilder
            {
                NameAndDepth = PopupDepth.Label,
                LocalPosition = new VFPosition(8, -54, 0),
                Message = new VFMessage(Message.BargainGetCoinComment.Message),
                Height = 172,
                Width = 306,
                Font = ResourceFont.MainFont,
                FontSize = 14,
                MaxLine = 8,
                Alignment = NGUIText.Alignment.Left,
                FontColor = Color.black,
                SpacingY = 4
            };
        }

    /// <summary>
    /// Holds a single label for the invalid-payment message.
    /// </summary>
    private static IList<IVFGameObjectBuilder> CreatePurchaseInvalidPopupLabelBuilderList()
    {
        var builderList = new List<IVFGameObjectBuilder>();
        builderList.Add(CreatePurchaseInvalidLabel());
        return builderList;
    }

    /// <summary>
    /// Left-aligned black text at y 30, up to 8 lines in a 296 by 172 box, using PopupDepth.Label
    /// like the movie labels.
    /// </summary>
    private static VFLabelBuilder CreatePurchaseInvalidLabel()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, 30, 0),
            Message = new VFMessage(Message.PurchasePaymentInvalid.Message),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 8,
            Alignment = NGUIText.Alignment.Left,
            FontColor = Color.black
        };
    }
    #endregion
}
