/*
 * Runs the two server round trips of the appeal time and the checks around them. GetAppealInfo
 * clears the session's question fields and asks a DAO for the next question. Its callback,
 * AfterGettingNextAppealInfo, validates the data with CheckNextAppealInfoOk, stores it in
 * SessionManager.DoubtTwoAppealTime and builds either the top panel or the result panel.
 * GetResultOfAppeal follows the same clear, fetch, validate and store pattern for the result, then
 * plays the animation for the stored choice and builds the image panel. IsTop is shared static
 * state: it is written before the question fetch and read in its callback.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 表面化疑問アピールタイム関連ヘルパークラス
/// </summary>
public class DoubtTwoAppealTimeHelper
{
  // TOPで開いたかどうか
  public static bool IsTop { get; set; }

  // 必要なコインの数
  private static int NeededCoinCount { get { return 100; } }

  // 必要な選択肢の数
  private static int NeededChoicesCount { get { return 3; } }

  // スタミナ使うときの倍数
  public static int UseStaminaMultiple { get { return 5; } }

  /// <summary>
  /// スタミナが足りてるかチェック
  /// trueなら足りてる
  /// </summary>
  public static bool CheckStaminaEnough()
  {
    // Any positive sum of paid and free stamina counts as enough, e.g. Stamina 0 and FreeStamina 1
    // gives true. UseStaminaMultiple plays no part in this check.
    if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina > 0) { return true; }
    return false;
  }

  /// <summary>
  /// スタミナが上限を超えてるかチェック
  /// trueなら超えてる
  /// </summary>
  public static bool CheckStaminaLimitBreak()
  {
    // Only a total strictly above MaxStamina returns true; a total equal to MaxStamina returns
    // false.
    if (SessionManager.UserStatus.Stamina + SessionManager.UserStatus.FreeStamina >
        SessionManager.DoubtTwoAppealTime.MaxStamina
      )
    { return true; }
    return false;
  }

  /// <summary>
  /// コインが足りてるかチェック
  /// trueなら足りてる
  /// </summary>
  public static bool CheckCoinEnough()
  {
    // Compares against the fixed threshold of 100, so a balance of exactly 100 counts as enough.
    if (SessionManager.UserStatus.CoinCount >= NeededCoinCount) { return true; }
    return false;
  }

  /// <summary>
  /// スタミナアイコンの縮小アニメーション
  /// 即時戻り値が入るが、実際のアニメーションはUpdateを使用して行う
  /// </summary>
  /// <param name="scale">スケール</param>
  /// <param name="afterShrinkFinished">縮小が終わったあとに行う処理</param>
  /// <returns>変わったアイコンのスケール</returns>
  public static Vector3 ShrinkStaminaOnIcon(Vector3 scale, Action afterShrinkFinished)
  {
    // Intended for a per-frame caller: x drops by 10 per second of frame time, so a scale of 1
    // reaches zero after about 0.1 s. y is copied from x, and z stays unchanged until the clamp.
    scale.x -= Time.deltaTime * 10;
    scale.y = scale.x;
    // On the call where x reaches zero or below, the whole vector, including z, becomes zero and
    // the callback runs. It runs again on any later call that passes in a zero scale.
    if (scale.x <= 0)
    {
      scale = Vector3.zero;
      afterShrinkFinished();
    }
    return scale;
  }

  /// <summary>
  /// 絶好調のアイコン作成(ホーム画面用)
  /// </summary>
  /// <param name="nameAndDepth">アイコンの名前とDepth</param>
  /// <param name="position">アイコンの位置</param>
  /// <param name="sprite">アイコンのスプライト</param>
  /// <returns>作成したスプライト</returns>
  public static IVFGameObjectBuilder CreateFeverIcon(Enum nameAndDepth, VFPosition position, IVFSprite sprite)
  {
    // Only configures a builder; no GameObject exists until the caller builds it.
    return new VFGameObjectBuilder()
    {
        NameAndDepth = nameAndDepth
      , Sprite = sprite
      , LocalPosition = position
    };
  }

  /// <summary>
  /// アピールタイムheaderからのアクセス
  /// アピールタイム開始画面に遷移
  /// </summary>
  public static void GetAppealInfo(bool isTop)
  {
    // Must be stored before the DAO runs, because AfterGettingNextAppealInfo reads IsTop to choose
    // which panel to build.
    IsTop = isTop;
    // ストアパネル検索用情報
    DoubtTwoAppealTimeResultBuildHelper.CurrentQuestionType = SessionManager.DoubtTwoAppealTime.QuestionType;
    // webからのデータはクリア
    SessionManager.DoubtTwoAppealTime.MissionFlag      = false;
    SessionManager.DoubtTwoAppealTime.MotedoHurdle     = 0;
    // QuestionType is zeroed only after the line above copies it into CurrentQuestionType.
    // Swapping the two would pass 0 instead of the previous question's type.
    SessionManager.DoubtTwoAppealTime.QuestionType     = 0;
    SessionManager.DoubtTwoAppealTime.SwfFileName      = null;
    SessionManager.DoubtTwoAppealTime.Body             = null;
    SessionManager.DoubtTwoAppealTime.ChoiceAInfo      = null;
    SessionManager.DoubtTwoAppealTime.ChoiceBInfo      = null;
    SessionManager.DoubtTwoAppealTime.ChoiceCInfo      = null;

    // The panel is not built here; AfterGettingNextAppealInfo receives the DTO and builds it.
    var dao = new DoubtTwoGetAppealInfoDao(AfterGettingNextAppealInfo);
    dao.Execute();
  }

  /// <summary>
  /// 結果の取得を行うdaoの呼び出し
  /// </summary>
  public static void GetResultOfAppeal()
  {
    // Clears the previous appeal's result so a failed fetch leaves empty values rather than stale
    // ones. The selected Choice is not cleared, because the result callback reads it.
    SessionManager.DoubtTwoAppealTime.MissionFlag         = false;
    SessionManager.DoubtTwoAppealTime.SuccessType         = 0;
    SessionManager.DoubtTwoAppealTime.CharaImageFileName  = null;
    SessionManager.DoubtTwoAppealTime.CommentFileName     = null;
    SessionManager.DoubtTwoAppealTime.ReceivedMotedo      = 0;
    SessionManager.DoubtTwoAppealTime.IconFileName        = null;
    SessionManager.DoubtTwoAppealTime.RandomCommentBody   = null;
    SessionManager.DoubtTwoAppealTime.HurdleClearFlag     = false;

    // スタミナ回復通知を解除
    LocalPushHelper.CancelStaminaRecoverPush();
    var dao = new DoubtTwoGetResultOfAppealDao(AfterGettingResultOfAppeal);
    dao.Execute();
  }

  /// <summary>
  /// スタミナ回復処理のあとの処理
  /// </summary>
  public static void AfterStaminaRecoverProcess()
  {
    // ヘッダーの更新
    HeaderBuildHelper.Update();

    // 交換結果に応じてポップアップ表示
    switch (SessionManager.AppealTime.ExchangeStatus)
    {
      // Status values are CoinShortage 0, Success 1 and Unnecessary 2. The session value is
      // compared as an int.
      case (int) ExchangeStatus.CoinShortage:
        // ポップアップでコイン不足
        PopupBuildHelper.CreateCommonOKPopup(Message.CoinShortage);
        break;
      case (int) ExchangeStatus.Success:
        // スタミナ回復通知を解除
        LocalPushHelper.CancelStaminaRecoverPush();
        DoubtTwoAppealTimePopupBuildHelper.CreateStaminaRecoveredPopup();
        break;
      case (int) ExchangeStatus.Unnecessary:
        PopupBuildHelper.CreateCommonOKPopup(Message.StaminaRecoverUnnecessary);
        break;
      // Failed (99) and any status not listed share the error popup. Its callback moves to
      // Scene.Start.
      case (int) ExchangeStatus.Failed:
      default:
        // ポップアップで通信失敗
        PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () => { Scene.Start.Move(); });
        break;
    }
  }

  /// <summary>
  /// webからのデータ取得後の処理
  /// </summary>
  /// <param name="nextAppealInfo">次のアピールタイム情報</param>
  private static void AfterGettingNextAppealInfo(DoubtTwoGetAppealInfoDto nextAppealInfo)
  {
    // webからのデータが正しく取得できたかどうか
    if (!CheckNextAppealInfoOk(nextAppealInfo))
    {
      // 送信
      ErrorSendHelper.SendErrorMessage("DoubtTwoAppealTimeStartInfoError");

      // エラー表示
      DoubtTwoAppealTimePopupBuildHelper.CreateErrorPopup();
      // Returning here leaves every question field in the state GetAppealInfo cleared it to, and
      // no panel is built.
      return;
    }
    // 次のアピールタイム情報を一時保存
    SessionManager.DoubtTwoAppealTime.MissionFlag    = nextAppealInfo.MissionFlagFromWeb;
    SessionManager.DoubtTwoAppealTime.MotedoHurdle   = nextAppealInfo.MotedoHurdleFromWeb;
    SessionManager.DoubtTwoAppealTime.QuestionType   = nextAppealInfo.QuestionTypeFromWeb;
    SessionManager.DoubtTwoAppealTime.SwfFileName    = nextAppealInfo.SwfFileNameFromWeb;
    SessionManager.DoubtTwoAppealTime.Body           = nextAppealInfo.BodyFromWeb;

    // Validation has already fixed Count at 3, so indices 0, 1 and 2 match Choice A, B and C. The
    // default branch is not reached for data that passed CheckNextAppealInfoOk.
    var choiceCount = nextAppealInfo.ChoicesInfoFromWeb.Count;
    for (int i = 0; i < choiceCount; i++)
    {
      switch (i)
      {
        case (int) Choice.A:
          SessionManager.DoubtTwoAppealTime.ChoiceAInfo  = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
          break;
        case (int) Choice.B:
          SessionManager.DoubtTwoAppealTime.ChoiceBInfo  = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
          break;
        case (int) Choice.C:
          SessionManager.DoubtTwoAppealTime.ChoiceCInfo  = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
          break;
        default:
          // どの画面でもエラーポップ表示させる
          PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () => { Scene.Start.Move(); });
          break;
      }
    }

    // Top access builds the top panel. Otherwise the result panel is built, with
    // AfterResultPanelCreate attached except at tutorial step TUTORIAL_TD12, so the hurdle popup
    // never appears during that step.
    if (IsTop)
    {
      // TOPから開いた場合はアピールタイムTOP画面作成
      DoubtTwoAppealTimeTopBuildHelper.CreateAppealTimeTopPanel().Create();
    }
    else if(SessionManager.UserStatus.RegStep != UStatusRegStep.TUTORIAL_TD12)
    {
      // 通常はアピールタイム結果画面作成
      DoubtTwoAppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create(AfterResultPanelCreate);
    }
    else
    {
      // チュートリアルの場合は作成後の処理なしでアピールタイム結果画面作成
      DoubtTwoAppealTimeResultBuildHelper.CreateAppealTimeResultPanel().Create();
    }
  }

  /// <summary>
  /// init時のwebからのデータが正しく取得できたかチェック
  /// </summary>
  /// <param name="nextAppealInfo">次のアピールタイム情報</param>
  /// <returns>使用可能ならtrue</returns>
  private static bool CheckNextAppealInfoOk(DoubtTwoGetAppealInfoDto nextAppealInfo)
  {
    // データが取れてるかチェック
    if (nextAppealInfo == null) { return false; }
    // webからのデータ中が入ってるかどうかチェック
    if (nextAppealInfo.QuestionTypeFromWeb == 0 ||
        string.IsNullOrEmpty(nextAppealInfo.BodyFromWeb) ||
        nextAppealInfo.ChoicesInfoFromWeb == null)
    { return false; }

    // 選択肢の数チェック
    if (nextAppealInfo.ChoicesInfoFromWeb.Count != NeededChoicesCount) { return false; }

    // 選択肢情報をチェック
    for (int i = 0; i < nextAppealInfo.ChoicesInfoFromWeb.Count; i++)
    {
      // webから来た情報をjsonのdicに
      VFJsonDictionary choiceInfo = nextAppealInfo.ChoicesInfoFromWeb.GetJsonDic(i);
      // 入ってるかどうか
      if (choiceInfo == null) { return false; }
      // キーの有無チェック
      if (!choiceInfo.ContainsKey(JsonKey.body) ||
          !choiceInfo.ContainsKey(JsonKey.m_doubt2_appeal_time_question_id) ||
          !choiceInfo.ContainsKey(JsonKey.m_doubt2_appeal_time_choice_id)
        ) { return false; }
      // 値入ってるかどうか
      if (string.IsNullOrEmpty(choiceInfo.GetString(JsonKey.body, string.Empty)) ||
          choiceInfo.GetInt(JsonKey.m_doubt2_appeal_time_question_id, 0) == 0 ||
          choiceInfo.GetInt(JsonKey.m_doubt2_appeal_time_choice_id, 0) == 0
        ) { return false; }
    }

    // Reached only with a nonzero question type, a non-empty body and exactly 3 choices. Each
    // choice must have a non-empty body and nonzero question and choice IDs. A missing value fails
    // just as an empty one does, because GetString and GetInt default to empty and 0.
    return true;
  }

  /// <summary>
  /// リザルトパネル作成後の処理
  /// </summary>
  /// <param name="gameObject">リザルトパネル要素</param>
  private static void AfterResultPanelCreate(GameObject gameObject)
  {
    // ハードルを突破したら祝うためのポップアップを表示
    if (SessionManager.DoubtTwoAppealTime.HurdleClearFlag)
    {
      // HurdleClearFlag holds the value stored by AfterGettingResultOfAppeal.
      DoubtTwoMotedoMissionBuildHelper.CreateDoubtTwoMotedoMissionClearPopup(true);
    }
  }

  /// <summary>
  /// webからのデータ取得後の処理
  /// </summary>
  /// <param name="result">アピールタイム実行結果情報</param>
  private static void AfterGettingResultOfAppeal(DoubtTwoGetResultOfAppealDto result)
  {
    // webからのデータが正しく取得できたかどうか
    if (!CheckResultOfAppealOk(result))
    {
      // 送信
      ErrorSendHelper.SendErrorMessage("DoubtTwoAppealTimeEndInfoError");
      // エラー表示
      DoubtTwoAppealTimePopupBuildHelper.CreateErrorPopup();
      // Returning here leaves the result fields cleared, and skips the animation and the image
      // panel.
      return;
    }
    // アピールタイム実行結果情報を一時保存
    SessionManager.DoubtTwoAppealTime.MissionFlag          = result.MissionFlagFromWeb;
    // Fields are stored only after validation, and before the image panel is built, since that
    // panel reads CharaImageFileName and CommentFileName from the session.
    SessionManager.DoubtTwoAppealTime.SuccessType         = result.SuccessTypeFromWeb;
    SessionManager.DoubtTwoAppealTime.CharaImageFileName  = result.CharaImageFileNameFromWeb;
    SessionManager.DoubtTwoAppealTime.CommentFileName     = result.CommentFileNameFromWeb;
    SessionManager.DoubtTwoAppealTime.ReceivedMotedo      = result.ReceivedMotedoFromWeb;
    SessionManager.DoubtTwoAppealTime.IconFileName        = result.IconFileNameFromWeb;
    SessionManager.DoubtTwoAppealTime.RandomCommentBody   = result.RandomCommentBodyFromWeb;
    SessionManager.DoubtTwoAppealTime.HurdleClearFlag     = result.HurdleClearFlagFromWeb;

    // 結果アニメーションをロード
    DoubtTwoAppealTimeAnimationBuildHelper.LoadResultAnimation();

    // Stored choice 0, 1 or 2 plays the matching selection animation. Any other value shows the
    // alert that returns to Start, yet the image panel below is still built.
    switch(SessionManager.DoubtTwoAppealTime.Choice)
    {
      case (int) Choice.A:
        DoubtTwoAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceA();
        break;
      case (int) Choice.B:
        DoubtTwoAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceB();
        break;
      case (int) Choice.C:
        DoubtTwoAppealTimeAnimationBuildHelper.SelectionAnimationController.PlayChoiceC();
        break;
      default:
        // どの画面でもエラーポップ表示させる
        PopupBuildHelper.CreateCommonAlertPopup(Message.ConnectErrorAndBackToTop, () => { Scene.Start.Move(); });
        break;
    }

    // Runs after the session fields are filled, because its builders read the file names from
    // them.
    DoubtTwoAppealTimeImageBuildHelper.Create();
  }

  /// <summary>
  /// webからのデータが正しく取得できたかチェック
  /// </summary>
  /// <param name="result">アピールタイム結果取得情報</param>
  /// <returns>使用可能ならtrue</returns>
  private static bool CheckResultOfAppealOk(DoubtTwoGetResultOfAppealDto result)
  {
    // データが取れてるかチェック
    if (result == null) { return false; }
    // webからのデータ中が入ってるかどうかチェック
    if (result.SuccessTypeFromWeb == 0 ||
        string.IsNullOrEmpty(result.CommentFileNameFromWeb) ||
        result.ReceivedMotedoFromWeb == 0 ||
        string.IsNullOrEmpty(result.IconFileNameFromWeb) ||
        string.IsNullOrEmpty(result.RandomCommentBodyFromWeb)
      ) { return false; }
    // CharaImageFileName, MissionFlag and HurdleClearFlag are not checked. A ReceivedMotedo of 0
    // counts as missing, so a result with no motedo gained is rejected.
    return true;
  }

  /// <summary>
  /// 選択肢
  /// </summary>
  public enum Choice
  {
    /// <summary>
    /// A=0, B=1 and C=2 are compared against loop indices and the session's Choice value.
    /// </summary>
    A, B, C
  }

  /// <summary>
  /// 交換可能状態
  /// </summary>
  private enum ExchangeStatus
  {
    CoinShortage,       // コイン不足
    Success,            // 交換可能
    Unnecessary,        // 不要
    /// <summary>
    /// Failed is pinned at 99; the other statuses number from 0.
    /// </summary>
    Failed = 99,        // 通信失敗
  }

  /// <summary>
  /// JSON送受信キー
  /// </summary>
  public enum JsonKey
  {
    /// <summary>
    /// Used as the keys when choice dictionaries are checked and read in CheckNextAppealInfoOk.
    /// </summary>
    body = 0,                         // 問題文
    m_doubt2_appeal_time_question_id, // 次のアピールで使用する問題ID
    m_doubt2_appeal_time_choice_id,   // 選んだ選択肢のID
  }

  /// <summary>
  /// 問題形式
  /// </summary>
  public enum QuestionType
  {
    /// <summary>
    /// Values start at 1, so the 0 written when fields are cleared never matches a type, and
    /// CheckNextAppealInfoOk rejects it.
    /// </summary>
    Normal = 1,   // 一般常識
    Special = 2,  // サブカル
  }

  /// <summary>
  /// 成功形式
  /// </summary>
  public enum SuccessType
  {
    /// <summary>
    /// Excellent is 2. Starting at 1 lets a SuccessType of 0 mean no result, which
    /// CheckResultOfAppealOk rejects.
    /// </summary>
    Good = 1,   // GOOD!
    Excellent,  // EXCELLENT!
  }
}
