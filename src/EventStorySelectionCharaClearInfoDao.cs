/*
 * Collects the answer numbers of the choices marked cleared in the story-selection response.
 * GetResult returns null for an empty response. Otherwise it walks choice_answer_list in array
 * order and keeps the choice_answer_number of each entry whose clear_flag is true.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// イベントストーリーの選択クリア済みキャラ取得。
/// </summary>
public class EventStorySelectionCharaClearInfoDao : AbstractVFHttpConnectDicDao<List<Int32>>
{
    /// <summary>
    /// Json解析キー。
    /// </summary>
    private enum JsonKey
    {
        /// <summary>
        /// 解答リスト。
        /// </summary>
        choice_answer_list, 
        /// <summary>
        /// 解答番号。
        /// </summary>
        choice_answer_number,
        /// <summary>
        /// クリア判定。
        /// </summary>
        clear_flag, 
    }

    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public EventStorySelectionCharaClearInfoDao(Action<List<Int32>> callback) : base(callback) { }

    /// <summary>
    /// URIスキーマ・名称。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventStorySelectionChara; }
    }

    /// <summary>
    /// 結果を取り出す。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>解析結果</returns>
    protected override List<Int32> GetResult(VFJsonDictionary result)
    {
        // The list is created before the empty check, so an empty response yields null, while a
        // response with no cleared choices yields an empty list.
        List<Int32> ret = new List<int>();

        if (result.Count == 0)
        {
            return null;
        }
        
        VFJsonArray choiceList = result.GetJsonArray(JsonKey.choice_answer_list);
        for (Int32 i = 0, n = choiceList.Count; i < n; i++)
        {
            VFJsonDictionary choice = choiceList.GetJsonDic(i);
            // An absent clear_flag counts as not cleared.
            if (choice.GetBool(JsonKey.clear_flag, false) == false)
            {
                continue;
            }

            // A missing number is added as 0, so 0 can appear in the result.
            ret.Add(choice.GetInt(JsonKey.choice_answer_number, 0));
        }

        return ret;
    }
}
