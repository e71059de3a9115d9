/*
 * Builds a JudgeResultEffectDto from the judge result effect response. The character ranking is
 * always read. The forecast part is filled only when the response has a non-empty forecast
 * dictionary: the user's forecast, the actual order, the success flag and the reward thumbnail and
 * rarity. The private Create methods turn each JSON entry into one DTO and derive image names from
 * the character ID.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 審査結果演出のDAOのクラスです
/// </summary>
public class JudgeResultEffectDao : AbstractVFHttpConnectDicDao<JudgeResultEffectDto>
{
	public JudgeResultEffectDao(Action<JudgeResultEffectDto> callback)
		: base(callback)
	{

	}

	protected override IVFCgi Cgi
	{
		get
		{
			return WebCgi.JudgeResultEffect;
		}
	}

	protected override JudgeResultEffectDto GetResult(VFJsonDictionary result)
	{
		JudgeResultEffectDto dto = new JudgeResultEffectDto();

		//審査結果取得
		VFJsonArray jsonCharaRankingList = result.GetJsonArray(JsonKey.chara_ranking);
		// CharaRanking keeps the array order; chara_ranking is used without a null check, so the
		// response must contain it.
		dto.CharaRanking = new List<JudgeResultCharaRankingDto>();
		for (int i = 0; i < jsonCharaRankingList.Count; i++)
		{
			dto.CharaRanking.Add(CreateRankingDto(jsonCharaRankingList.GetJsonDic(i)));
		}

		//予想確認
		VFJsonDictionary forecastJson = result.GetJsonDic(JsonKey.forecast);
		// With no forecast section the DTO is returned early, and IsForecastSuccess, UserForecast,
		// ResultRanking and the reward fields keep their defaults.
		if (forecastJson == null || forecastJson.Count == 0)
		{
			return dto;
		}

		dto.IsForecastSuccess = forecastJson.GetBool(JsonKey.forecast_result);

		List<JudgeResultForecastDto> userForecast = new List<JudgeResultForecastDto>();
		VFJsonDictionary userForecastJson = forecastJson.GetJsonDic(JsonKey.user_forecast);
		// Entries are added in SortedKeys order and then reversed, so keys ordered 1, 2, 3 end up
		// as entries 3, 2, 1.
		foreach (string key in userForecastJson.SortedKeys)
		{
			userForecast.Add(CreateUserForecastDto(userForecastJson.GetJsonDic(key)));
		}
		userForecast.Reverse();
		dto.UserForecast = userForecast;

		List<JudgeResultForecastDto> forecastResult = new List<JudgeResultForecastDto>();
		VFJsonDictionary forecastResultJson = forecastJson.GetJsonDic(JsonKey.chara_result);
		// Same order rule as the user forecast: the reverse of SortedKeys order.
		foreach (string key in forecastResultJson.SortedKeys)
		{
			forecastResult.Add(CreateForecastDto(forecastResultJson.GetJsonDic(key)));
		}
		forecastResult.Reverse();
		dto.ResultRanking = forecastResult;

		// On success the reward thumbnail name comes from the response; otherwise a fixed local
		// unacquired icon is shown. The rarity is read in both cases.
		if (dto.IsForecastSuccess)
		{
			dto.RewardThumbnail = new DlTexture(forecastJson.GetString(JsonKey.forecast_perfect_chara_file_thumbnail_image_filename));
		}
		else
		{
			dto.RewardThumbnail = new DlTexture("icon_unacquired_otokofile_rarity_2.png");
		}
		dto.RewardRarity = forecastJson.GetInt(JsonKey.forecast_perfect_chara_file_rarity);

		return dto;
	}

	/// <summary>
	/// Title and plan plate images come from server file names, while the bust-up and name images
	/// are built from CharaId; for example, CharaId 7 gives object_chara_bustup_large_7.png.
	/// </summary>
	private JudgeResultCharaRankingDto CreateRankingDto(VFJsonDictionary json)
	{
		JudgeResultCharaRankingDto ret = new JudgeResultCharaRankingDto();
		ret.Rank = json.GetInt(JsonKey.rank);
		ret.CharaId = json.GetInt(JsonKey.chara_id);
		ret.VoteCount = json.GetInt(JsonKey.vote_count);
		ret.Plan = (PlanType)json.GetInt(JsonKey.plan_type);
		ret.CharaComment = json.GetString(JsonKey.chara_comment);
		ret.ApproachTitle = new DlTexture(json.GetString(JsonKey.result_image_file_name));
		ret.PlanPlateImage = new DlTexture(json.GetString(JsonKey.plan_plate_image_file_name));
		ret.CharaImage = new DlTexture("object_chara_bustup_large_" + ret.CharaId + ".png");
		ret.CharaNameImage = new DlTexture("object_judge_result_chara_name_" + ret.CharaId + ".png");
		return ret;
	}

	/// <summary>
	/// Differs from CreateUserForecastDto only in the key that holds the character ID (m_chara_id
	/// here, forecast_m_chara_id there). Both cast sort_number to PlanType.
	/// </summary>
	private JudgeResultForecastDto CreateForecastDto(VFJsonDictionary json)
	{
		JudgeResultForecastDto ret = new JudgeResultForecastDto();
		ret.CharaId = json.GetInt(JsonKey.m_chara_id);
		ret.Plan = (PlanType)json.GetInt(JsonKey.sort_number);
		ret.NameImage = new DlTexture("object_chara_name_straight_" + ret.CharaId + ".png");
		return ret;
	}

	private JudgeResultForecastDto CreateUserForecastDto(VFJsonDictionary json)
	{
		JudgeResultForecastDto ret = new JudgeResultForecastDto();
		ret.CharaId = json.GetInt(JsonKey.forecast_m_chara_id);
		ret.Plan = (PlanType)json.GetInt(JsonKey.sort_number);
		ret.NameImage = new DlTexture("object_chara_name_straight_" + ret.CharaId + ".png");
		return ret;
	}

	private enum JsonKey
	{
		chara_ranking,                  //投票数（高い順）

		chara_id,                       //キャラクターID
		vote_count,                     //票数
		chara_comment,                  //キャラコメント
		result_image_file_name,         //結果発表画像ファイル名
		plan_plate_image_file_name,     //プランプレート画像
		rank,                           //順位
		plan_type,                      //プランタイプ

		forecast,                       //予想結果

		user_forecast,                  //ユーザーの予想（投票数多い順）
		forecast_m_chara_id,            //キャラID

		chara_result,                   //実際のキャラクター順位（投票数多い順）
		m_chara_id,                     //キャラID
		sort_number,                    //予想順位

		forecast_result,                //予想結果
		forecast_perfect_chara_file_thumbnail_image_filename,//報酬おとこファイルサムネイル
		forecast_perfect_chara_file_rarity,             //報酬おとこファイル希少度
	}



}
