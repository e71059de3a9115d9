/*
 * Holds one memo page's content and open or closed state, together with the layout constants and
 * the derived heights and offsets that the build helper reads each frame. Heights are built from
 * fixed parts: CloseHeight is header, shadow and top margin, and OpenHeight adds BodyHeight and
 * the bottom margin. Per page, only BodyHeight, LabelHeight, CurrentHeight and PositionY change.
 * SetChildPosition gathers the children's positioning handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Super個別1ページ表示情報
/// </summary>
public class MemoPageDto
{
	/// <summary>バックボタンの高さ.</summary>
	private const int BackButtonHeight = 58;

	/// <summary>個別メモ全体の画面いっぱいからのはみ出し量.</summary>
	private const int CaveInHeader = 10;

    /// <summary>開閉にかかる時間</summary>
    public const float OffsetChangeTime = 0.2f;

    public const int ShadowHeight = 20;

    /// <summary>個別メモ各行の間隔</summary>
    public const int BetweenLine = 9;

    private const int Margin = 15;

    /// <summary>個別メモヘッダーの高さ</summary>
    public const int HeadHeight = 62;

    /// <summary>個別メモの表示エリアの高さ</summary>
    public static readonly int ScrollViewHeight = (int)ScreenUtil.BodyAreaHeight - BackButtonHeight + CaveInHeader;

    /// <summary>
    /// 62 + 20 + 15 = 97: header, shadow and top margin.
    /// </summary>
    public static readonly int CloseHeight = HeadHeight + ShadowHeight + TopMargin;

    public IVFSprite NameImage { get; set; }

    /// <summary>Super個別の1枚分のリスト</summary>
    public List<string> ItemList { get; set; }

    /// <summary>Super個別ヘッダーの色</summary>
    public Color HeadColor { get; set; }

    /// <summary>Super個別メモが開いているか</summary>
    public bool IsOpen { get; set; }

    /// <summary>Super個別メモの本文（各行を改行で連結）</summary>
    public IVFMessage Text
    {
        // A null ItemList gives an empty message; otherwise the items are joined with new lines.
        get
        {
            string tmpComment = string.Empty;

            if (ItemList != null)
            {
                tmpComment = VFStringUtil.ConcatNewLine(this.ItemList.ToArray());
            }

            return new VFMessage(tmpComment);
        }
    }

    public static float ScrollViewPositionY
    {
        get
        {
            // The centre of the scroll view, which sits directly above the back button at the
            // bottom of the body area.
            return (ScreenUtil.BodyAreaBottom + BackButtonHeight) + (ScrollViewHeight / 2f);
        }
    }

    /// <summary>バックボタンの座標情報.</summary>
    public static VFPosition BackButtonPosition
    {
        get
        {
            return new VFPosition(0, ScreenUtil.BodyAreaBottom + (BackButtonHeight / 2), 0);
        }
    }

    public float CurrentHeight { get; set; }

    /// <summary>Super個別メモを開いた時の高さ</summary>
    public int OpenHeight { get { return CloseHeight + BodyHeight + BottomMargin; } }

    /// <summary>
    /// Open minus closed height over OffsetChangeTime, so every page takes 0.2 seconds to open or
    /// close whatever its size.
    /// </summary>
    public float ClosingSpeed { get { return (this.OpenHeight - CloseHeight) / OffsetChangeTime;} }

    public float PositionY { get; set; }

    public int PageOverlapHeight { get { return 35; } }

    public float OutLinePositionY { get { return this.OpenHeight / 2f - MemoPageDto.ShadowHeight - (MemoPageDto.HeadHeight / 2); } }

    public float LabelPositionY { get { return this.OpenHeight / 2f - CloseHeight - (MemoPageDto.BetweenLine / 2f) - (this.LabelHeight / 2f); } }

    /// <summary>
    /// Shifts the background so its top stays at CurrentHeight / 2; closed at 97 with OpenHeight
    /// 212, this gives -57.5.
    /// </summary>
    public float MemoBgPositionY { get { return (this.CurrentHeight - this.OpenHeight) / 2; } }

    /// <summary>
    /// Each child builder appends its positioning handler, and one invocation places all of them.
    /// </summary>
    public Action SetChildPosition { get; set; }

    public static int TopMargin { get { return Margin; } }

    public static int BottomMargin { get { return Margin; } }

    public int LabelHeight { get; set; }

    public int BodyHeight { get; set; }
}
