/*
 * Builds a JudgeStatusDto from the judge status response: a logo texture named after m_judge_id,
 * the owned card count, total and per-plan vote counts, and optional forecast images and per-plan
 * comments. The vote-count and comment helpers match the ones in JudgeResultMapDetailDao. Forecast
 * and comment data are read only when their keys exist.
 */
using System;
using LANNEZO.Core;

/// <summary>
/// 審査状況DAOのクラスです.
/// </summary>
public class JudgeStatusDao : AbstractVFHttpConnectDicDao<JudgeStatusDto>
{

	public JudgeStatusDao(Action<JudgeStatusDto> callback)
		: base(callback)
	{
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.JudgeStatus; }
	}

	protected override JudgeStatusDto GetResult(VFJsonDictionary result)
	{
		var dto = new JudgeStatusDto();

		//審査ID
		dto.LogoImage = new DlTexture("bar_judge_status_result_detail_common_" + result.GetInt(JsonKey.m_judge_id) + ".png");

		//投票所持数
		dto.OwnCardCount = result.GetInt(JsonKey.judge_card_count);

		//得票数
		dto.VoteCountInfo = CreateVoteCountDto(result.GetJsonDic(JsonKey.vote_count));

		//予想集計
		if (result.ContainsKey(JsonKey.forecast))
		{
			// When forecast is absent, ForecastInfo stays unset.
			dto.ForecastInfo = CreateForecastDto(result.GetJsonDic(JsonKey.forecast));
		}

		//コメント一覧
		if (result.ContainsKey(JsonKey.comment))
		{
			dto.CommentInfo = CreateCommentListDto(result.GetJsonDic(JsonKey.comment));
		}

		return dto;
	}

	private JudgeStatusVoteCountDto CreateVoteCountDto(VFJsonDictionary json)
	{
		var voteCountDto = new JudgeStatusVoteCountDto();
		voteCountDto.VoteCountAmount = json.GetInt(JsonKey.amount);
		// plan_by is read without a null check, so vote_count must contain it; amount is taken as
		// sent, not summed.
		VFJsonDictionary voteJson = json.GetJsonDic(JsonKey.plan_by);
		voteCountDto.VoteCountA = voteJson.GetInt(JsonKey.a);
		voteCountDto.VoteCountB = voteJson.GetInt(JsonKey.b);
		voteCountDto.VoteCountC = voteJson.GetInt(JsonKey.c);
		voteCountDto.VoteCountD = voteJson.GetInt(JsonKey.d);

		return voteCountDto;
	}

	private JudgeStatusForecastDto CreateForecastDto(VFJsonDictionary json)
	{

		// Here the keys a to d hold image file names, each wrapped in a DlTexture, unlike the
		// integer counts read under plan_by.
		return new JudgeStatusForecastDto()
		{
			ApproachA = new DlTexture(json.GetString(JsonKey.a)),
			ApproachB = new DlTexture(json.GetString(JsonKey.b)),
			ApproachC = new DlTexture(json.GetString(JsonKey.c)),
			ApproachD = new DlTexture(json.GetString(JsonKey.d))
		};
	}

	private JudgeStatusCommentListDto CreateCommentListDto(VFJsonDictionary json)
	{
		var commentListDto = new JudgeStatusCommentListDto();

		// Each plan's comment is set only if its key exists; missing plans leave that property
		// unset.
		if (json.ContainsKey(JsonKey.a))
		{
			commentListDto.CommentA = CreateCommentDto(json.GetJsonDic(JsonKey.a));
		}
		if (json.ContainsKey(JsonKey.b))
		{
			commentListDto.CommentB = CreateCommentDto(json.GetJsonDic(JsonKey.b));
		}
		if (json.ContainsKey(JsonKey.c))
		{
			commentListDto.CommentC = CreateCommentDto(json.GetJsonDic(JsonKey.c));
		}
		if (json.ContainsKey(JsonKey.d))
		{
			commentListDto.CommentD = CreateCommentDto(json.GetJsonDic(JsonKey.d));
		}

		return commentListDto;
	}

	private JudgeStatusCommentDto CreateCommentDto(VFJsonDictionary json)
	{
		var commentDto = new JudgeStatusCommentDto();

		commentDto.Type = (CommentType)json.GetInt(JsonKey.comment_type);
		// Only CommentType.Bad gets the bad background; any other value gets the good one.
		if (commentDto.Type == CommentType.Bad)
		{
			commentDto.Background = JudgeCommentAtlas.BadComment;
		}
		else
		{
			commentDto.Background = JudgeCommentAtlas.GoodComment;
		}
		commentDto.Body = new VFMessage(json.GetString(JsonKey.body));
		commentDto.Age = json.GetInt(JsonKey.age);
		commentDto.Job = json.GetString(JsonKey.job);

		return commentDto;
	}

	/// <summary>
	/// The keys a to d are shared by the plan_by counts, the forecast image names and the comment
	/// entries.
	/// </summary>
	private enum JsonKey
	{
		m_judge_id, // 審査ID
		judge_card_count, // 審査カード所持数

		vote_count, // 得票数
		amount, // totalString,
		plan_by, // voteByPlanJson,
		a, // 得票数A
		b, // 得票数B
		c, // 得票数C
		d, // 得票数D
		forecast, // 順位予想集計

		comment, // コメント
		body, // コメント本文
		comment_type, // コメントのタイプ(ＯＫのいづれか)
		age, // コメント投稿者の年齢
		job, // コメント投稿者の職業
	}


}
