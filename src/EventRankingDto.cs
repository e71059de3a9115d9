using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// This holds the player's ranking state plus the border and user lists shown on the ranking
/// screen.
/// </summary>
public class EventRankingDto
{
    /// <summary>
    /// 順位
    /// </summary>
    public int Rank
    {
        get;
        set;
    }

    /// <summary>
    /// イベントモテ道値
    /// </summary>
    public int EventMotedo
    {
        get;
        set;
    }

    /// <summary>
    /// 自身のファイル
    /// </summary>
    public IVFTexture MyFile
    {
        get;
        set;
    }

    /// <summary>
    /// 自身のファイル取得済みか
    /// </summary>
    public bool IsMyFileSet
    {
        get;
        set;
    }

    /// <summary>
    /// 更新日
    /// </summary>
    public IVFMessage UpdateDate
    {
        get;
        set;
    }

    /// <summary>
    /// ボーダー一覧
    /// </summary>
    public IList<EventRankingBorderDto> BorderList
    {
        get;
        set;
    }

    /// <summary>
    /// ユーザーランキング
    /// </summary>
    public IList<EventRankingUserDto> UserRankList
    {
        get;
        set;
    }

    /// <summary>
    /// 表示ボーダーID
    /// </summary>
    public int DisplayBorderId
    {
        get;
        set;
    }

    /// <summary>
    /// 発表日
    /// </summary>
    public IVFMessage AnnounceDate
    {
        get;
        set;
    }

    /// <summary>
    /// ボーダー集計中か
    /// </summary>
    public Boolean IsCalculating
    {
        get;
        set;
    }

    /// <summary>
    /// ランキング対象になっているか
    /// </summary>
    public Boolean IsWithinBonusRange
    {
        get;
        set;
    }
}
