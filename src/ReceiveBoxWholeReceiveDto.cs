/*
 * Carries the result of a whole-receive request. The build helper switches on StockStatus to pick
 * the popup, and lists each of the four Received counts in the completion message only when it is
 * above zero.
 */
using LANNEZO.Core;

public class ReceiveBoxWholeReceiveDto
{

    /// <summary>
    /// STOCK_STATUS_UNEXECUTE falls to the build helper's default case, which shows nothing and
    /// does not reload the panel.
    /// </summary>
    public enum StatusCode
    {

        /** 未実行 */
        STOCK_STATUS_UNEXECUTE = 0,

        /** 正常終了 */
        STOCK_STATUS_NORMAL = 1,

        /** 受取未達（受取上限を超えている） */
        STOCK_STATUS_REMAINING = 2,

        /** 期限切れ */
        STOCK_STATUS_TERMOUT = 3,

    }

    public ReceiveBoxWholeReceiveDto()
    {
    }

    /** リザルトコード */
    public int Result { get; set; }

    /** 実行ステータスコード（0：未実行、1：正常終了、2：受取未達、3：全受取不可（期限切れ）） */
    public StatusCode StockStatus { get; set; }

    /** 獲得コイン数 */
    public int ReceivedCoin { get; set; }

    /** コインメーター最大値 */
    public int TotalCoin { get; set; }

    /** 獲得チケット数 */
    public int ReceivedTicket { get; set; }

    /** チケットメーター最大値 */
    public int TotalTicket { get; set; }

    /** 獲得スタミナ */
    public int ReceivedStamina { get; set; }

    /** スタミナメーター最大値 */
    public int TotalStamina { get; set; }
    
    /** 獲得熱烈ブースト */
    public int ReceivedAppealItem { get; set; }
}
