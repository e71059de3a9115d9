/*
 * Stores an OtokoFileId and a RankingBorderId as settable integers.
 */
using LANNEZO.Core;

/// <summary>
/// 男ノ娘図鑑状態保存用Dto
/// </summary>
public class OtokoZukanSession
{
    public int OtokoFileId { get; set; }

    public int RankingBorderId { get; set; }
}
