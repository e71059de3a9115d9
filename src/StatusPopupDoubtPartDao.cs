/*
 * Loads the status popup data for the doubt part from WebCgi.StatusPopupDoubtPart. GetResult
 * writes the title, motedo score and total milume into static fields of StatusPopupBuildHelper. It
 * then produces one StatusPopupDoubtPartStatusDto per key of episode_list. Each key holds an array
 * of epilogue records, and CreateStatusDto folds them one by one into that episode's DTO. Both
 * indicator properties are overridden to return false.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class StatusPopupDoubtPartDao : AbstractVFHttpConnectDicDao<IList<StatusPopupDoubtPartStatusDto>>
{
	private enum JsonKey
	{
		//Bulid要素
		title,
		sum_motedo,
		total_milume,
		episode_list,
		//トゥルー・真相ルート説明要素
		epilogue_type,
		clear_flag
	}

	protected override bool IsShowIndicator {
		get {
			return false;
		}
	}

	protected override bool IsHideIndicator {
		get {
			return false;
		}
	}
	
	protected override IVFCgi Cgi 
	{
		get { return WebCgi.StatusPopupDoubtPart; }
	}
	
	public StatusPopupDoubtPartDao(Action<IList<StatusPopupDoubtPartStatusDto>> callback) : base(callback, null)
	{		
	}

	protected override IList<StatusPopupDoubtPartStatusDto> GetResult (VFJsonDictionary result)
	{
		IList<StatusPopupDoubtPartStatusDto> statusEpisodeList = new List<StatusPopupDoubtPartStatusDto>();
		StatusPopupBuildHelper.Title = result.GetString(JsonKey.title, string.Empty);
		StatusPopupBuildHelper.MotedoScore = result.GetInt(JsonKey.sum_motedo, 0);
		StatusPopupBuildHelper.TotalMilume = result.GetInt(JsonKey.total_milume, 0);
		VFJsonDictionary episodeList = result.GetJsonDic(JsonKey.episode_list);
		foreach (string key in episodeList.Keys) {	
			StatusPopupDoubtPartStatusDto doubtPartStatusDto = new StatusPopupDoubtPartStatusDto();
			VFJsonArray json = episodeList.GetJsonArray(key);
			// The array count is read once into i before looping. Records for which GetJsonDic
			// gives null are skipped.
			for (int i = json.Count, j = 0 ; j < i ; j++)
			{
				VFJsonDictionary record = json.GetJsonDic(j);
				if(record == null){
					continue;
				}
				doubtPartStatusDto = CreateStatusDto(record, doubtPartStatusDto);
			}
			statusEpisodeList.Add(doubtPartStatusDto);
		}

		return statusEpisodeList;
	}
	
	/// <summary>
	/// Mutates and returns the same dto it receives. Epilogue types 1 to 4 set IsTrueEndClear,
	/// IsSecretEndClear, IsLoveEndClear and IsDameoEndClear to clear_flag; any other type changes
	/// nothing. For example, [{epilogue_type:1, clear_flag:true}, {epilogue_type:3}] gives
	/// IsTrueEndClear true and IsLoveEndClear false. A later record of the same type overwrites an
	/// earlier one.
	/// </summary>
	private StatusPopupDoubtPartStatusDto CreateStatusDto(VFJsonDictionary json, StatusPopupDoubtPartStatusDto dto)
	{
		int epilogueType = json.GetInt(JsonKey.epilogue_type, 0);
		bool clearFlag = json.GetBool(JsonKey.clear_flag, false);
		switch(epilogueType)
		{
			case 1:
				if (clearFlag) {
					dto.IsTrueEndClear = true;	
					} else {
					dto.IsTrueEndClear = false;	
				}
				break;
			case 2:
				if (clearFlag) {
					dto.IsSecretEndClear = true;	
					} else {
					dto.IsSecretEndClear = false;	
				}
				break;
			case 3:
				if (clearFlag) {
					dto.IsLoveEndClear = true;	
					} else {
					dto.IsLoveEndClear = false;	
				}
				break;
			case 4:
				if (clearFlag) {
					dto.IsDameoEndClear = true;	
					} else {
					dto.IsDameoEndClear = false;	
				}
				break;
			default:
				break;
		}
		return dto;
	}
}
