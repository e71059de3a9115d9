/*
 * Loads memo pages through MemoDao. When any come back, it builds a panel with a background, a
 * back button and a scroll view holding one page per memo, with the last memo opened. The list
 * lives in the static MemoList, which the page builders, the tap handler and the position helpers
 * all read, so the DAO callback must store it before any of them run. Tapping a page computes a
 * target clip offset, and the scroll view's offset hook then moves toward it each frame over about
 * 0.2 seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// メモページを表示するためのUI要素作成する
/// </summary>
public static class MemoDisplayBuildHelper
{
    /// <summary>
    /// An open memo whose PositionY is within this many units of the current clip offset already
    /// counts as in view, so tapping it starts no scroll.
    /// </summary>
    private const float Threshold = 80f;
    private static IList<MemoPageDto> MemoList;
    /// <summary>クリック時の色合い</summary>
    private static readonly Color HoverAndPressedColor = new Color(0.9f, 0.9f, 0.9f);

    /// <summary>
    /// メモページの表示を行う
    /// </summary>
    public static void Create()
    {
        // Starts with no list; CreateMemoList fills it when the DAO hands back its results.
        MemoList = null;
        var dao = new MemoDao(ResourceSqlite.Memo, CreateMemoList);
        dao.Execute(null);
    }

    /// <summary>
    /// 取得したデータからメモのリストを作成する
    /// 作成が完了するとメモページを表示する
    /// </summary>
    /// <param name="memoList">メモList</param>
    private static void CreateMemoList(IList<MemoPageDto> memoList)
    {
        MemoList = memoList;

        // With no memos nothing is built, so the memo page does not appear.
        if (MemoList.Count == 0)
        {
            return;
        }

        // The last memo in the list starts open; the others keep the IsOpen value they were loaded
        // with.
        MemoList[MemoList.Count - 1].IsOpen = true;
        CreatePanelBuilder().Create(null);
    }

    /// <summary>
    /// メモ表示に必要なパネルを作成する
    /// 閉じるボタンとメモ列のスクロールビューを含む
    /// </summary>
    /// <returns>Panel</returns>
    private static VFPanelBuilder CreatePanelBuilder()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Memo,
            Children =
            {
                CreateBackground(),
                CreateBackButton(),                
                CreateScrollViewBuilder()
            }
        };
    }

    /// <summary>
    /// メモ列を表示するスクロールビューを作成する
    /// </summary>
    /// <returns>メモ列のビュー</returns>
    private static VFScrollViewBuilder CreateScrollViewBuilder()
    {
        // These locals are captured by both onTap and UpdateOffset, so the taps and the per-frame
        // updates share one pending target, speed and panel reference.
        float? destination = null;
        var offsetChangeSpeed = 0f;
        UIPanel uiPanel = null;
        var posY = MemoPageDto.ScrollViewPositionY;
        var onTap = new System.Action<int>(memoIndex =>
        {
            destination = GetOffsetDestination(memoIndex, uiPanel);
            if (destination.HasValue)
            {
                // The speed is chosen so the move takes about 0.2 seconds. From clip offset 100 to
                // a target of 300 it is 1000 units per second, about 17 per frame at 60 frames per
                // second.
                offsetChangeSpeed = (destination.Value - uiPanel.clipOffset.y) / 0.2f;
            }
        });

        var builder = new VFScrollViewBuilder(gameObject =>
        {
            // uiPanel stays null until this runs, and both onTap and UpdateOffset dereference it.
            uiPanel = gameObject.GetComponent<UIPanel>();           
        })
        {
            NameAndDepth = PanelDepth.MemoScrollView,
            Height = MemoPageDto.ScrollViewHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            DragEffect = UIScrollView.DragEffect.Momentum,
            LocalPosition = new VFPosition(0, posY, 0f),
            MarginTop = (int)ScreenUtil.DisplayHeight * 3,
            MarginBottom = (int)ScreenUtil.DisplayHeight * 3,
        };

        builder.AddSetting += gameObject =>
        {
            var defDepth = 0;
            // defDepth always equals i, so the page built for memo n receives n along with the
            // whole list and the shared tap handler.
            for (int i = 0, count = MemoList.Count; i < count; i++)
            {
                MemoPageBuildHelper.Create(MemoList, defDepth, onTap).Create(gameObject, null);
                defDepth++;
            }
        };
        builder.UpdateOffset += () => 
        {
            var offset = uiPanel.clipOffset;

            if (!destination.HasValue)
            {
                return null;
            }

            var dest = destination.Value;

            if (offset.y == dest)
            {
                destination = null;
                return new Vector2(0, dest);
            }

            var diff = System.Math.Abs(dest - offset.y);
            var change = System.Math.Abs(offsetChangeSpeed * Time.deltaTime);

            // Once the remaining distance is no more than one frame's step, the offset snaps to
            // the target and the target is cleared, which keeps the view from overshooting.
            if (diff <= change)
            {
                destination = null;
                return new Vector2(0, dest);
            }

            // Only y moves, and the speed keeps its sign, so the step heads toward the target from
            // either side.
            offset += new Vector2(0, offsetChangeSpeed * Time.deltaTime);                        

            return offset;
        };
        return builder;
    }

    /// <summary>
    /// オフセット変位を計算し、変位先を取得する
    /// </summary>
    /// <param name="idx">対象のメモ</param>
    /// <param name="uiPanel">スクロールビュー</param>
    /// <returns>変位先の値（不要な場合は、Null）</returns>
    private static float? GetOffsetDestination(int idx, UIPanel uiPanel)
    {
        // Example: an open memo at PositionY -300 with clip offset -250 is 50 units away, within
        // Threshold, so no scroll starts.
        if (MemoList[idx].IsOpen && System.Math.Abs(MemoList[idx].PositionY - uiPanel.clipOffset.y) <= Threshold)
        {
            return null;
        }

        // 対象のメモが開いていてスクロールビューに収まる位置にない場合          
        if (MemoList[idx].IsOpen && CalcBottomPosWhenOpen(idx) > -MemoPageDto.ScrollViewHeight / 2f)
        {
            // Example: PositionY -400, OpenHeight 600, CloseHeight 200, open bottom -300 and view
            // height 800 give -400 - 200 - 300 + 400 = -500.
            return MemoList[idx].PositionY - (MemoList[idx].OpenHeight - MemoPageDto.CloseHeight) / 2f
                + CalcBottomPosWhenOpen(idx) + MemoPageDto.ScrollViewHeight / 2;
        }

        // 対象のメモが閉じていてスクロールビューに収まる位置にない場合
        if (!MemoList[idx].IsOpen && CalcBottomPos(idx) - uiPanel.clipOffset.y > -MemoPageDto.ScrollViewHeight / 2f)
        {
            // This depends only on the last memo's position and open height plus this memo's
            // growth, not on the current clip offset.
            return CalcBottomPos(idx) + MemoPageDto.ScrollViewHeight / 2f;
        }

        // 他の分岐に入らなかった場合は、変位が不要な場合
        if (!MemoList[idx].IsOpen)
        {
            return null;
        }
        // 対象のメモが開いていてスクロールビューに収まる位置にある場合

        // 対象のメモが開いていてスクロールビュー内に写らない場合
        if (CalcTopPos(idx) < MemoPageDto.ScrollViewHeight / 2f)
        {
            // If the memo's top, counted over every earlier page, lies below half the view height,
            // the view returns to offset 0.
            return 0;
        }
        // 対象のメモが開いていてスクロールビュー内に写る場合
        else
        {
            return MemoList[idx].PositionY - (MemoList[idx].OpenHeight - MemoPageDto.CloseHeight) / 2f;
        }
    }

    /// <summary>
    /// 位置計算(TopLeft起点のため上部の位置)
    /// </summary>
    /// <returns>Top位置</returns>
    private static float CalcTopPos(int memoIndex)
    {
        // Example: OpenHeight 600 and two earlier pages with CurrentHeight 200 and overlap 20 give
        // 300 + 180 + 180 = 660.
        var topPos = MemoList[memoIndex].OpenHeight / 2f;

        for (int i = 0; i < memoIndex; i++)
        {
            topPos += MemoList[i].CurrentHeight - MemoList[i].PageOverlapHeight;
        }


        return topPos;
    }

    /// <summary>
    /// 位置計算(TopLeft起点のため底辺の位置)
    /// </summary>
    /// <returns>Bottom位置</returns>
    private static float CalcBottomPosWhenOpen(int memoIndex)
    {
        // Mirrors CalcTopPos downward over the pages after memoIndex. For the last memo the loop
        // does not run, and the result is -OpenHeight / 2.
        var bottomPos = -MemoList[memoIndex].OpenHeight / 2f;

        for (int i = MemoList.Count, j = memoIndex + 1; j < i; j++)
        {
            bottomPos -= MemoList[j].CurrentHeight - MemoList[j].PageOverlapHeight;
        }

        return bottomPos;
    }

    /// <summary>
    /// 位置計算(TopLeft起点のため底辺の位置)
    /// </summary>
    /// <returns>Bottom位置</returns>
    private static float CalcBottomPos(int memoIndex)
    {
        return MemoList[MemoList.Count - 1].PositionY + (MemoList[memoIndex].OpenHeight - MemoPageDto.CloseHeight) - MemoList[MemoList.Count - 1].OpenHeight / 2f;
    }

    /// <summary>
    /// ものがたりへ戻る要素を作成する
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateBackButton()
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = MemoDepth.BackToStory,
            Sprite = MemoAtlas.BackButton,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = (int)ScreenUtil.DisplayWidth,
            LocalPosition = MemoPageDto.BackButtonPosition,
            Children =
            {
                CreateMemoCharaNameBuilder()
            },
            Hover = HoverAndPressedColor,
            Pressed = HoverAndPressedColor,
        };
        builder.OnClick += () =>
        {
            // Destroys the builder's Parent, drops the shared list and has the footer restore its
            // button state.
            Object.Destroy(builder.Parent);
            MemoList = null;
            FooterBuildHelper.RevertFooterButtonsState();
        };
        return builder;
    }

    /// <summary>ものがたりへ戻るボタンのラベルを作成する</summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateMemoCharaNameBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = MemoDepth.Label,
            Message = Message.BackToStory,
            EffectColor = new Color(0f, 0f, 0f, 0.8f),
            Font = ResourceFont.MainFont,
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ResizeHeight,
            FontColor = Color.white,
            FontSize = 25,
            Width = (int)ScreenUtil.DisplayWidth,
            SpacingX = 1
        };
    }

    /// <summary>メモページの背景を作成する</summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateBackground()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = MemoDepth.Background,
            Sprite = MemoAtlas.Background,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = (int)ScreenUtil.BodyAreaHeight + 2,
            LocalPosition = ScreenUtil.BodyAreaPosition,
            SpriteType = UIBasicSprite.Type.Sliced,
        };
    }
}
