/*
 * Converts the WebCgi.VoteRankingBorderCheck response into a map from each rank to the vote count
 * judged for that rank, read from the rank_list object.
 */
using System.Collections.Generic;

public class VoteRankingBorderCheckDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<IDictionary<int, int>>
{
	public VoteRankingBorderCheckDao(System.Action<IDictionary<int, int>> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.VoteRankingBorderCheck;
		}
	}

	protected override bool IsShowIndicator
	{
		get
		{
			return true;
		}
	}

	protected override bool IsHideIndicator
	{
		get
		{
			return true;
		}
	}

	protected override IDictionary<int, int> GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		if (result == null || result.Count == 0)
		{
			return null;
		}
		IDictionary<int, int> dto = new Dictionary<int, int>();
		LANNEZO.Core.VFJsonDictionary dicByKey = result.GetJsonDic(Key.rank_list);
		if (dicByKey == null)
		{
			// An empty response gives null, but a response without rank_list gives an empty map.
			return dto;
		}
		foreach (string key in dicByKey.SortedKeys)
		{
			// Keys must be integer text: an entry "10" with judge_vote_count 500 adds 10 mapped to
			// 500. A non-numeric key makes int.Parse throw, and two keys that parse to one number
			// make Add throw.
			dto.Add(int.Parse(key), dicByKey.GetJsonDic(key).GetInt(Key.judge_vote_count, 0));
		}
		return dto;
	}

	private enum Key
	{
		rank_list,
		judge_vote_count
	}
}
