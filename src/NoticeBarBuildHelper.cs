/*
 * Builds a scrolling notice bar: a sliced background sprite holding a scroll view with one
 * single-line label per notice, stacked one bar height apart. The scroll view's Update advances a
 * timer and, every five seconds, switches a shared status to Anime. While that status is set, each
 * label's Update moves its y upward, and UpdatePosition reads the new position back. Timer and
 * status are static, so every bar built here shares them, and Create restarts the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

//共通処理用
public static class NoticeBarBuildHelper
{
    private enum AnimeStatus
    {
        Idle,
        AnimeStart,
        Anime
    }

    private const float WaitTime = 5f; //お知らせバーのスクロール間隔を管理
    private const int NoticeBarHeight = 23;//お知らせバーの高さ

    /// <summary>
    /// 23 / 46 gives 0.5 units per Update call, so one full bar height scrolls in 46 calls.
    /// </summary>
    private static float ScrollSpeed = (NoticeBarHeight / 46f);//お知らせバーのスクロール速度
    private static float Timer = 0f;
    private static AnimeStatus Status = AnimeStatus.Idle;

    //ビルダーを作る処理
    public static IVFGameObjectBuilder Create(IList<MyPageNoticeBarDto> noticeList)
    {
        // Restarts the five-second wait each time a bar is built.
        Timer = 0;

        return new VFGameObjectBuilder()
        {
            Name = "NoticeBar",
            LocalPosition = new VFPosition(0, 0),

            Children = {
                CreateNoticeBarBuilder(noticeList)
            }
        };
    }

    //背景のビルダー
    private static IVFGameObjectBuilder CreateNoticeBarBuilder(IList<MyPageNoticeBarDto> noticeList)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = MyPageScene.ForegroundDepth.NoticeBackground,

            Sprite = MyPageAtlas.NoticeBar,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = NoticeBarHeight,
            LocalPosition = new VFPosition(0, 344),

            Children = {
                CreateNoticeBarLabels(noticeList)
            }

        };
    }

    //表示するラベルのビルダー
    private static IVFPanelBuilder CreateNoticeBarLabels(IList<MyPageNoticeBarDto> noticeList)
    {

        var resultBuilder = new VFScrollViewBuilder()
        {
            NameAndDepth = PanelDepth.NoticeBar,
            Height = NoticeBarHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(0, 0),
        };

        // One label per notice; an empty list yields a scroll view with no labels.
        for (int i = 0; i < noticeList.Count; i++)
        {
            resultBuilder.Children.Add(CreateEachLabel(i, noticeList));
        }

        // Captured by the Update lambda below and holds the scroll distance left. Starting at 23
        // and subtracting 0.5 per call, it reaches 0 after 46 calls, and the status then returns
        // to Idle.
        float scrollCount = 0; //何回スクロールさせるか管理

        resultBuilder.Update += () =>
        {
            Timer += Time.deltaTime;

            if (Timer > WaitTime)
            {
                Timer = 0;
                scrollCount = NoticeBarHeight;
                Status = AnimeStatus.Anime;
            }
            else if (Status == AnimeStatus.Anime)
            {
                scrollCount -= ScrollSpeed;

                if (scrollCount <= 0)
                {
                    Status = AnimeStatus.Idle;
                }
            }
        };



        return resultBuilder;
    }

    //ラベルを作る処理
    private static IVFGameObjectBuilder CreateEachLabel(int index, IList<MyPageNoticeBarDto> noticeList)
    {
        var dto = noticeList[index];

        var resultBuilder = new VFLabelBuilder()
        {
            NameAndDepth = MyPageScene.ForegroundDepth.NoticeLabel,
            Name = MyPageScene.ForegroundDepth.NoticeLabel.ToString() + index.ToString(),
            Height = NoticeBarHeight,
            Width = (int)ScreenUtil.DisplayWidth,
        };

        float x = ScreenUtil.DisplayLeft;
        // Labels start stacked downward: index 0 at y 0, index 1 at -23, index 2 at -46.
        float y = 0 + (-NoticeBarHeight * index);
        resultBuilder.LocalPosition = new VFPosition(x, y, 0);

        resultBuilder.Message = new VFMessage(dto.NoticeBarLabel);
        resultBuilder.Font = ResourceFont.MainFont;
        resultBuilder.FontSize = 15;
        resultBuilder.FontColor = Color.white;
        resultBuilder.MaxLine = 1;
        resultBuilder.Overflow = UILabel.Overflow.ResizeFreely;
        // The Left pivot anchors the label's left edge at the screen's left x, and the created
        // transform is stored back on the dto.
        resultBuilder.AddSetting += (gameObject) =>
        {
            UILabel label = gameObject.GetComponent<UILabel>();
            label.pivot = UIWidget.Pivot.Left;

            dto.NoticeTransform = gameObject.transform;
        };

        resultBuilder.Update += () =>
        {
            if (Status == AnimeStatus.Anime)
            {
                y += ScrollSpeed;
                // When a label has risen a full bar above the top it wraps to the bottom of the
                // stack; with 3 notices, a label reaching 23 jumps to -46.
                if (y >= NoticeBarHeight)
                {
                    y = (-NoticeBarHeight * (noticeList.Count - 1));
                }
            }
        };

        // The position is rebuilt from the captured x and y each time, so label movement comes
        // only from the Update above.
        resultBuilder.UpdatePosition += () =>
        {
            return new VFPosition(x, y, 0);
        };

        return resultBuilder;
    }
}
