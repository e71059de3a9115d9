/*
 * Holds one receive box entry; the build helper reads StockId when claiming all, and Icon,
 * Subject, Body and ReceiveEndDate for each row.
 */
using LANNEZO.Core;

public class ReceiveBoxDto
{
    public ReceiveBoxDto()
    {
    }

    /** stockID */
    public int StockId { get; set; }

    /** 報酬アイテムタイプ（1:ルビー(プラス分) 2:コイン 3:アイテム 4:チケット） */
    public int ItemType { get; set; }

    /** 受取BOX件名 */
    public IVFMessage Subject { get; set; }

    /** 受取BOX本文 */
    public IVFMessage Body { get; set; }

    /** 受取期限 */
    public IVFMessage ReceiveEndDate { get; set; }

    /** 報酬アイテムアイコン */
    public IVFTexture Icon { get; set; }
       
}
