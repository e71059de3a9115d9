/*
 * Stores the current Unix time in MyPagePrefs as the showing time, then builds the promotion popup
 * through TransferPromotionPopupBuildHelper.
 */
using System;



/// <summary>
/// プロモーション機能開始ポップアップ
/// </summary>
public class TransferPromotionPopup : IMyPagePopup
{
    public void Create(Action afterClosePopup)
    {
        // 表示完了を記録しておく
        MyPagePrefs.ShowedTransferPromotionPopupDateAndTime = TimeUtil.GetUnixTime().ToString();

        // ポップアップ作成
        TransferPromotionPopupBuildHelper.Create(afterClosePopup);
    }
}
