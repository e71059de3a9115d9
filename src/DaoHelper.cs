using LANNEZO.Core;

/// <summary>
/// API結果の共通チェック
/// </summary>
public static class DaoHelper
{
	private enum Key
	{
		//APIレスポンス時のエラー検査用キー
		ERROR_CODE,
		//メンテナンス終了日時
		maintenance_end_date,
		//ユーザステータス
		user_status,
		reg_step,
		last_name,
		first_name,
		coin_count,
		ticket_count,
		daily_free_ticket,
		stamina,
		free_stamina,
		motedo_score,
		doubt_two_motedo_score,
		doubt_three_motedo_score,
		event_motedo_score,
		submission_flag,
		incentive_open_flag,
		popular_tab_open_flag,
		age,
		job,
		//審査ステータス
		judge_status,
		judge_open_flag,
		m_judge_id,
		happy_hour_flag,
		happy_hour_get_rate,
		judge_card_count,
		vote_end_date,
		vote_ranking_bonus_give_date,
		forecast_end_date,
		judge_end_date,
		vote_ranking_last_update_date,
		vote_plan_list,
		comment_term_end_flag,
		send_comment_end_date,
	}

	/// <summary>
	/// メンテナンス中
	/// </summary>
	private const int MaintenanceErrorCode = 900;

	/// <summary>
	/// バージョンUPが必要(dupコード:999)
	/// </summary>
	private const int VersionUpErrorCode = 999;

	/// <summary>
	/// Maintenance and version-up codes move to their scene and reject the result; every other
	/// result is left to its caller. The user's and the judge's status that come with a result are kept in the session.
	/// </summary>
	public static bool CheckCommonData(VFJsonDictionary dic, VFAsyncTaskOperation operation)
	{
		if (dic.ContainsKey(Key.user_status))
		{
			SetUserStatus(dic.GetJsonDic(Key.user_status));
		}
		if (dic.ContainsKey(Key.judge_status))
		{
			SetJudgeStatus(dic.GetJsonDic(Key.judge_status));
		}
		if (!dic.ContainsKey(Key.ERROR_CODE))
		{
			return true;
		}
		switch (dic.GetInt(Key.ERROR_CODE))
		{
			case MaintenanceErrorCode:
				MaintenancePopUpBuildHelper.MaintenanceEndDate = dic.GetString(Key.maintenance_end_date, string.Empty);
				operation.FinishAndMove(Scene.Maintenance);
				return false;
			case VersionUpErrorCode:
				operation.FinishAndMove(Scene.ForceUpdate);
				return false;
		}
		return true;
	}

	private static void SetUserStatus(VFJsonDictionary json)
	{
		var status = SessionManager.UserStatus;
		status.RegStep = (UStatusRegStep)json.GetInt(Key.reg_step);
		status.UserLastName = json.GetString(Key.last_name);
		status.UserFirstName = json.GetString(Key.first_name);
		status.CoinCount = json.GetInt(Key.coin_count);
		status.TicketCount = json.GetInt(Key.ticket_count);
		status.DailyFreeTicket = json.GetInt(Key.daily_free_ticket);
		status.Stamina = json.GetInt(Key.stamina);
		status.FreeStamina = json.GetInt(Key.free_stamina);
		status.MotedoScore = json.GetInt(Key.motedo_score);
		status.DoubtTwoMotedoScore = json.GetInt(Key.doubt_two_motedo_score);
		status.DoubtThreeMotedoScore = json.GetInt(Key.doubt_three_motedo_score);
		status.EventMotedoScore = json.GetInt(Key.event_motedo_score);
		status.SubmissionFlag = json.GetBool(Key.submission_flag);
		status.IncentiveOpenFlag = json.GetBool(Key.incentive_open_flag);
		status.PopularTabOpenFlag = json.GetBool(Key.popular_tab_open_flag);
		status.Age = json.GetInt(Key.age);
		status.Job = json.GetString(Key.job);
	}

	/// <summary>
	/// The judge's state that comes with a result is kept in SessionManager.Judge for the judge scenes.
	/// </summary>
	private static void SetJudgeStatus(VFJsonDictionary json)
	{
		var judge = SessionManager.Judge;
		judge.IsJudgeOpen = json.GetBool(Key.judge_open_flag);
		judge.JudgeId = json.GetInt(Key.m_judge_id);
		judge.IsHappyHour = json.GetBool(Key.happy_hour_flag);
		judge.HappyHourGetRate = json.GetInt(Key.happy_hour_get_rate);
		judge.JudgeCardCount = json.GetInt(Key.judge_card_count);
		judge.VoteEndDate = json.GetString(Key.vote_end_date);
		judge.VoteRankingBonusGiveDate = json.GetString(Key.vote_ranking_bonus_give_date);
		judge.ForecastEndDate = json.GetString(Key.forecast_end_date);
		judge.JudgeEndDate = json.GetString(Key.judge_end_date);
		judge.VoteRankingLastUpdateDate = json.GetString(Key.vote_ranking_last_update_date);
		// The comment screen reads these two (JudgeCommentSendScene); true means comments are taken.
		judge.IsCommentTermEnd = json.GetBool(Key.comment_term_end_flag);
		System.DateTime sendCommentEndDate;
		System.DateTime.TryParse(json.GetString(Key.send_comment_end_date), out sendCommentEndDate);
		judge.SendCommentEndDate = sendCommentEndDate;
		judge.JudgeVotePlanList = new System.Collections.Generic.List<JudgeVotePlanDto>();
		VFJsonArray plans = json.GetJsonArray(Key.vote_plan_list);
		for (int i = 0; plans != null && i < plans.Count; i++)
		{
			judge.JudgeVotePlanList.Add(JudgeVotePlanDto.CreateJudgeVotePlanDto(plans.GetJsonDic(i)));
		}
		// No campaign stamps and no early bonus files come with this state.
		judge.VoteCampaign = new JudgeVoteCampaignDto();
		judge.EarlyBonusCharaFilePopupList = new System.Collections.Generic.List<OtokoFileDto>();
	}
}
