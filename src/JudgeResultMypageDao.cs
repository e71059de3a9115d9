/*
 * Builds a JudgeResultMypageDto: a banner texture whose name is built from matching_chara_id, and
 * the next judge start date formatted as display text.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// 審査結果マイページDAOのクラスです
/// </summary>
public class JudgeResultMypageDao : AbstractVFHttpConnectDicDao<JudgeResultMypageDto>
{

	public JudgeResultMypageDao(Action<JudgeResultMypageDto> callback)
		: base(callback)
	{
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.JudgeResultMypage; }
	}

	protected override JudgeResultMypageDto GetResult(VFJsonDictionary result)
	{
		var dto = new JudgeResultMypageDto();

		dto.MatchingCharaImage = new DlTexture("object_judge_result_mypage_banner_" + result.GetInt(JsonKey.matching_chara_id) + ".png");

		DateTime date = DateTime.MinValue;
		// If parsing fails, TryParse sets date to DateTime.MinValue, so the text reads 1月1日 0:00～.
		DateTime.TryParse(result.GetString(JsonKey.next_judge_start_date), out date);
		dto.NextJudgeStartDate = new VFMessage(date.ToString("M月d日 H:mm～"));

		return dto;
	}

	private enum JsonKey
	{
		matching_chara_id,
		next_judge_start_date,
	}
}
