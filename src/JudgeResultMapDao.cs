/*
 * Turns the judge_list response into a list of PastJudgeDto, one per entry in SortedKeys order,
 * each holding a judge ID and an icon texture.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 過去審査ID取得処理のDAOクラス
/// </summary>
public class JudgeResultMapDao : AbstractVFHttpConnectDicDao<IList<PastJudgeDto>>
{

	public JudgeResultMapDao(Action<IList<PastJudgeDto>> callback)
		: base(callback)
	{

	}

	protected override IVFCgi Cgi
	{
		get
		{
			return WebCgi.JudgeResultMap;
		}
	}

	protected override IList<PastJudgeDto> GetResult(VFJsonDictionary result)
	{
		VFJsonDictionary JudgeList = result.GetJsonDic(JsonKey.judge_list);
		// Returns null rather than an empty list when judge_list is missing or empty, so the
		// callback must handle null.
		if (JudgeList == null || JudgeList.Count == 0)
		{
			return null;
		}

		IList<PastJudgeDto> ret = new List<PastJudgeDto>();

		foreach (string key in JudgeList.SortedKeys)
		{
			VFJsonDictionary i = JudgeList.GetJsonDic(key);
			PastJudgeDto dto = new PastJudgeDto();
			dto.JudgeId = i.GetInt(JsonKey.m_judge_id);
			dto.JudgeIcon = new DlTexture(i.GetString(JsonKey.icon_image_file_name));
			ret.Add(dto);
		}

		return ret;
	}

	private enum JsonKey
	{
		judge_list,         // 審査一覧情報JSONデータ

		m_judge_id,         // 審査ID
		icon_image_file_name,   // アイコン画像
	}
}
