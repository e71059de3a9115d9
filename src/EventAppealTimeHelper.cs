/*
 * Runs one round of the event quiz: it checks stamina and coins, builds fever icon badges, and
 * makes two server round-trips that share state through SessionManager.EventAppealTime and the
 * static IsEventTop. GetEventAppealInfo clears the question fields and starts a fetch. Its
 * callback checks the response, copies it into the session and then builds either the top panel or
 * the result panel. GetResultOfEventAppeal clears the result fields and fetches the outcome. Its
 * callback stores the outcome, plays the selected choice's animation and builds the image panel.
 * AfterEventStaminaRecoverProcess maps the stamina exchange status to a popup.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class EventAppealTimeHelper
{
    /// <summary>
    /// Set by GetEventAppealInfo and read later in its callback to pick the panel to build. It is a
    /// single static, so a second call made before the first response arrives changes which panel
    /// that first response builds.
    /// </summary>
    public static bool IsEventTop { get; set; }

    /// <summary>
    /// Coin threshold for CheckEventCoinEnough. The comparison is &gt;=, so exactly 100 coins
    /// passes and 99 does not.
    /// </summary>
    private static int EventNeededCoinCount { get { return 100; } }
    /// <summary>
    /// Exact number of choices a question response must carry. CheckNextEventAppealInfoOk rejects
    /// any other count, including 3 or 5.
    /// </summary>
    private static int EventNeededChoicesCount { get { return 4; } }

    public enum EventQuestionType
    {
        Normal = 1,
        Special = 2,
        TreasureBox = 3,
    }

    /// <summary>
    /// These values serve both as indexes into EventChoicesInfoFromWeb and as the codes compared
    /// with SessionManager.EventAppealTime.EventChoice.
    /// </summary>
    public enum EventChoice
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
    }

    public enum EventSuccessType
    {
        Good = 1,
        Excellent = 2
    }

    /// <summary>
    /// Keys looked up in each choice dictionary of the question response by
    /// CheckNextEventAppealInfoOk.
    /// </summary>
    public enum JsonKey
    {
        event_body,
        m_event_appeal_time_question_id,
        m_event_appeal_time_choice_id,
    }

    /// <summary>
    /// Fever multipliers. The result callback shows the fever time label only when the result's
    /// rate is one of these values, so 3 or 5 shows the label and 0 or 1 does not.
    /// </summary>
    public enum EventFeverRate
    {
        FeverThreeTimes = 3,
        FeverFiveTimes = 5
    }

    /// <summary>
    /// Codes read from SessionManager.AppealTime.ExchangeStatus in AfterEventStaminaRecoverProcess.
    /// Failed (99) and any value not listed here share the error branch.
    /// </summary>
    private enum EventExchangeStatus
    {
        CoinShortage = 0,
        Success = 1,
        Unnecessary = 2,
        Failed = 99
    }

    #region BusinessCheck
    /// <summary>
    /// Paid and free stamina are summed, so 0 paid plus 1 free still counts as enough. Only a total
    /// of 0 or less returns false.
    /// </summary>
    public static bool CheckEventStaminaEnough()
    {
        if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// True only when the summed stamina strictly exceeds EventMaxStamina. A total equal to the
    /// maximum is not a limit break.
    /// </summary>
    public static bool CheckEventStaminaLimitBreak()
    {
        if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > SessionManager.EventAppealTime.EventMaxStamina)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static bool CheckEventCoinEnough()
    {
        if (SessionManager.UserStatus.CoinCount >= EventNeededCoinCount)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion

    #region Create
    /// <summary>
    /// Lowers x by ten units per second of frame time and copies x into y, so the icon stays square
    /// while z is left alone. For example, x = 1 with deltaTime 0.02 gives 0.8. Once x reaches zero
    /// or below, the scale snaps to zero and the callback runs. Calling it again with a zero scale
    /// drives x negative, snaps it again and runs the callback again.
    /// </summary>
    public static Vector3 ShrinkEventStaminaOnIcon(Vector3 scale, Action afterShrinkFinished)
    {
        scale.x -= Time.deltaTime * 10;
        scale.y = scale.x;

        if (scale.x <= 0f)
        {
            scale = Vector3.zero;
            afterShrinkFinished();
        }

        return scale;
    }

    /// <summary>
    /// Builds the "on" badge, which shows FeverIcon1 with no effect attached.
    /// </summary>
    public static IVFGameObjectBuilder CreateEventFeverIconBadgeOn(Enum nameAndDepth, VFPosition position)
    {
        var eventIconBadgeObject = new VFGameObjectBuilder
        {
            NameAndDepth = nameAndDepth,
            Sprite = EventAppealTimeAtlas.EventAppealTimeFeverIcon1,
            LocalPosition = position
        };

        return eventIconBadgeObject;
    }

    /// <summary>
    /// Builds the "off" badge, which shows FeverIcon2 and gains a TweenAlpha in its setup callback.
    /// </summary>
    public static IVFGameObjectBuilder CreateEventFeverIconBadgeOff(Enum nameAndDepth, VFPosition position)
    {
        var eventIconBadgeObject = new VFGameObjectBuilder
        {
            NameAndDepth = nameAndDepth,
            Sprite = EventAppealTimeAtlas.EventAppealTimeFeverIcon2,
            LocalPosition = position,
            AddSetting = (GameObject gameObject) =>
                {
                    var effect = gameObject.AddComponent<TweenAlpha>();
                    effect.duration =　0.8f;
                    effect.from = 1f;
                    effect.to = 0f;
                    // PingPong fades alpha from 1 to 0 over 0.8 seconds and back again repeatedly,
                    // so the badge blinks.
                    effect.style = UITweener.Style.PingPong;
                }
        };

        return eventIconBadgeObject;
    }
    #endregion

    #region GetEventAppealInfo
    /// <summary>
    /// Records which panel to build afterwards, then clears the question fields. Without the clear,
    /// a rejected response would leave the previous question's body and choices in the session. The
    /// fetched result continues in AfterGettingNextEventAppealInfo.
    /// </summary>
    public static void GetEventAppealInfo(bool isEventTop)
    {
        IsEventTop = isEventTop;
        // Must run before EventQuestionType is zeroed below. It keeps the type of the question
        // just answered available to the result panel.
        EventAppealTimeResultBuildHelper.CurrentQuestionType = SessionManager.EventAppealTime.EventQuestionType;

        SessionManager.EventAppealTime.EventMissionFlag = false;
        SessionManager.EventAppealTime.EventMotedoHurdle = 0;
        SessionManager.EventAppealTime.EventQuestionType = 0;
        SessionManager.EventAppealTime.EventSwfFileName = null;
        SessionManager.EventAppealTime.EventBody = null;
        SessionManager.EventAppealTime.EventChoiceAInfo = null;
        SessionManager.EventAppealTime.EventChoiceBInfo = null;
        SessionManager.EventAppealTime.EventChoiceCInfo = null;
        SessionManager.EventAppealTime.EventChoiceDInfo = null;

        GetEventAppealInfoDao dao = new GetEventAppealInfoDao(
            (nextEventAppealInfoFromWeb) =>
            {
                AfterGettingNextEventAppealInfo(nextEventAppealInfoFromWeb);
            }
        );

        dao.Execute();
    }

    /// <summary>
    /// If the check fails, choice 0 is still stored in slot A when the list exists, an error is
    /// reported and the error popup is shown, and no panel is built. Otherwise the response fields
    /// are copied into the session, the choices are spread into slots A to D, and the panel is
    /// built.
    /// </summary>
    private static void AfterGettingNextEventAppealInfo(GetEventAppealInfoDto nextEventAppealInfo)
    {
        if (!CheckNextEventAppealInfoOk(nextEventAppealInfo))
        {
            /// 暫定的に選択肢Aにデータを送る
            if (nextEventAppealInfo != null && nextEventAppealInfo.EventChoicesInfoFromWeb != null)
            {
                SessionManager.EventAppealTime.EventChoiceAInfo = nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(0);
            }
            ErrorSendHelper.SendErrorMessage("EventAppealTimeStartInfoError");
            EventAppealTimePopupBuildHelper.CreateEventErrorPopup();
            return;
        }

        SessionManager.EventAppealTime.EventMissionFlag = nextEventAppealInfo.EventMissionFlagFromWeb;
        SessionManager.EventAppealTime.EventMotedoHurdle = nextEventAppealInfo.EventMotedoHurdleFromWeb;
        SessionManager.EventAppealTime.EventQuestionType = nextEventAppealInfo.EventQuestionTypeFromWeb;
        SessionManager.EventAppealTime.EventSwfFileName = nextEventAppealInfo.EventSwfFileNameFromWeb;
        SessionManager.EventAppealTime.EventBody = nextEventAppealInfo.EventBodyFromWeb;
        SessionManager.EventAppealTime.EventGenreFileName = nextEventAppealInfo.EventGenreFileNameFromWeb;
        SessionManager.EventAppealTime.EventItemInfo = nextEventAppealInfo.EventItemsInfoFromWeb;
        SessionManager.EventAppealTime.TutorialFlag = nextEventAppealInfo.TutorialFlagFromWeb;
        SessionManager.EventAppealTime.ItemFeverRateTop = nextEventAppealInfo.ItemFeverRate;
        SessionManager.EventAppealTime.ItemFeverLeftTopTime = nextEventAppealInfo.ItemFeverLeftTime;
        SessionManager.EventAppealTime.EventEntryFeverStartFlag = nextEventAppealInfo.IsEventEntryFever;

        // The check has already required exactly four choices, so on this path the index runs 0 to
        // 3 and the default branch is not reached.
        int choicesCount = nextEventAppealInfo.EventChoicesInfoFromWeb.Count;
        for (int eventChoiceIndex = 0; eventChoiceIndex < choicesCount; eventChoiceIndex++)
        {
            switch (eventChoiceIndex)
            {
                case (int)EventChoice.A:
                    SessionManager.EventAppealTime.EventChoiceAInfo = nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(eventChoiceIndex);
                    break;
                case (int)EventChoice.B:
                    SessionManager.EventAppealTime.EventChoiceBInfo = nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(eventChoiceIndex);
                    break;
                case (int)EventChoice.C:
                    SessionManager.EventAppealTime.EventChoiceCInfo = nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(eventChoiceIndex);
                    break;
                case (int)EventChoice.D:
                    SessionManager.EventAppealTime.EventChoiceDInfo = nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(eventChoiceIndex);
                    break;
                default:
                    PopupBuildHelper.CreateCommonAlertPopup(
                        Message.ConnectErrorAndBackToTop,
                        () =>
                            {
                                Scene.Start.Move();
                            },
                    PopUpAtlas.CommonMaskBackground);
                    break;
            }
        }

        // IsEventTop still holds the value passed to GetEventAppealInfo, unless another call has
        // replaced it in the meantime.
        if (IsEventTop)
        {
            var eventTopPanel = EventAppealTimeTopBuildHelper.CreateEventAppealTimeTopPanel();
            eventTopPanel.Create();
        }
        else
        {
            var resultPanel = EventAppealTimeResultBuildHelper.CreateEventAppealTimeResultPanel();
            // AfterEventResultPanelCreate is passed as the creation callback so that the
            // mission-clear popup can follow the panel.
            resultPanel.Create(AfterEventResultPanelCreate);
        }
    }

    /// <summary>
    /// A response passes only if it is non-null, has a non-zero question type, a non-empty body and
    /// a choices list of exactly four entries. Each entry must also hold all three JsonKey keys
    /// with a non-empty body and non-zero ids. A single choice whose question id is 0 rejects the
    /// whole response.
    /// </summary>
    private static bool CheckNextEventAppealInfoOk(GetEventAppealInfoDto nextEventAppealInfo)
    {
        if (nextEventAppealInfo == null)
        {
            return false;
        }

        if (nextEventAppealInfo.EventQuestionTypeFromWeb == 0 ||
            string.IsNullOrEmpty(nextEventAppealInfo.EventBodyFromWeb) ||
            nextEventAppealInfo.EventChoicesInfoFromWeb == null)
        {
            return false;
        }

        if (nextEventAppealInfo.EventChoicesInfoFromWeb.Count != EventNeededChoicesCount)
        {
            return false;
        }

        for (int i = 0; i < nextEventAppealInfo.EventChoicesInfoFromWeb.Count; i++)
        {
            var choiceInfo = nextEventAppealInfo.EventChoicesInfoFromWeb.GetJsonDic(i);

            if (choiceInfo == null)
            {
                return false;
            }

            if (!choiceInfo.ContainsKey(EventAppealTimeHelper.JsonKey.event_body) ||
                !choiceInfo.ContainsKey(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id) ||
                !choiceInfo.ContainsKey(EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id))
            {
                return false;
            }

            // With defaults of empty and 0, a key that is present but holds an empty or zero value
            // fails in the same way as a missing key.
            if (string.IsNullOrEmpty(choiceInfo.GetString(EventAppealTimeHelper.JsonKey.event_body, string.Empty)) ||
                (choiceInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0) == 0) ||
                (choiceInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id, 0) == 0))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Shows the mission-clear popup only when the session's hurdle flag is true. That flag is set
    /// by the result fetch and cleared at the start of each result request.
    /// </summary>
    private static void AfterEventResultPanelCreate(GameObject gameObject)
    {
        if (SessionManager.EventAppealTime.EventHurdleClearFlag)
        {
            EventMotedoMissionBuildHelper.CreateEventMotedoMissionClearPopup(true);
        }
    }
    #endregion

    #region GetResultOfEventAppeal
    /// <summary>
    /// Clears the previous result fields, cancels the stamina-recovery local push, then fetches the
    /// result. The response is handled by AfterGettingResultOfEventAppeal.
    /// </summary>
    public static void GetResultOfEventAppeal()
    {
        SessionManager.EventAppealTime.EventMissionFlag = false;
        SessionManager.EventAppealTime.EventSuccessType = 0;
        SessionManager.EventAppealTime.EventCharaImageFileName = null;
        SessionManager.EventAppealTime.EventCommentFileName = null;
        SessionManager.EventAppealTime.EventReceivedMotedo = 0;
        SessionManager.EventAppealTime.EventIconFileName = null;
        SessionManager.EventAppealTime.EventRandomCommentBody = null;
        SessionManager.EventAppealTime.EventHurdleClearFlag = false;
        SessionManager.EventAppealTime.EventRanking = 0;

        LocalPushHelper.CancelStaminaRecoverPush();

        GetResultOfEventAppealDao dao = new GetResultOfEventAppealDao(
            (resultOfEventAppeal) =>
            {
                AfterGettingResultOfEventAppeal(resultOfEventAppeal);
            }
        );

        dao.Execute();
    }

    /// <summary>
    /// On a failed check, reports an error and shows the error popup, and plays nothing. Otherwise
    /// stores the result, may show the fever label, plays the choice animation and then builds the
    /// image panel.
    /// </summary>
    private static void AfterGettingResultOfEventAppeal(GetResultOfEventAppealDto result)
    {
        if (!CheckResultOfEventAppealOk(result))
        {
            ErrorSendHelper.SendErrorMessage("EventAppealTimeEndInfoError");
            EventAppealTimePopupBuildHelper.CreateEventErrorPopup();
            return;
        }

        SessionManager.EventAppealTime.EventMissionFlag = result.EventMissionFlagFromWeb;
        SessionManager.EventAppealTime.EventSuccessType = result.EventSuccessTypeFromWeb;
        SessionManager.EventAppealTime.EventCharaImageFileName = result.EventCharaImageFileNameFromWeb;
        SessionManager.EventAppealTime.EventCommentFileName = result.EventCommentFileNameFromWeb;
        SessionManager.EventAppealTime.EventReceivedMotedo = result.EventReceivedMotedoFromWeb;
        SessionManager.EventAppealTime.EventIconFileName = result.EventIconFileNameFromWeb;
        SessionManager.EventAppealTime.EventRandomCommentBody = result.EventRandomCommentBodyFromWeb;
        SessionManager.EventAppealTime.EventHurdleClearFlag = result.EventHurdleClearFlagFromWeb;
        SessionManager.EventAppealTime.EventRanking = result.EventRankingFromWeb;
        SessionManager.EventAppealTime.ItemFeverRateResult = result.ItemFeverRate;
        SessionManager.EventAppealTime.ItemFeverLeftResultTime = result.ItemFeverLeftTime;
        SessionManager.EventAppealTime.IsDisplayEventRank = result.IsDisplayEventRank;

        // The label is built only when the stored rate equals a defined EventFeverRate value, that
        // is 3 or 5.
        if (Enum.IsDefined(typeof(EventFeverRate), SessionManager.EventAppealTime.ItemFeverRateResult))
        {
            EventAppealTimeResultBuildHelper.CreateCurrentItemFeverLeftTimeLabelBuilder().Create();
        }

        // Loads the result animation first, because the switch below plays a clip on its
        // SelectionAnimationController.
        EventAppealTimeAnimationBuildHelper.LoadResultAnimation();

        // An unmatched choice code shows a connection error popup that returns to the Start scene.
        // The image panel is still built after that popup.
        switch (SessionManager.EventAppealTime.EventChoice)
        {
            case (int)EventChoice.A:
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceA();
                break;
            case (int)EventChoice.B:
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceB();
                break;
            case (int)EventChoice.C:
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceC();
                break;
            case (int)EventChoice.D:
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceD();
                break;
            default:
                PopupBuildHelper.CreateCommonAlertPopup(
                    Message.ConnectErrorAndBackToTop,
                    () =>
                        {
                            Scene.Start.Move();
                        },
                PopUpAtlas.CommonMaskBackground);
                break;
        }

        EventAppealTimeImageBuildHelper.Create();
    }

    /// <summary>
    /// A result passes when it is non-null, its success type and received motedo are non-zero, and
    /// its comment file, icon file and random comment strings are non-empty.
    /// </summary>
    private static bool CheckResultOfEventAppealOk(GetResultOfEventAppealDto result)
    {
        if (result == null)
        {
            return false;
        }

        if (result.EventSuccessTypeFromWeb == 0 ||
            string.IsNullOrEmpty(result.EventCommentFileNameFromWeb) ||
            result.EventReceivedMotedoFromWeb == 0 ||
            string.IsNullOrEmpty(result.EventIconFileNameFromWeb) ||
            string.IsNullOrEmpty(result.EventRandomCommentBodyFromWeb))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Refreshes the header first so it reflects the exchange, then shows one popup chosen by the
    /// status. Only Success also cancels the stamina-recovery push.
    /// </summary>
    public static void AfterEventStaminaRecoverProcess()
    {
        HeaderBuildHelper.Update();

        switch (SessionManager.AppealTime.ExchangeStatus)
        {
            case (int)EventExchangeStatus.CoinShortage:
                PopupBuildHelper.CreateCommonOKPopup(Message.CoinShortage, mask: PopUpAtlas.CommonMaskBackground);
                break;
            case (int)EventExchangeStatus.Success:
                LocalPushHelper.CancelStaminaRecoverPush();
                EventAppealTimePopupBuildHelper.CreateEventStaminaRecoveredPopup();
                break;
            case (int)EventExchangeStatus.Unnecessary:
                PopupBuildHelper.CreateCommonOKPopup(Message.StaminaRecoverUnnecessary, mask: PopUpAtlas.CommonMaskBackground);
                break;
            case (int)EventExchangeStatus.Failed:
            default:
                PopupBuildHelper.CreateCommonOKPopup(
                    Message.ConnectErrorAndBackToTop,
                    null,
                    () =>
                        {
                            Scene.Start.Move();
                        },
                    PopUpAtlas.CommonMaskBackground);
                break;
        }
    }
    #endregion
}
