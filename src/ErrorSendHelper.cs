
/// <summary>
/// エラー発生時に報告するための処理をまとめたヘルパー
/// </summary>
public static class ErrorSendHelper
{
    /// <summary>
    /// エラー報告用のメッセージの上限
    /// </summary>
    private const int MaxMessageLength = 3500;

    /// <summary>
    /// Holds the last report exactly as it was sent, after truncation, and every call overwrites
    /// it. It starts as null.
    /// </summary>
    public static string ErrorMessage { get; set; }

    /// <summary>
    /// ユーザーの情報とともにエラーを報告する
    /// </summary>
    public static void SendErrorMessage(object errorMessage)
    {
        // The header lists the story position and the user status values from SessionManager, one
        // per line, whichever screen raised the error.
        var message = "SeasonID: " + SessionManager.Story.SeasonId +
            "\nChapterID: " + SessionManager.Story.ChapterId +
            "\nEpisodeID: " + SessionManager.Story.EpisodeId +
            "\nStoryID: " + SessionManager.Story.StoryId +
            "\nTicketCount: " + SessionManager.UserStatus.TicketCount +
            "\nDailyFreeTicketCount: " + SessionManager.UserStatus.DailyFreeTicket +
            "\nCoin: " + SessionManager.UserStatus.CoinCount +
            "\nCurrentMotedo: " + SessionManager.UserStatus.MotedoScore +
            "\nCurrentDoubtTwoMotedo: " + SessionManager.UserStatus.DoubtTwoMotedoScore +
            "\nStamina: " + SessionManager.UserStatus.Stamina +
            "\nIncentiveStamina: " + SessionManager.UserStatus.FreeStamina +
            "\nRegStep: " + SessionManager.UserStatus.RegStep +
            "\nCurrentEventMotedo " + SessionManager.UserStatus.EventMotedoScore + "\n";

        // 探索パートに関して
        if (SessionManager.AppealTime.ChoiceAInfo != null)
        {
            // Each exploration block is added only when its ChoiceAInfo is set. The start question
            // ID is read from that stored JSON, and the answer and chosen choice IDs come from the
            // session.
            message += "AppealTimeQuestionID(Start): " + SessionManager.AppealTime.ChoiceAInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_question_id) + "\n" +
                       "AppealTimeQuestionID(Answer): " + SessionManager.AppealTime.QuestionId + "\n" +
                       "AppealTimeSelectedSelectionID: " + SessionManager.AppealTime.ChosenChoiceId + "\n";
        }

        // 限定エピソードに関して
        if (SessionManager.EventAppealTime.EventChoiceAInfo != null)
        {
            message += "EventAppealTimeQuestionID(Start): " + SessionManager.EventAppealTime.EventChoiceAInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id) + "\n" +
                       "EventAppealTimeQuestionID(Answer): " + SessionManager.EventAppealTime.EventQuestionId + "\n" +
                       "EventAppealTimeSelectedSelectionID: " + SessionManager.EventAppealTime.EventChosenChoiceId + "\n";
        }

        // 続・探索パートに関して
        if (SessionManager.DoubtTwoAppealTime.ChoiceAInfo != null)
        {
            message += "DoubtTwoAppealTimeQuestionID(Start): " + SessionManager.DoubtTwoAppealTime.ChoiceAInfo.GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_question_id) + "\n" +
                       "DoubtTwoAppealTimeQuestionID(Answer): " + SessionManager.DoubtTwoAppealTime.QuestionId + "\n" +
                       "DoubtTwoAppealTimeSelectedSelectionID: " + SessionManager.DoubtTwoAppealTime.ChosenChoiceId + "\n";
        }
        // The error object goes after all the context through string concatenation, so a null
        // error adds nothing.
        message = message + errorMessage;
        // The limit counts the whole text, header included. A 4000-character message keeps
        // characters 0 to 3499, so the tail of the error text is what gets dropped.
        if (message.Length > MaxMessageLength)
        {
            message = message.Substring(0, MaxMessageLength);
        }
        // It is stored before sending, so it can be read even when the request fails.
        ErrorMessage = message;

        // The callback only logs success or failure. A failed send is neither retried nor reported
        // any further.
        var errorSendDao = new ErrorSendDao(message,
        (result) => {
            if (result)
            {
                UnityEngine.Debug.Log("Send Error Success:" + result);
            }
            else
            {
                UnityEngine.Debug.LogError("Send Error Failed:" + result);
            }
        });
        // Nothing is sent until Execute is called.
        errorSendDao.Execute();
    }
}
