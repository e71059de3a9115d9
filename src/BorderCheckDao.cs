using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ランキングボーダーのモテ道ＡＰＩ。
/// </summary>
public class BorderCheckDao : AbstractVFHttpConnectDicDao<IDictionary<int, int>> {
	public BorderCheckDao(Action<IDictionary<int, int>> callback) : base(callback) { }

	protected override IVFCgi Cgi {
		get { return WebCgi.BorderCheck; }
	}

	/// <summary>
	/// Each key of border_list is a rank written as a string, and its value is the motedo that rank
	/// needs. For example, {"1": 500} maps 1 to 500. A non-numeric key makes int.Parse throw.
	/// </summary>
	protected override IDictionary<int, int> GetResult(VFJsonDictionary result) {
		var dic = new Dictionary<int, int>();
		VFJsonDictionary border = result.GetJsonDic(Key.border_list);
		if (border == null) {
			return dic;
		}
		foreach (string key in border.SortedKeys) {
			dic[int.Parse(key)] = border.GetInt(key, 0);
		}
		return dic;
	}

	enum Key {
		border_list,
	}
}
