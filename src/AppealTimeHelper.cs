/*
 * Runs the client side of a timed question round. GetAppealInfo clears the cached question in
 * SessionManager.AppealTime and requests the next one; its callback validates the reply, stores it
 * and opens either the top panel or the result panel. GetResultOfAppeal clears the cached result
 * and requests the answer outcome; its callback validates it, plays the animation for the chosen
 * option and then builds the result image. Smaller helpers check stamina and coin balances, shrink
 * an icon frame by frame, and show a popup for each stamina exchange status.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class AppealTimeHelper {

    /// <summary>
    /// 成否の時間から戻ったかどうか。
    /// </summary>
    /// <value><c>true</c> if top; otherwise, <c>false</c>.</value>
    public static bool IsTop { get; set; }
    /// <summary>
    /// Coin balance needed for CheckCoinEnough to succeed.
    /// </summary>
    private static int NeededCoinCount { get { return 100; } }
    /// <summary>
    /// Exact number of choices a question reply must carry to pass validation.
    /// </summary>
    private static int NeededChoicesCount { get { return 3; } }
    public static int UseStaminaMultiple { get { return 5; } }

    /// <summary>
    /// スタミナの有無を確認。
    /// スタミナが1以上ならtrue。
    /// </summary>
    public static bool CheckStaminaEnough()
    {
        // Paid and free stamina are summed, so either one alone is enough: 0 + 1 gives true, 0 + 0
        // gives false.
        if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > 0) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// スタミナの上限確認。
    /// スタミナが成否の時間初期スタミナを超えるならtrue。
    /// </summary>
    public static bool CheckStaminaLimitBreak()
    {
        // Strictly greater than: with a maximum of 5, a total of 3 + 2 = 5 gives false and 6 gives
        // true.
        if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > SessionManager.AppealTime.MaxStamina) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// コインの有無を確認
    /// コインが必要枚数以上ならtrue。
    /// </summary>
    public static bool CheckCoinEnough()
    {
        // Inclusive check: 100 coins gives true, 99 gives false.
        if (SessionManager.UserStatus.CoinCount >= NeededCoinCount) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// スタミナのアイコンを縮小させる。
    /// </summary>
    /// <returns>縮小させたスタミナのアイコンのサイズ</returns>
    public static Vector3 ShrinkStaminaOnIcon(Vector3 scale, Action afterShrinkFinished)
    {
        // Shrinks by 10 units per second of frame time, so a scale of 1 at 0.05 s per frame
        // reaches 0 after two calls.
        scale.x = scale.x - Time.deltaTime * 10;
        // Y copies the new x so the icon stays square; z is left as passed in.
        scale.y = scale.x;

        // Once the width reaches or passes zero, the scale is pinned to zero and the callback
        // runs, so the caller must pass a non-null callback.
        if (scale.x <= 0) {
            scale = Vector3.zero;
            afterShrinkFinished();
        }

        return scale;
    }

    /// <summary>
    /// スタミナ回復時に表示するフィーバーアイコンを生成
    /// </summary>
    /// <returns>生成したフィーバーアイコンのビルダー</returns>
    public static IVFGameObjectBuilder CreateFeverIcon(Enum nameAndDepth, VFPosition position, IVFSprite sprite)
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = nameAndDepth,
            Sprite = sprite,
            LocalPosition = position,
        };
    }

    /// <summary>
    /// サーバーから成否の時間のデータ取得
    /// </summary>
    public static void GetAppealInfo(bool isTop)
    {
        // Remembered for the callback, which uses it to choose between the top panel and the
        // result panel.
        IsTop = isTop;

        // Copied before the reset below, because reading it afterwards would always give 0.
        AppealTimeResultBuildHelper.CurrentQuestionType = SessionManager.AppealTime.QuestionType;

        // Clears the cached question so none of its fields are left over if the reply fails
        // validation.
        SessionManager.AppealTime.MissionFlag = false;
        SessionManager.AppealTime.MotedoHurdle = 0;
        SessionManager.AppealTime.QuestionType = 0;
        SessionManager.AppealTime.SwfFileName = null;
        SessionManager.AppealTime.Body = null;
        SessionManager.AppealTime.ChoiceAInfo = null;
        SessionManager.AppealTime.ChoiceBInfo = null;
        SessionManager.AppealTime.ChoiceCInfo = null;

        // The reply is handled asynchronously in AfterGettingNextAppealInfo.
        GetAppealInfoDao dao = new GetAppealInfoDao(AfterGettingNextAppealInfo);
        dao.Execute();
    }

    /// <summary>
    /// サーバーから成否の時間の回答結果のデータ取得
    /// </summary>
    public static void GetResultOfAppeal()
    {
        // Clears the cached outcome before the request, so a rejected reply leaves these fields
        // empty.
        SessionManager.AppealTime.MissionFlag = false;
        SessionManager.AppealTime.SuccessType = 0;
        SessionManager.AppealTime.CharaImageFileName = null;
        SessionManager.AppealTime.CommentFileName = null;
        SessionManager.AppealTime.ReceivedMotedo = 0;
        SessionManager.AppealTime.IconFileName = null;
        SessionManager.AppealTime.RandomCommentBody = null;
        SessionManager.AppealTime.HurdleClearFlag = false;

        // Cancels the pending stamina-recovery local notification before the answer is sent.
        LocalPushHelper.CancelStaminaRecoverPush();

        GetResultOfAppealDao dao = new GetResultOfAppealDao(AfterGettingResultOfAppeal);
        dao.Execute();
    }

    /// <summary>
    /// スタミナ回復後の処理
    /// </summary>
    public static void AfterStaminaRecoverProcess()
    {
        // The header is refreshed first so it shows the new balances whichever popup follows.
        HeaderBuildHelper.Update();

        // The status is an int, compared against the private ExchangeStatus values.
        switch (SessionManager.AppealTime.ExchangeStatus) {
            case (int)ExchangeStatus.CoinShortage:
                //コイン枚数不足
                PopupBuildHelper.CreateCommonOKPopup(Message.CoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                break;
            case (int)ExchangeStatus.Success:
                //成功
                LocalPushHelper.CancelStaminaRecoverPush();
                AppealTimePopupBuildHelper.CreateStaminaRecoveredPopup();
                break;
            case (int)ExchangeStatus.Unnecessary:
                //スタミナの回復は不要
                PopupBuildHelper.CreateCommonOKPopup(Message.StaminaRecoverUnnecessary, null, null, PopUpAtlas.CommonMaskBackground);
                break;
            // Failed and every unrecognised value share one error popup whose callback moves back
            // to the start scene.
            case (int)ExchangeStatus.Failed:
            default:
                //不正な値
                PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () => Scene.Start.Move(), PopUpAtlas.CommonMaskBackground);
                break;
        }
    }

    private static void AfterGettingNextAppealInfo(GetAppealInfoDto nextAppealInfo)
    {
        if (!CheckNextAppealInfoOk(nextAppealInfo)) {
            // On failure the first choice is still stored whenever the reply has at least one,
            // before the error is reported.
            if (nextAppealInfo != null && nextAppealInfo.ChoicesInfoFromWeb != null && nextAppealInfo.ChoicesInfoFromWeb.Count > 0) {
                SessionManager.AppealTime.ChoiceAInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(0);
            }
            ErrorSendHelper.SendErrorMessage("AppealTimeStartInfoError");
            AppealTimePopupBuildHelper.CreateErrorPopup();
            return;
        }

        SessionManager.AppealTime.MissionFlag = nextAppealInfo.MissionFlagFromWeb;
        SessionManager.AppealTime.MotedoHurdle = nextAppealInfo.MotedoHurdleFromWeb;
        SessionManager.AppealTime.QuestionType = nextAppealInfo.QuestionTypeFromWeb;
        SessionManager.AppealTime.SwfFileName = nextAppealInfo.SwfFileNameFromWeb;
        SessionManager.AppealTime.Body = nextAppealInfo.BodyFromWeb;
        // Choices are mapped by position: index 0 goes to A, 1 to B and 2 to C.
        int length = nextAppealInfo.ChoicesInfoFromWeb.Count;
        for (int i = 0; i < length; i++) {
            switch (i) {
                case 0:
                    SessionManager.AppealTime.ChoiceAInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
                    break;
                case 1:
                    SessionManager.AppealTime.ChoiceBInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
                    break;
                case 2:
                    SessionManager.AppealTime.ChoiceCInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
                    break;
                default:
                    PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () => Scene.Start.Move(), PopUpAtlas.CommonMaskBackground);
                    break;
            }
        }

        // Outside the top flow the result panel gets AfterResultPanelCreate, except at the
        // TUTORIAL_TD12 registration step, where no callback is passed.
        if (IsTop) {
            AppealTimeTopBuildHelper.CreateAppealTimeTopPanel().Create();
        } else if (SessionManager.UserStatus.RegStep != UStatusRegStep.TUTORIAL_TD12) {
            AppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create(AfterResultPanelCreate);
        } else {
            AppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create();
        }
    }

    /// <summary>
    /// Accepts a reply only when it is non-null, has a nonzero question type, a non-empty body and
    /// exactly three choices, and every choice has a non-empty body plus nonzero question and
    /// choice ids.
    /// </summary>
    private static bool CheckNextAppealInfoOk(GetAppealInfoDto nextAppealInfo)
    {
        if (nextAppealInfo == null) {
            return false;
        }

        if (nextAppealInfo.QuestionTypeFromWeb == 0 || String.IsNullOrEmpty(nextAppealInfo.BodyFromWeb) || nextAppealInfo.ChoicesInfoFromWeb == null) {
            return false;
        }

        if (nextAppealInfo.ChoicesInfoFromWeb.Count != NeededChoicesCount) {
            return false;
        }

        for (int i = 0; i < nextAppealInfo.ChoicesInfoFromWeb.Count; i++) {
            VFJsonDictionary item = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
            if (item == null) {
                return false;
            }

            // Keys are checked for presence first; the value checks below read with defaults of
            // empty and 0, which the same rules then reject.
            if (!item.ContainsKey(JsonKey.body) ||
                !item.ContainsKey(JsonKey.m_appeal_time_question_id) ||
                !item.ContainsKey(JsonKey.m_appeal_time_choice_id)) {
                return false;
            }

            if (String.IsNullOrEmpty(item.GetString(JsonKey.body, String.Empty)) ||
                item.GetInt(JsonKey.m_appeal_time_question_id, 0) == 0 ||
                item.GetInt(JsonKey.m_appeal_time_choice_id, 0) == 0) {
                return false;
            }
        }

        return true;
    }

    private static void AfterResultPanelCreate(GameObject gameObject)
    {
        // The mission-clear popup appears only when the stored result says the hurdle was cleared.
        if (SessionManager.AppealTime.HurdleClearFlag) {
            MotedoMissionBuildHelper.CreateMotedoMissionClearPopup(true);
        }
    }

    private static void AfterGettingResultOfAppeal(GetResultOfAppealDto result)
    {
        // A rejected result is reported under its own error name and leaves the fields cleared by
        // GetResultOfAppeal.
        if (!CheckResultOfAppealOk(result)) {
            ErrorSendHelper.SendErrorMessage("AppealTimeEndInfoError");
            AppealTimePopupBuildHelper.CreateErrorPopup();
            return;
        }

        SessionManager.AppealTime.MissionFlag = result.MissionFlagFromWeb;
        SessionManager.AppealTime.SuccessType = result.SuccessTypeFromWeb;
        SessionManager.AppealTime.CharaImageFileName = result.CharaImageFileNameFromWeb;
        SessionManager.AppealTime.CommentFileName = result.CommentFileNameFromWeb;
        SessionManager.AppealTime.ReceivedMotedo = result.ReceivedMotedoFromWeb;
        SessionManager.AppealTime.IconFileName = result.IconFileNameFromWeb;
        SessionManager.AppealTime.RandomCommentBody = result.RandomCommentBodyFromWeb;
        SessionManager.AppealTime.HurdleClearFlag = result.HurdleClearFlagFromWeb;

        // The result animation is loaded before a selection animation is played on its controller.
        AppealTimeAnimationBuildHelper.LoadResultAnimation();

        // The stored choice is matched against the Choice values 0 to 2; anything else opens an
        // alert that returns to the start scene.
        switch (SessionManager.AppealTime.Choice) {
            case (int)AppealTimeHelper.Choice.A:
                AppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceA();
                break;
            case (int)AppealTimeHelper.Choice.B:
                AppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceB();
                break;
            case (int)AppealTimeHelper.Choice.C:
                AppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceC();
                break;
            default:
                PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () => Scene.Start.Move(), PopUpAtlas.CommonMaskBackground);
                break;
        }

        // The result image panel is built after the animation has started.
        AppealTimeImageBuildHelper.Create();

        return;
    }

    private static bool CheckResultOfAppealOk(GetResultOfAppealDto result)
    {
        if (result == null) {
            return false;
        }

        // Success type and received amount must be nonzero, and the comment file, icon file and
        // random comment must be non-empty; the character image name is not checked here.
        if (result.SuccessTypeFromWeb == 0 || String.IsNullOrEmpty(result.CommentFileNameFromWeb) || result.ReceivedMotedoFromWeb == 0 || String.IsNullOrEmpty(result.IconFileNameFromWeb) || String.IsNullOrEmpty(result.RandomCommentBodyFromWeb)) {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Values match the int held in SessionManager.AppealTime.Choice.
    /// </summary>
    public enum Choice
    {
        A = 0,
        B = 1,
        C = 2,
    }

    /// <summary>
    /// Special questions always show the character image in the result panel.
    /// </summary>
    public enum QuestionType
    {
        Normal = 1,
        Special = 2,
    }

    public enum SuccessType
    {
        Good = 1,
        Excellent = 2,
    }

    /// <summary>
    /// スタミナの交換結果
    /// </summary>
    private enum ExchangeStatus
    {
        CoinShortage = 0,//[0] コイン枚数不足
        Success = 1,//[1] 成功
        Unnecessary = 2,//[2] スタミナの回復は不要
        Failed = 99,//[99] スタミナ回復は失敗
    }

    /// <summary>
    /// Keys each choice dictionary must contain with non-empty or nonzero values.
    /// </summary>
    public enum JsonKey
    {
        body = 0,
        m_appeal_time_question_id = 1,
        m_appeal_time_choice_id = 2,
    }
}
