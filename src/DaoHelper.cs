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
	/// result is left to its caller.
	/// </summary>
	public static bool CheckCommonData(VFJsonDictionary dic, VFAsyncTaskOperation operation)
	{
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
}
