/*
 * Builds a JudgeResultDetailDto from the judge status detail response: forecast status, own rank,
 * total and per-plan vote counts, optional per-plan comments, and four reward file lists. The
 * vote, early-clear, forecast and ranking reward lists are all parsed the same way through
 * CreateOtokoFileDto. The vote-count and comment helpers match the ones in JudgeStatusDao.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査状況詳細DAOのクラスです.
/// </summary>
public class JudgeResultMapDetailDao : AbstractVFHttpConnectDicDao<JudgeResultDetailDto>
{

	public JudgeResultMapDetailDao(Action<JudgeResultDetailDto> callback)
		: base(callback)
	{
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.JudgeResultMapDetail; }
	}

	protected override JudgeResultDetailDto GetResult(VFJsonDictionary result)
	{
		JudgeResultDetailDto expansionResult = new JudgeResultDetailDto();

		//予想結果
		if (result.ContainsKey(JsonKey.forecast_result))
		{
			// The integer is cast straight to ForecastStatus; an absent key is treated as
			// NotForecast.
			expansionResult.ForecastResult = (ForecastStatus)result.GetInt(JsonKey.forecast_result);
		}
		else
		{
			expansionResult.ForecastResult = ForecastStatus.NotForecast;
		}

		//自分の順位
		expansionResult.Rank = result.GetInt(JsonKey.vote_rank);

		//得票数
		expansionResult.VoteCount = CreateVoteCountDto(result.GetJsonDic(JsonKey.vote_count));

		//キャラクターコメント
		if (result.ContainsKey(JsonKey.comment))
		{
			// CommentList stays unset when the response has no comment key.
			expansionResult.CommentList = CreateCommentListDto(result.GetJsonDic(JsonKey.comment));
		}

		//投票報酬おとこファイル
		var voteFileRewardList = new List<OtokoFileDto>();
		// Each reward list is assigned only when its dictionary exists. A present but empty
		// dictionary yields an empty list, while an absent one leaves the property unset.
		VFJsonDictionary voteFileJson = result.GetJsonDic(JsonKey.vote_reward_file_list);
		if (voteFileJson != null)
		{
			foreach (string key in voteFileJson.SortedKeys)
			{
				VFJsonDictionary json = voteFileJson.GetJsonDic(key);
				// Entries that are not dictionaries are skipped here and in the three lists below.
				if (json == null)
				{
					continue;
				}
				voteFileRewardList.Add(CreateOtokoFileDto(json));
			}
			expansionResult.VoteBonusFileList = voteFileRewardList;
		}

		//早期開示報酬おとこファイル
		var earlyReleaseFileReward = new List<OtokoFileDto>();
		// Early-clear rewards follow the same present/absent rule as the vote rewards.
		VFJsonDictionary earlyReleaseFileJson = result.GetJsonDic(JsonKey.early_clear_reward_file_list);
		if (earlyReleaseFileJson != null)
		{
			foreach (string key in earlyReleaseFileJson.SortedKeys)
			{
				VFJsonDictionary json = earlyReleaseFileJson.GetJsonDic(key);
				if (json == null)
				{
					continue;
				}
				earlyReleaseFileReward.Add(CreateOtokoFileDto(json));
			}
			expansionResult.EarlyClearBonusFileList = earlyReleaseFileReward;
		}

		//予想報酬おとこファイル

		var forecastFileReward = new List<OtokoFileDto>();
		// Forecast rewards follow the same rule.
		VFJsonDictionary forecastJson = result.GetJsonDic(JsonKey.forecast_reward_file_list);
		if (forecastJson != null)
		{
			foreach (string key in forecastJson.SortedKeys)
			{
				VFJsonDictionary json = forecastJson.GetJsonDic(key);
				if (json == null)
				{
					continue;
				}
				forecastFileReward.Add(CreateOtokoFileDto(json));
			}
			expansionResult.ForecastBonusFileList = forecastFileReward;
		}

		//順位報酬おとこファイル

		var rankingFileReward = new List<OtokoFileDto>();
		// Ranking rewards follow the same rule.
		VFJsonDictionary rankingFileJson = result.GetJsonDic(JsonKey.ranking_reward_file_list);
		if (rankingFileJson != null)
		{
			foreach (string key in rankingFileJson.SortedKeys)
			{
				VFJsonDictionary json = rankingFileJson.GetJsonDic(key);
				if (json == null)
				{
					continue;
				}
				rankingFileReward.Add(CreateOtokoFileDto(json));
			}
			expansionResult.RankingBonusFileList = rankingFileReward;
		}

		return expansionResult;
	}

	/// <summary>
	/// plan_by is read without a null check, so vote_count must contain it. VoteCountAmount comes
	/// from amount as sent and is not summed from a to d.
	/// </summary>
	private JudgeStatusVoteCountDto CreateVoteCountDto(VFJsonDictionary json)
	{
		var voteTicketDto = new JudgeStatusVoteCountDto();
		voteTicketDto.VoteCountAmount = json.GetInt(JsonKey.amount);
		VFJsonDictionary voteJson = json.GetJsonDic(JsonKey.plan_by);
		voteTicketDto.VoteCountA = voteJson.GetInt(JsonKey.a);
		voteTicketDto.VoteCountB = voteJson.GetInt(JsonKey.b);
		voteTicketDto.VoteCountC = voteJson.GetInt(JsonKey.c);
		voteTicketDto.VoteCountD = voteJson.GetInt(JsonKey.d);

		return voteTicketDto;
	}

	private JudgeStatusCommentListDto CreateCommentListDto(VFJsonDictionary json)
	{
		var commentListDto = new JudgeStatusCommentListDto();

		// Each plan's comment is set only if its key exists; a missing plan leaves that CommentA
		// to CommentD property unset.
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
		// Only CommentType.Bad gets the bad background. Every other value cast from the integer,
		// including ones outside the enum, gets the good background.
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

	private OtokoFileDto CreateOtokoFileDto(VFJsonDictionary json)
	{
		var dto = new OtokoFileDto();
		// Acquired files (get_flag true) read the full record. Unacquired files read only number,
		// rarity and the condition texts and use a fixed question-mark thumbnail, so their other
		// fields keep their defaults.
		if (json.GetBool(JsonKey.get_flag))
		{
			dto.OtokoFileId = json.GetInt(JsonKey.otoko_file_id);

			string thumbnailFileName = json.GetString(JsonKey.thumbnail_file_name);
			// A null or empty thumbnail name leaves OtokoFileThumbnail unset instead of creating a
			// texture with no name.
			if (!string.IsNullOrEmpty(thumbnailFileName))
			{
				dto.OtokoFileThumbnail = new DlTexture(thumbnailFileName);
			}
			dto.OtokoFileImageName = json.GetString(JsonKey.otoko_file_name);
			dto.Rarity = json.GetInt(JsonKey.rarity);
			dto.FileTitle = new VFMessage(json.GetString(JsonKey.file_title));
			dto.FileNumber = json.GetInt(JsonKey.file_number);
			dto.StillFileName = json.GetString(JsonKey.still_file_name);
			dto.CharacterComment = new VFMessage(json.GetString(JsonKey.character_comment));
			dto.GetConditionTitle = new VFMessage(json.GetString(JsonKey.get_condition_title));
			dto.GetConditionCaption = new VFMessage(json.GetString(JsonKey.get_condition_caption));
			dto.HeroineComment = new VFMessage(json.GetString(JsonKey.heroine_comment));
			dto.HeroineCommentTextureName = json.GetString(JsonKey.heroine_file_name);
			dto.StoryId = json.GetInt(JsonKey.remember_story_id);
			dto.VoiceFileName = json.GetString(JsonKey.voice_file_name);
			dto.CharacterCommentImageName = json.GetString(JsonKey.character_comment_frame_file_name);
			// IsGained is assigned only in this branch, where get_flag is already true; unacquired
			// files keep its default.
			dto.IsGained = json.GetBool(JsonKey.get_flag);
			dto.LastUpdate = json.GetLong(JsonKey.last_update);
			dto.PopupBase = new DlTexture(json.GetString(JsonKey.popup_base_file_name));
			dto.CharacterCommentNameText = new VFMessage(json.GetString(JsonKey.character_comment_name_text));
		}
		else
		{
			// The condition texts are kept for locked files so the UI can show how to obtain them.
			dto.FileNumber = json.GetInt(JsonKey.file_number);
			dto.Rarity = json.GetInt(JsonKey.rarity);
			dto.OtokoFileThumbnail = new DlTexture("object_event_icon_otokofile_question.png");
			dto.GetConditionTitle = new VFMessage(json.GetString(JsonKey.get_condition_title));
			dto.GetConditionCaption = new VFMessage(json.GetString(JsonKey.get_condition_caption));
		}

		return dto;
	}

	private enum JsonKey
	{
		forecast_result, // 予想結果

		vote_rank, // 自分の順位
		vote_count, // 得票数

		amount, // totalString,
		plan_by, // voteByPlanJson,
		a, // 得票数A
		b, // 得票数B
		c, // 得票数C
		d, // 得票数D

		early_clear_reward_file_list, // EarlyClear報酬ファイルリストJSONデータ

		rarity, // レアリティ
		file_number, // ファイルナンバー
		get_condition_title, // 取得条件表示文字列２行目
		get_condition_caption, // 取得条件表示文字列１行目
		get_flag, // 獲得フラグ
		thumbnail_file_name, // サムネイルファイル名
		otoko_file_name, // おとこファイル名
		file_title, // タイトル名
		popup_base_file_name, // ポップアップ表示ファイル名
		still_file_name, // コレクション表示ファイル名
		download_still_file_name, // ダウンロードファイルダイアクトリ内存在ファイル名
		character_comment, // キャラクターのコメント
		character_comment_frame_file_name, // キャラクターのコメント表示フレーム画像
		character_comment_label_file_name, // ビジュアルコメントの画像
		heroine_comment, // ヒロインのコメント
		heroine_file_name, // ヒロインのキャラクター画像
		remember_story_id, // 入手した時のメモリーストーリー
		voice_file_name, // VoiceファイルURL
		otoko_file_id, // おとこファイルID
		last_update, // ダウンロードに利用する
		character_comment_name_text, // キャラの名前表示画像（対応時は画像になる）

		vote_reward_file_list, // 得票報酬ファイルリストJSONデータ
		forecast_reward_file_list, // 予想的中報酬ファイルリストJSONデータ
		ranking_reward_file_list, // 順位報酬ファイルリストJSONデータ


		comment, // コメント
		body, // コメント本文
		comment_type, // コメントのタイプ(ＯＫのいづれか)
		age, // コメント投稿者の年齢
		job, // コメント投稿者の職業
	}

}
