/*
 * Loads the profile settings from WebCgi.JudgeProfileSetting into a SettingProfileDto. GetResult
 * copies the birth date parts and job detail as strings, then GetJobList builds the job choices.
 * The job flagged as selected becomes SelectJob and is also written to
 * SessionManager.CommentSend.Job. A null or empty response yields null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

public class SettingProfileDao : AbstractVFHttpConnectDicDao<SettingProfileDto>
{
	private enum JsonKey
    {
        birth_year,
        birth_month,
        birth_day,
        job_detail,
        job_list,
        sort_number,
        job_id,
        job_name,
        selected_flag
    }
	
	private int SelectJobIndex;
	
	public SettingProfileDao (Action<SettingProfileDto> callback) : base(callback, null)
	{
	}
	
	protected override IVFCgi Cgi
	{
		get { return WebCgi.JudgeProfileSetting; }
	}
	
	protected override SettingProfileDto GetResult (VFJsonDictionary result)
	{
		if (result == null || result.Count == 0) {
			return null;
		}
		SettingProfileDto dto = new SettingProfileDto();
		dto.BirthYear = result.GetString(JsonKey.birth_year, string.Empty);
		dto.BirthMonth = result.GetString(JsonKey.birth_month, string.Empty);
		dto.BirthDay = result.GetString(JsonKey.birth_day, string.Empty);
		dto.JobDetail = result.GetString(JsonKey.job_detail, string.Empty);
		// JobList is null when job_list is absent; the ?? below turns that case into an empty
		// loop.
		dto.JobList = this.GetJobList(result.GetJsonDic(JsonKey.job_list));
		// If several jobs carry selected_flag, the last one in SortedKeys order wins, both here
		// and in SessionManager. With none selected, SelectJob keeps its default.
		foreach(JobListDto joblist in dto.JobList ?? new List<JobListDto>()) {
			if (joblist.IsSelect){
				dto.SelectJob = joblist;
			}
		}
		return dto;
	}

	private IList<JobListDto> GetJobList (VFJsonDictionary record)
	{
		if (record == null) {
			return null;
		}
		IList<JobListDto> jobList = new List<JobListDto>();
        // SortedKeys keeps the job choices in key order.
        foreach (string key in record.SortedKeys) {
			VFJsonDictionary json = record.GetJsonDic(key);
			JobListDto joblistDto = new JobListDto();
			joblistDto.JobId = json.GetInt(JsonKey.job_id, 0);
			joblistDto.JobName = json.GetString(JsonKey.job_name, string.Empty);
			joblistDto.IsSelect = json.GetBool(JsonKey.selected_flag, false);
			if (joblistDto.IsSelect){
				SessionManager.CommentSend.Job =  joblistDto;
			}
			jobList.Add(joblistDto);
        }
        return jobList;
	}
}
