/*
 * Holds the ranking bonus tab's data: the event period text, the bonus delivery date text and the
 * list of bonus entries shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class EventRankingBonusTabDto
{
    /// <summary>
    /// イベント開催期間
    /// </summary>
    public String EventOpenTerm
    {
        get;
        set;
    }

    /// <summary>
    /// ボーナス配布日テキスト
    /// </summary>
    public String BonusGiveDate
    {
        get;
        set;
    }

    /// <summary>
    /// ファイルリスト
    /// </summary>
    public IList<EventRankingBonusDto> BonusList
    {
        get;
        set;
    }
}
