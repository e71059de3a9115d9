/*
 * Records on the session that the news popup was shown, then hands building it to NewsBuildHelper.
 */
using System;



public class NewsPopup : IMyPagePopup
{
    public string NewsUrl { get; set; }

    public void Create(Action afterClosePopup)
    {
        // ポップアップを表示したことを記録しておき、次回移行は表示しないようにする
        SessionManager.MyPage.IsNewsPopupShowed = true;

        // ポップアップ作成
        NewsBuildHelper.Create(afterClosePopup);
    }
}
