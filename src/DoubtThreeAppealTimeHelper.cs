/*
 * Static flow and data for the doubt-three appeal screen: stamina and coin checks, a shrink
 * animation step, and the two server requests. GetAppealInfo clears the question fields in
 * SessionManager.DoubtThreeAppealTime and runs a DAO. Its callback validates the response and then
 * either shows an error popup or stores the data and builds the top or result panel.
 * GetResultOfAppeal does the same for the result, then loads the result animation, plays the
 * animation for the stored choice, and builds the result image. AfterStaminaRecoverProcess maps
 * the exchange status code to a popup.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 疑念３の想い時シーンで使用する、プロパティ値などのデータ
/// </summary>
public class DoubtThreeAppealTimeHelper
{
    /// <summary>
    /// These values are compared against the int in SessionManager.AppealTime.ExchangeStatus, so
    /// the numbers must match what the server returns.
    /// </summary>
    private enum ExchangeStatus
    {
        CoinShortage = 0,
        Success = 1,
        Unnecessary = 2,
        Failed = 99,
    }

    /// <summary>
    /// These members are passed as keys to ContainsKey, GetString and GetInt when each choice
    /// dictionary is validated.
    /// </summary>
    public enum JsonKey
    {
        body,
        m_doubt3_appeal_time_question_id,
        m_doubt3_appeal_time_choice_id,
    }

    /// <summary>
    /// Compared against the int QuestionType. A value of 0 means it was cleared and is rejected by
    /// CheckNextAppealInfoOk.
    /// </summary>
    public enum QuestionType
    {
        Normal = 1,
        Special = 2
    }

    public enum SuccessType
    {
        Good = 1,
        Excellent = 2
    }

    /// <summary>
    /// Matched against SessionManager.DoubtThreeAppealTime.Choice as 0, 1 and 2.
    /// </summary>
    public enum Choice
    {
        A,
        B,
        C
    }

    /// <summary>
    /// トップ画面遷移用
    /// </summary>
    public static bool IsTop { get; set; }

    // 次へボタン無効化用
    private static int NeededCoinCount
    {
        // CheckCoinEnough is true at exactly 100 coins.
        get { return 100; }
    }

    // 選択肢の必要数
    private static int NeededChoicesCount
    {
        // A response must carry exactly this many choices to pass validation.
        get { return 3; }
    }

    /// <summary>
    /// スタミナ回復にかかるコインの枚数
    /// </summary>
    public static int UseStaminaMultiple
    {
        get { return 5; }
    }

    /// <summary>
    /// スタミナを持ってるかチェック
    /// </summary>
    public static bool CheckStaminaEnough()
    {
        // Regular and free stamina are summed, so one point of either is enough; for example, 0 +
        // 1 returns true.
        if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// スタミナ上限値を超えているかどうか
    /// </summary>
    public static bool CheckStaminaLimitBreak()
    {
        // This is a strict comparison: a total equal to MaxStamina returns false.
        if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > SessionManager.DoubtThreeAppealTime.MaxStamina)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 使用に十分なコインあるかチェック
    /// </summary>
    public static bool CheckCoinEnough()
    {
        if (SessionManager.UserStatus.CoinCount >= NeededCoinCount)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// ポップアップ表示用のシュリンクアニメ
    /// </summary>
    public static Vector3 ShrinkStaminaOnIcon(Vector3 scale, System.Action afterShrinkFinished)
    {
        // Width shrinks by 10 units per second and height follows it. For example, from 1.0 at
        // about 0.0167 s per frame, x drops about 0.167 per frame and reaches 0 in about six
        // frames.
        scale.x -= Time.deltaTime * 10f;
        scale.y = scale.x;

        // On the call where x reaches 0 or below, the whole vector, including z, is set to zero
        // and the callback runs. A null callback would throw here.
        if (scale.x <= 0.0f)
        {
            scale = Vector3.zero;
            afterShrinkFinished.Invoke();       // シュリンク終了したら
        }
        return scale;
    }

    /// <summary>
    /// フィーバー解放演出
    /// </summary>
    public static IVFGameObjectBuilder CreateFeverIcon(System.Enum nameAndDepth, VFPosition position, IVFSprite sprite)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = nameAndDepth,
            Sprite = sprite,
            LocalPosition = position
        };
    }

    /// <summary>
    /// 次の想いの情報を取得する
    /// </summary>
    /// <param name="isTop">TOP画面からかどうかのフラグ trueがTOP用</param>
    public static void GetAppealInfo(bool isTop)
    {
        DoubtThreeAppealTimeHelper.IsTop = isTop;
        // The previous question type is saved for the result panel before the session value is
        // cleared below.
        DoubtThreeAppealTimeResultBuildHelper.CurrentQuestionType = SessionManager.DoubtThreeAppealTime.QuestionType;
        // APIからデータ取得
        SessionManager.DoubtThreeAppealTime.MissionFlag = false;
        // These fields are cleared before the request, so a rejected response leaves them empty
        // except for ChoiceAInfo, which the failure path may fill.
        SessionManager.DoubtThreeAppealTime.MotedoHurdle = 0;
        SessionManager.DoubtThreeAppealTime.QuestionType = 0;
        SessionManager.DoubtThreeAppealTime.SwfFileName = null;
        SessionManager.DoubtThreeAppealTime.Body = null;
        SessionManager.DoubtThreeAppealTime.ChoiceAInfo = null;
        SessionManager.DoubtThreeAppealTime.ChoiceBInfo = null;
        SessionManager.DoubtThreeAppealTime.ChoiceCInfo = null;

        DoubtThreeGetAppealInfoDao dao = new DoubtThreeGetAppealInfoDao(AfterGettingNextAppealInfo);
        dao.Execute();
    }

    /// <summary> 今回の想いの結果を取得する </summary>
    public static void GetResultOfAppeal()
    {
        // APIからデータ取得
        SessionManager.DoubtThreeAppealTime.MissionFlag = false;
        SessionManager.DoubtThreeAppealTime.SuccessType = 0;
        SessionManager.DoubtThreeAppealTime.CharaImageFileName = null;
        SessionManager.DoubtThreeAppealTime.CommentFileName = null;
        SessionManager.DoubtThreeAppealTime.ReceivedMotedo = 0;
        SessionManager.DoubtThreeAppealTime.IconFileName = null;
        SessionManager.DoubtThreeAppealTime.RandomCommentBody = null;
        SessionManager.DoubtThreeAppealTime.HurdleClearFlag = false;

        // Any pending stamina-recovery notification is cancelled before the result is requested.
        LocalPushHelper.CancelStaminaRecoverPush();

        DoubtThreeGetResultOfAppealDao dao = new DoubtThreeGetResultOfAppealDao(AfterGettingResultOfAppeal);
        dao.Execute();
    }

    /// <summary> スタミナ回復後の処理 </summary>
    public static void AfterStaminaRecoverProcess()
    {
        // ヘッダーのスタミナ・コイン情報を再取得（最新情報に更新する）
        HeaderBuildHelper.Update();

        // This reads the AppealTime session's status, not DoubtThreeAppealTime's.
        switch (SessionManager.AppealTime.ExchangeStatus)
        {
            case (int)ExchangeStatus.CoinShortage:
                // コイン不足
                PopupBuildHelper.CreateCommonOKPopup(Message.CoinShortage, null, null, PopUpAtlas.CommonMaskBackground);
                break;
            case (int)ExchangeStatus.Success:
                // 成功
                LocalPushHelper.CancelStaminaRecoverPush();
                DoubtThreeAppealTimePopupBuildHelper.CreateStaminaRecoveredPopup();
                break;
            case (int)ExchangeStatus.Unnecessary:
                // 回復不要
                PopupBuildHelper.CreateCommonOKPopup(Message.StaminaRecoverUnnecessary, null, null, PopUpAtlas.CommonMaskBackground);
                break;
            // An explicit failure and any unlisted code both show the connection error popup, and
            // OK moves to the start scene.
            case (int)ExchangeStatus.Failed:
            default:
                // 失敗（ステータスを重大エラー扱いにしているので、モテ丼TOPに戻す）
                PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () =>
                {
                    Scene.Start.Move();
                }, PopUpAtlas.CommonMaskBackground);
                break;
        }
    }

    private static void AfterGettingNextAppealInfo(DoubtThreeGetAppealInfoDto nextAppealInfo)
    {
        // 想いの情報を格納
        if (CheckNextAppealInfoOk(nextAppealInfo) == false)
        {
            // データ不正
            if (nextAppealInfo != null && nextAppealInfo.ChoicesInfoFromWeb != null)
            {
                // On invalid data, the first choice dictionary is still stored if the list exists,
                // then an error tag is sent and the error popup is shown.
                SessionManager.DoubtThreeAppealTime.ChoiceAInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(0);
            }
            ErrorSendHelper.SendErrorMessage("AppealTimeStartInfoError");
            DoubtThreeAppealTimePopupBuildHelper.CreateErrorPopup();
            return;
        }

        SessionManager.DoubtThreeAppealTime.MissionFlag = nextAppealInfo.MissionFlagFromWeb;
        SessionManager.DoubtThreeAppealTime.MotedoHurdle = nextAppealInfo.MotedoHurdleFromWeb;
        SessionManager.DoubtThreeAppealTime.QuestionType = nextAppealInfo.QuestionTypeFromWeb;
        SessionManager.DoubtThreeAppealTime.SwfFileName = nextAppealInfo.SwfFileNameFromWeb;
        SessionManager.DoubtThreeAppealTime.Body = nextAppealInfo.BodyFromWeb;
        // Index 0 goes to choice A, 1 to B and 2 to C. Validation has already required exactly
        // three entries.
        for (int i = 0, count = nextAppealInfo.ChoicesInfoFromWeb.Count; i < count; i++)
        {
            switch (i)
            {
                case 0: // 選択肢A
                    SessionManager.DoubtThreeAppealTime.ChoiceAInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
                    break;
                case 1: // 選択肢B
                    SessionManager.DoubtThreeAppealTime.ChoiceBInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
                    break;
                case 2: // 選択肢C
                    SessionManager.DoubtThreeAppealTime.ChoiceCInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
                    break;
                default:
                    PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () =>
                    {
                        Scene.Start.Move();
                    }, PopUpAtlas.CommonMaskBackground);
                    break;
            }
        }

        // There are three outcomes: the top panel, the result panel with the mission-clear check,
        // or, at tutorial step TD12, the result panel without that callback.
        if (IsTop == true)
        {
            DoubtThreeAppealTimeTopBuildHelper.CreateAppealTimeTopPanel().Create();
        }
        else if (SessionManager.UserStatus.RegStep != UStatusRegStep.TUTORIAL_TD12)
        {
            DoubtThreeAppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create(AfterResultPanelCreate);
        }
        else
        {
            // トップ遷移が発生していないチュートリアルの場合
            DoubtThreeAppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create();
        }
        
    }

    private static bool CheckNextAppealInfoOk(DoubtThreeGetAppealInfoDto nextAppealInfo)
    {
        if (nextAppealInfo == null)
        {
            return false;
        }

        // A question type of 0, an empty body or a missing choice list rejects the whole response.
        if (nextAppealInfo.QuestionTypeFromWeb == 0 ||
            string.IsNullOrEmpty(nextAppealInfo.BodyFromWeb) ||
            nextAppealInfo.ChoicesInfoFromWeb == null)
        {
            return false;
        }

        if (nextAppealInfo.ChoicesInfoFromWeb.Count != NeededChoicesCount)
        {
            return false;
        }

        for (int i = 0; i < nextAppealInfo.ChoicesInfoFromWeb.Count; i++)
        {
            VFJsonDictionary eachChoice = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
            if (eachChoice == null)
            {
                return false;
            }
            // Each choice needs all three keys, a non-empty body and non-zero question and choice
            // ids. For example, a choice id of 0 fails even if the key exists.
            if (eachChoice.ContainsKey(JsonKey.body) == false ||
                eachChoice.ContainsKey(JsonKey.m_doubt3_appeal_time_question_id) == false ||
                eachChoice.ContainsKey(JsonKey.m_doubt3_appeal_time_choice_id) == false)
            {
                return false;
            }
            if (string.IsNullOrEmpty(eachChoice.GetString(JsonKey.body)) ||
                eachChoice.GetInt(JsonKey.m_doubt3_appeal_time_question_id) == 0 ||
                eachChoice.GetInt(JsonKey.m_doubt3_appeal_time_choice_id) == 0)
            {
                return false;
            }
        }
        return true;
    }
    private static void AfterResultPanelCreate(GameObject gameObject)
    {
        // HurdleClearFlag was stored by the preceding result fetch, so the popup reflects the last
        // answer.
        if (SessionManager.DoubtThreeAppealTime.HurdleClearFlag == true)
        {
            MotedoMissionBuildHelper.CreateMotedoMissionClearPopup(true);
        }
    }

    private static void AfterGettingResultOfAppeal(DoubtThreeGetResultOfAppealDto result)
    {
        // 結果の想いの情報を格納
        if (CheckResultOfAppealOk(result) == false)
        {
            ErrorSendHelper.SendErrorMessage("AppealTimeEndInfoError");
            DoubtThreeAppealTimePopupBuildHelper.CreateErrorPopup();
            return;
        }

        SessionManager.DoubtThreeAppealTime.MissionFlag = result.MissionFlagFromWeb;
        SessionManager.DoubtThreeAppealTime.SuccessType = result.SuccessTypeFromWeb;
        SessionManager.DoubtThreeAppealTime.CharaImageFileName = result.CharaImageFileNameFromWeb;
        SessionManager.DoubtThreeAppealTime.CommentFileName = result.CommentFileNameFromWeb;
        SessionManager.DoubtThreeAppealTime.ReceivedMotedo = result.ReceivedMotedoFromWeb;
        SessionManager.DoubtThreeAppealTime.IconFileName = result.IconFileNameFromWeb;
        SessionManager.DoubtThreeAppealTime.RandomCommentBody = result.RandomCommentBodyFromWeb;
        SessionManager.DoubtThreeAppealTime.HurdleClearFlag = result.HurdleClearFlagFromWeb;

        ////////////////////////////
        // 演出
        DoubtThreeAppealTimeAnimationBuildHelper.LoadResultAnimation();
        // The result animation is loaded first because the selection animation's end handler plays
        // the result through ResultAnimationController.
        switch (SessionManager.DoubtThreeAppealTime.Choice)
        {
            case (int)Choice.A:
                DoubtThreeAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceA();
                break;
            case (int)Choice.B:
                DoubtThreeAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceB();
                break;
            case (int)Choice.C:
                DoubtThreeAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceC();
                break;
            default:
                // データ不正
                PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () =>
                {
                    Scene.Start.Move();
                }, PopUpAtlas.CommonMaskBackground);
                break;
        }
        DoubtThreeAppealTimeImageBuildHelper.Create();   // 結果のキャラ・吹き出し
    }

    private static bool CheckResultOfAppealOk(DoubtThreeGetResultOfAppealDto result)
    {
        if (result == null)
        {
            return false;
        }

        // A ReceivedMotedo of 0 is rejected like the empty strings; CharaImageFileName is not
        // checked.
        if (result.SuccessTypeFromWeb == 0 ||
            string.IsNullOrEmpty(result.CommentFileNameFromWeb) ||
            result.ReceivedMotedoFromWeb == 0 ||
            string.IsNullOrEmpty(result.IconFileNameFromWeb) ||
            string.IsNullOrEmpty(result.RandomCommentBodyFromWeb))
        {
            return false;
        }
        return true;
    }
}
