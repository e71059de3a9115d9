/// <summary>
/// A property bag with no logic or validation. Counts keep whatever values are assigned, including
/// zero or negatives.
/// </summary>
public class GetCampaignPresentDto
{
    /// <summary>
    /// プレゼントエンティティ種類
    /// </summary>
    public PresentType PresentType { get; set; }

    /// <summary>
    /// 付与コイン数
    /// </summary>
    public int CoinCount { get; set; }

    /// <summary>
    /// 付与チケット数
    /// </summary>
    public int TicketCount { get; set; }

    /// <summary>
    /// 付与スタミナ
    /// </summary>
    public int StaminaCount { get; set; }

    /// <summary>
    /// プレゼントを受取済みかどうか
    /// </summary>
    public bool IsGetPresent { get; set; }

    /// <summary>
    /// キャンペーンプレゼントの報酬アイコン
    /// </summary>
    public string PresentIcon { get; set; }

    /// <summary>
    /// キャンペーンプレゼントの報酬アイコンのキャプション
    /// </summary>
    public string PresentCaption { get; set; }

    /// <summary>
    /// Until assigned, the Need* counts and ReceiveEnableCount are 0 and
    /// RecieveCompleteIconFileName is null.
    /// </summary>
    public int NeedTicketUseCount { get; set; }
    public int NeedCoinUseCount { get; set; }
    public int NeedStaminaUseCount { get; set; }
    public int ReceiveEnableCount { get; set; }
    public string RecieveCompleteIconFileName { get; set; }
}
