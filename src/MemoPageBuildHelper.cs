/*
 * Builds the UI tree for one memo page: a clipped panel holding a tiled background, which in turn
 * holds a text label, a header button and a name sprite. Opening and closing animate by growing or
 * shrinking the panel's clip height each frame. Each page positions itself just under the previous
 * page's bottom edge, so the list reflows as heights change. The page's MemoPageDto is the shared
 * state: builder callbacks write measured heights into it and read positions back from it. Once
 * all three children exist, the background is sized and the children's SetChildPosition handlers
 * place them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Super個別メモを構築するクラス
/// </summary>
public static class MemoPageBuildHelper
{
    /// <summary>
    /// Shared by the label's font size and the background collider's offset, so changing it also
    /// moves the collider's top edge.
    /// </summary>
    const int FontSize = 20;
    const int NameImageHeight = 26;

    /// <summary>
    /// Super個別メモを構築する
    /// </summary>
    /// <param name="memoList">Super個別メモの一覧</param>
    /// <param name="idx">構築するメモの番号</param>
    /// <param name="adjustOffset">開閉時の位置調整</param>
    /// <returns>Super個別メモ</returns>
    public static IVFGameObjectBuilder Create(IList<MemoPageDto> memoList, int idx, Action<int> adjustOffset)
    {
        // Filled in by AddSetting once the panel object exists; the Update hook below dereferences
        // it, so setup must run before the first update.
        UIPanel panel = null;

        VFPanelBuilder memoItemParentBuilder = new VFPanelBuilder();

        memoItemParentBuilder.Name = PanelDepth.MemoItem.ToString();
        // A higher depth per index draws later pages over earlier ones where they overlap by
        // PageOverlapHeight.
        memoItemParentBuilder.Depth = 34 + idx;

        memoItemParentBuilder.Children.Add(CreateMemoLineBuilder(memoList, idx, adjustOffset));

        memoItemParentBuilder.AddSetting += (gameObject) =>
        {
            panel = gameObject.GetComponent<UIPanel>();

            // Zero softness gives a hard clip edge, so a partly closed page is cut off sharply at
            // CurrentHeight.
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.clipSoftness = new Vector2(0, 0);
        };

        // 表示領域更新.
        memoItemParentBuilder.Update += () =>
        {
            // CurrentHeight moves at ClosingSpeed and is clamped, so a full open or close takes
            // OffsetChangeTime: with BodyHeight 100, OpenHeight is 212, CloseHeight 97 and the
            // speed 575 per second, which gives 0.2 seconds.
            if (memoList[idx].IsOpen)
            {
                // 開く.
                memoList[idx].CurrentHeight += Time.deltaTime * memoList[idx].ClosingSpeed;
                if (memoList[idx].CurrentHeight > memoList[idx].OpenHeight)
                {
                    memoList[idx].CurrentHeight = memoList[idx].OpenHeight;
                }
            }
            else
            {
                // 閉じる.
                memoList[idx].CurrentHeight -= Time.deltaTime * memoList[idx].ClosingSpeed;
                if (memoList[idx].CurrentHeight < MemoPageDto.CloseHeight)
                {
                    memoList[idx].CurrentHeight = MemoPageDto.CloseHeight;
                }
            }

            // The clip rectangle is centred on the panel with height CurrentHeight;
            // MemoBgPositionY keeps the background's top at CurrentHeight / 2, so shrinking the
            // clip hides the bottom of the page first.
            panel.baseClipRegion = new Vector4(0, 0, ScreenUtil.DisplayWidth, memoList[idx].CurrentHeight);
        };

        // 表示領域下にずらす.
        memoItemParentBuilder.UpdatePosition += () =>
        {
            float memoDataBottom = 0;
            // Page 0's top edge is pinned at half the scroll view height; each later page's top is
            // the previous page's bottom edge plus PageOverlapHeight, using the PositionY that
            // page last stored.
            if (idx == 0)
            {
                memoDataBottom = MemoPageDto.ScrollViewHeight / 2f;
            }
            else
            {
                memoDataBottom = (memoList[idx - 1].PositionY) - (memoList[idx - 1].CurrentHeight / 2) + memoList[idx].PageOverlapHeight;
            }

            // Centre the page below its top edge. Example: ScrollViewHeight 800 and page 0 closed
            // at 97 give PositionY 351.5 and a bottom of 303; page 1's top is then 338 and its
            // centre 289.5.
            memoList[idx].PositionY = memoDataBottom - memoList[idx].CurrentHeight / 2;

            return new VFPosition(0, memoList[idx].PositionY, 0);
        };

        return memoItemParentBuilder;
    }

    /// <summary>
    /// Super個別メモの1行を構築する
    /// </summary>
    /// <param name="memoList">Super個別メモの一覧</param>
    /// <param name="idx">構築するメモの番号</param>
    /// <param name="adjustOffset">開閉時の位置調整</param>
    /// <returns>1行を納めるコンポーネント</returns>
    private static IVFGameObjectBuilder CreateMemoLineBuilder(IList<MemoPageDto> memoList, int idx, Action<int> adjustOffset)
    {
        UISprite mySprite = null;

        // Counts creation callbacks from the children, so the final layout runs only after all of
        // them have reported.
        int childrenCount = 0;
        int displayingChildrenCount = 0;

        VFGameObjectBuilder memoLineItemParentBuilder = new VFGameObjectBuilder();

        memoLineItemParentBuilder.NameAndDepth = MemoDepth.Background;
        memoLineItemParentBuilder.Sprite = MemoAtlas.Memo;
        memoLineItemParentBuilder.Width = (int)ScreenUtil.DisplayWidth;
        memoLineItemParentBuilder.SpriteType = UIBasicSprite.Type.Advanced;

        // 位置.
        memoLineItemParentBuilder.UpdatePosition += () =>
        {
            return new VFPosition(0, memoList[idx].MemoBgPositionY, 0);
        };

        var childrenList = new List<IVFGameObjectBuilder>();

        childrenList.Add(CreateMemoTextBuilder(memoList[idx]));         // メモ本文
        childrenList.Add(CreateMemoOutlineBuilder(memoList, idx, adjustOffset));     // ヘッダー
        childrenList.Add(CreateMemoCharaNameBuilder(memoList[idx]));    // キャラ名

        // Taken after the list is filled; the creation callbacks compare against it to detect the
        // last child.
        childrenCount = childrenList.Count;

        memoLineItemParentBuilder.Update += () =>
        {
            EnVisible(mySprite);
        };

        memoLineItemParentBuilder.AddSetting += (gameObject) =>
        {
            // Drag scroll views on the background and on each child let drags that start on the
            // memo scroll the enclosing view.
            gameObject.AddComponent<UIDragScrollView>();

            mySprite = gameObject.GetComponent<UISprite>();
            // Tiled left, centre and right parts let the background stretch to DisplayWidth
            // without scaling the texture.
            mySprite.leftType = UIBasicSprite.AdvancedType.Tiled;
            mySprite.centerType = UIBasicSprite.AdvancedType.Tiled;
            mySprite.rightType = UIBasicSprite.AdvancedType.Tiled;

            foreach (var children in childrenList)
            {
                children.Create(gameObject, (childGameObject) =>
                {
                    childGameObject.AddComponent<UIDragScrollView>();

                    displayingChildrenCount++;
                    // The last child to report triggers sizing of the background and placement of
                    // every child through the memo's SetChildPosition handlers, which read
                    // LabelHeight and OpenHeight.
                    if (displayingChildrenCount == childrenCount)
                    {
                        // 孫の表示幅が取得できたら
                        SetMemoBackPosition(gameObject, memoList, idx);
                        memoList[idx].SetChildPosition();   // 孫の座標をセットする
                    }
                });
            }

            // 押したものを展開するために当たり判定を設定
            BoxCollider collider = gameObject.GetComponent<BoxCollider>();
            // A height of OpenHeight minus 82, centred 41 down, spans from the background's bottom
            // up to OpenHeight / 2 - 82. That is the header's lower edge: ShadowHeight 20 plus
            // HeadHeight 62 below the top.
            collider.size = new Vector3(ScreenUtil.DisplayWidth, memoList[idx].OpenHeight - MemoPageDto.HeadHeight - FontSize);
            collider.center = new Vector3(0, -(FontSize + MemoPageDto.HeadHeight) / 2);
        };

        return memoLineItemParentBuilder;
    }

    /// <summary>
    /// Super個別メモのヘッダーを構築する
    /// </summary>
    /// <param name="memoList">Super個別メモの一覧</param>
    /// <param name="idx">構築するメモの番号</param>
    /// <param name="adjustOffset">開閉時の位置調整</param>
    /// <returns>ヘッダー</returns>
    private static IVFGameObjectBuilder CreateMemoOutlineBuilder(IList<MemoPageDto> memoList, int idx, Action<int> adjustOffset)
    {
        UISprite mySprite = null;
        GameObject parent = null;

        // The creation callback captures the object and sprite for later positioning and per-frame
        // visibility.
        VFButtonBuilder memoHeadBuilder = new VFButtonBuilder((gameObject) =>
        {
            parent = gameObject;
            mySprite = gameObject.GetComponent<UISprite>();
        });

        memoHeadBuilder.NameAndDepth = MemoDepth.Head;
        memoHeadBuilder.Sprite = MemoAtlas.Outline;
        memoHeadBuilder.SpriteType = UIBasicSprite.Type.Sliced;
        memoHeadBuilder.Width = (int)ScreenUtil.DisplayWidth;
        memoHeadBuilder.Height = MemoPageDto.HeadHeight;
        // The same colour for all three states keeps the header one colour whatever its state.
        memoHeadBuilder.Normal = memoList[idx].HeadColor;
        memoHeadBuilder.Hover = memoList[idx].HeadColor;
        memoHeadBuilder.Pressed = memoList[idx].HeadColor;
        EnVisible(mySprite);

        // Places the header OutLinePositionY from the background's centre, which puts its top edge
        // ShadowHeight below the background's top.
        memoList[idx].SetChildPosition += () =>
        {
            parent.transform.localPosition = new Vector3(0, memoList[idx].OutLinePositionY);
        };

        memoHeadBuilder.Update += () =>
        {
            EnVisible(mySprite);
        };

        // 課金情報は閉じない.
        if (idx != memoList.Count - 1)
        {
            memoHeadBuilder.OnClick += () =>
            {
                // Toggling only flips the flag; the panel's Update hook animates the height, and
                // adjustOffset receives the page index so it can react to the change.
                memoList[idx].IsOpen = !memoList[idx].IsOpen;
                adjustOffset(idx);
            };
        }

        return memoHeadBuilder;
    }

    /// <summary>
    /// Super個別メモの本文を構築する
    /// </summary>
    /// <param name="currentMemo">Super個別メモの情報</param>
    /// <returns>本文</returns>
    private static IVFGameObjectBuilder CreateMemoTextBuilder(MemoPageDto currentMemo)
    {
        UILabel mylabel = null;
        GameObject parent = null;

        VFLabelBuilder memoTextBuilder = new VFLabelBuilder((gameObject) =>
        {
            mylabel = gameObject.GetComponent<UILabel>();
            parent = gameObject;
        });

        memoTextBuilder.NameAndDepth = MemoDepth.MemoText;
        memoTextBuilder.Message = currentMemo.Text;
        memoTextBuilder.Font = ResourceFont.MainFont;
        memoTextBuilder.Alignment = NGUIText.Alignment.Left;
        // ResizeHeight lets wrapped text grow the label vertically at the fixed width set below,
        // which is the height LabelHeight records.
        memoTextBuilder.Overflow = UILabel.Overflow.ResizeHeight;
        memoTextBuilder.FontColor = Color.black;
        memoTextBuilder.FontSize = FontSize;
        memoTextBuilder.SpacingY = MemoPageDto.BetweenLine;

        memoTextBuilder.AddSetting += (gameObject) =>
        {
            // Records the label's scaled height for BodyHeight and LabelPositionY.
            currentMemo.LabelHeight = (int)(memoTextBuilder.Height * memoTextBuilder.LocalScale.y);
        };

        memoTextBuilder.Update += () =>
        {
            EnVisible(mylabel);
        };

        // TopMargin is applied on both sides, 15 each, so the text is 30 narrower than the screen.
        memoTextBuilder.Width = (int)ScreenUtil.DisplayWidth - MemoPageDto.TopMargin * 2;

        currentMemo.SetChildPosition += () =>
        {
            // LabelPositionY puts the text's top CloseHeight plus BetweenLine / 2 below the
            // background's top; the minus 2 moves it two more units down.
            parent.transform.localPosition = new Vector3(0, currentMemo.LabelPositionY - 2);
        };

        return memoTextBuilder;
    }

    /// <summary>
    /// Super個別メモのキャラ名を構築する
    /// </summary>
    /// <param name="currentMemo">Super個別メモの情報</param>
    /// <returns>キャラ名</returns>
    private static IVFGameObjectBuilder CreateMemoCharaNameBuilder(MemoPageDto currentMemo)
    {
        UISprite mySprite = null;
        GameObject parent = null;

        VFGameObjectBuilder memoSpriteBuilder = new VFGameObjectBuilder((gameObject) =>
        {
            mySprite = gameObject.GetComponent<UISprite>();
            mySprite.MakePixelPerfect();
            parent = gameObject;
        });

        memoSpriteBuilder.NameAndDepth = MemoDepth.MemoText;
        memoSpriteBuilder.Sprite = currentMemo.NameImage;

        memoSpriteBuilder.Update += () =>
        {
            EnVisible(mySprite);
        };

        currentMemo.SetChildPosition += () =>
        {
            // The left edge sits at x = -225 because half the scaled width is added; vertically
            // the sprite's centre is 45 below the background's top edge.
            parent.transform.localPosition = new Vector3(-225f + (memoSpriteBuilder.Width * memoSpriteBuilder.LocalScale.x / 2f), -45f + (currentMemo.OpenHeight / 2f));
        };

        return memoSpriteBuilder;
    }

    /// <summary>
    /// 利用可能なものを表示する
    /// </summary>
    /// <param name="component">コンポーネント</param>
    private static void EnVisible(UIWidget component)
    {
        // References stay null until each object's creation callback runs, so Update calls made
        // before that are skipped.
        if (component != null)
        {
            component.UpdateVisibility(true, true);
        }
    }

    /// <summary>
    /// 背景の座標を表示に合わせてセットする
    /// </summary>
    /// <param name="parent">背景のオブジェクト</param>
    /// <param name="memoList">Super個別メモの一覧</param>
    /// <param name="idx">対象のメモの番号</param>
    private static void SetMemoBackPosition(GameObject parent, IList<MemoPageDto> memoList, int idx)
    {
        var currentMemo = memoList[idx];
        // 本体情報で設定している高さは、入力した表示文字数に所依存しているため、折り返し時には高さの情報を手直しする.
        currentMemo.BodyHeight = currentMemo.LabelHeight + MemoPageDto.BetweenLine + 20;

        // For the last page, BodyHeight grows in steps of 29 until the other pages' headers plus
        // this OpenHeight, less the overlap, reach ScrollViewHeight. With three pages,
        // ScrollViewHeight 800 and BodyHeight 129, 17 steps give 622, OpenHeight 734 and 124 + 734
        // - 35 = 823. The loop ends because OpenHeight rises on every pass.
        if (idx == memoList.Count - 1)
        {
            // 課金情報の場合
            while (MemoPageDto.HeadHeight * (memoList.Count - 1) + currentMemo.OpenHeight - currentMemo.PageOverlapHeight < MemoPageDto.ScrollViewHeight)
            {
                currentMemo.BodyHeight += MemoPageDto.BetweenLine + 20;
            }
        }

        var mySprite = parent.GetComponent<UISprite>();
        // The background takes the full open size; the clip region, not the sprite, decides how
        // much of it is shown.
        mySprite.SetDimensions((int)ScreenUtil.DisplayWidth, currentMemo.OpenHeight);

        var panel = parent.GetComponentInParent<UIPanel>();

        // The starting height snaps straight to the open or closed value with no animation, and
        // the nearest UIPanel up the hierarchy gets its clip set at once.
        if (currentMemo.IsOpen)
        {
            currentMemo.CurrentHeight = currentMemo.OpenHeight;
        }
        else
        {
            currentMemo.CurrentHeight = MemoPageDto.CloseHeight;
        }

        panel.baseClipRegion = new Vector4(0, 0, ScreenUtil.DisplayWidth, currentMemo.CurrentHeight);
    }
}
