/// <summary>
/// Decides whether a story needs a ticket and whether the user has one, spends it through
/// UseTicketDao, then either moves to the campaign benefit scene or plays the story. Every decision
/// reads flags on SessionManager.
/// </summary>
public class TicketHelper
{
    /// <summary>
    /// チケット利用するかチェックします
    /// </summary>
    /// <returns>TRUE:する、FALSE:しない</returns>
    public static bool CheckTicketNeeded()
    {
        // True only when the story needs a ticket and none has been used for it yet.
        if (SessionManager.Story.TicketNeedFlag && SessionManager.Story.TicketUseFlag == false)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// デイリーフリーチケット数＋チケット所有数のチェックを行う
    /// </summary>
    /// <returns>TRUE:存在する、FALSE:存在しない</returns>
    public static bool CheckTicketEnough()
    {
        if (SessionManager.UserStatus.DailyFreeTicket > 0 || SessionManager.UserStatus.TicketCount > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// チケット利用処理を行います
    /// </summary>
    public static void UseTicketForStory()
    {
        // The callback refreshes the header before reading TicketUseFlag, then either continues or
        // shows a failure popup whose OK moves to the Start scene.
        var dao = new UseTicketDao(updateInfo =>
        {
            HeaderBuildHelper.Update();
            if (SessionManager.Story.TicketUseFlag)
            {
                AfterTicketUsed();
            }
            else
            {
                // クリアチケットの利用に失敗（初回ログインチケットの期限切れや、他端末からの逆要求）
                // メッセージを表示してKVに戻る
                PopupBuildHelper.CreateCommonOKPopup(Message.UseTicketFailed, null, () =>
                {
                    Scene.Start.Move();
                }, PopUpAtlas.CommonMaskBackground);
            }
        });
        dao.Execute(null);
    }

    /// <summary>
    /// チケット利用後の処理
    /// キャンペーン、イベント報酬があれば受取へ、なければストーリーを再生する
    /// </summary>
    public static void AfterTicketUsed()
    {
        // A null list and an empty list both go straight to playing the story.
        if (SessionManager.Story.BenefitGetPopupList != null && SessionManager.Story.BenefitGetPopupList.Count != 0)
        {
            // キャンペーン、イベント報酬受取
            Scene.CampaignBenefitGet.Move();
        }
        else
        {
            StoryManager.PlayStory(false);
        }
    }
}
