using LANNEZO.Core;
/// <summary>
/// The whole-receive click overwrites this on every attempt, e.g. "12,15,20".
/// </summary>
public class StockSession
{

    /// <summary>
    /// 受取り済みのstock_IDをカンマ区切りで持つ
    /// </summary>
    public string StockIdList;
}
