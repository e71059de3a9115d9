/// <summary>
/// Turns the WebCgi.JudgeProfileUpdate response into a SettingProfileDto with birth date parts, job
/// name and age, or null when the response is empty.
/// </summary>
public class UpdateProfileDao : LANNEZO.Core.AbstractVFHttpConnectDicDao<SettingProfileDto>
{
	public UpdateProfileDao(System.Action<SettingProfileDto> callback) : base(callback, null)
	{
	}

	protected override LANNEZO.Core.IVFCgi Cgi
	{
		get
		{
			return WebCgi.JudgeProfileUpdate;
		}
	}

	protected override SettingProfileDto GetResult(LANNEZO.Core.VFJsonDictionary result)
	{
		// A null or empty dictionary yields null rather than a DTO of defaults, so users of the
		// result must handle null.
		if (result == null || result.Count == 0)
		{
			return null;
		}
		SettingProfileDto updateProfileDto = new SettingProfileDto();
		// Birth year, month and day stay strings here; absent parts become empty strings.
		updateProfileDto.BirthYear = result.GetString(JsonKey.birth_year, string.Empty);
		updateProfileDto.BirthMonth = result.GetString(JsonKey.birth_month, string.Empty);
		updateProfileDto.BirthDay = result.GetString(JsonKey.birth_day, string.Empty);
		// SelectJob is a fresh JobListDto that carries only the job name from the response; its
		// other members keep their defaults.
		updateProfileDto.SelectJob = new JobListDto();
		updateProfileDto.SelectJob.JobName = result.GetString(JsonKey.job, string.Empty);
		updateProfileDto.Age = result.GetInt(JsonKey.age, 0);
		return updateProfileDto;
	}

	private enum JsonKey
	{
		birth_year,
		birth_month,
		birth_day,
		job,
		age
	}
}
