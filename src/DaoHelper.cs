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
	/// result is left to its caller. The user's status that comes with a result is kept in the session.
	/// </summary>
	public static bool CheckCommonData(VFJsonDictionary dic, VFAsyncTaskOperation operation)
	{
		if (dic.ContainsKey(Key.user_status))
		{
			SetUserStatus(dic.GetJsonDic(Key.user_status));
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
	}
}
