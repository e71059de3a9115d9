/*
 * A popup that can sit in the my page queue: it records the display time, then opens the news web
 * view and passes along any close action.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public class JudgeNewsPopup : IMyPagePopup
{
    public void Create(Action afterClosePopup = null)
    {
        // ローカルストレージにpopup表示日を記録する
        JudgeMypagePrefs.NewsPopupDisplayDate = TimeUtil.GetUnixTime().ToString();

        new WebViewBuilder(2)
        {
            Url = WebCgi.JudgeNews.Url,
            ClosePopupAction = afterClosePopup,
        }.Create();
    }
}
