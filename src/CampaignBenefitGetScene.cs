/// <summary>
/// お知らせなどポップアップ
/// </summary>
public class CampaignBenefitGetScene : LANNEZO.Core.AbstractVFScene
{
    /// <summary>
    /// Position in SessionManager.Story.BenefitGetPopupList of the next entry to handle; Init
    /// resets it to 0 before the chain starts.
    /// </summary>
    private int PopupIndex;

    public CampaignBenefitGetScene()
    {
    }

    public override void Init()
    {
        PopupIndex = 0;
        // Each created popup is given ShowPopupInOrder as its callback, so the next entry is
        // handled only when that popup calls back.
        ShowPopupInOrder();
    }

    /// <summary>
    /// 順番部署の優先順位でポップアップが出力される
    /// </summary>
    private void ShowPopupInOrder()
    {
        // ポップアップが全部出力された
        if (SessionManager.Story.BenefitGetPopupList.Count < PopupIndex + 1)
        {
            // ポップアップ出力終了した、ストーリーを続きとやる
            StoryManager.PlayStory(false);
            return;
        }

        // お知らせないとき、次のポップアップが出力される
        if (SessionManager.Story.BenefitGetPopupList[PopupIndex] == null)
        {
            // Null entries are skipped by recursion: for [null, popup] the index moves from 0 to 1
            // and popup 1 is created.
            PopupIndex++;
            ShowPopupInOrder();
            return;
        }

        // お知らせあったとき、ポップアップが出力しInterfaceコールバックで次のポップアップをかかれる
        SessionManager.Story.BenefitGetPopupList[PopupIndex].Create(ShowPopupInOrder);

        // 次のポップアップが一つあり
        PopupIndex++;
    }

}
