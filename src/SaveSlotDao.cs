/*
 * Fetches the save slot list from the WebCgi.SaveSlotList endpoint and turns the response into a
 * list of SaveSlotDto objects. GetResult walks the dictionary under save_slot_list and hands each
 * entry to CreateSaveSlotDto, which copies one slot's fields into a new DTO. The constructor
 * passes the callback to the base class together with null.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class SaveSlotDao : AbstractVFHttpConnectDicDao<IList<SaveSlotDto>>
{
	/// <summary>
	/// Each member is passed as a key to the VFJsonDictionary getters, so each member stands for
	/// one field of the response.
	/// </summary>
	private enum JsonKey
	{
		save_slot_list,
		season_id,
		episode_type_id,
		episode_id,
		chapter_id,
		story_id,
		story_name,
		story_type_id,
		story_type_name,
		story_scenario_script_file_name,
		story_sns_script_file_name,
		story_chat_script_file_name,
		story_evidence_script_file_name,
		story_memo_script_file_name,
		story_seek_script_file_name,
		story_selection_chara_script_file_name,
		story_selection_script_file_name,
		ticket_need_flag,
		purchase_flag,
		sequel_event_id
	}

	public SaveSlotDao(Action<IList<SaveSlotDto>> callback) : base(callback, null)
	{
	}

	protected override IVFCgi Cgi
	{
		get { return WebCgi.SaveSlotList; }
	}

	protected override IList<SaveSlotDto> GetResult(VFJsonDictionary result)
	{
		List<SaveSlotDto> saveList = new List<SaveSlotDto>();
		VFJsonDictionary list = result.GetJsonDic(JsonKey.save_slot_list);
		// Output order is whatever order list.Keys enumerates. Entries for which GetJsonDic gives
		// null are skipped rather than added as empty slots.
		foreach (string key in list.Keys) {
			VFJsonDictionary json = list.GetJsonDic (key);
			if (json == null) {
				continue;
			}
			saveList.Add(this.CreateSaveSlotDto(json));
		}
		return saveList;
	}

	private SaveSlotDto CreateSaveSlotDto(VFJsonDictionary json)
	{
		// Each getter's second argument is the value used when the field is absent, so a missing
		// field gives 0, an empty string or false instead of failing. The season id is cast
		// straight to the SeasonId enum, so a missing value yields (SeasonId)0 whether or not that
		// enum defines such a member.
		return new SaveSlotDto(){
			SeasonId  		    			= (SeasonId)json.GetInt(JsonKey.season_id, 0),
			EpisodeTypeId     				= json.GetInt(JsonKey.episode_type_id, 0),
			EpisodeId     					= json.GetInt(JsonKey.episode_id, 0),
			ChapterId     					= json.GetInt(JsonKey.chapter_id, 0),
			StoryId 						= json.GetInt(JsonKey.story_id, 0),
			StoryName						= json.GetString(JsonKey.story_name, string.Empty),
			StoryTypeId 					= json.GetInt(JsonKey.story_type_id, 0),
			StoryTypeName 					= json.GetString(JsonKey.story_type_name, string.Empty),
			StoryScenarioScriptFileName		= json.GetString(JsonKey.story_scenario_script_file_name, string.Empty),
			StorySnsScriptFileName          = json.GetString(JsonKey.story_sns_script_file_name, string.Empty),
			StoryChatScriptFileName         = json.GetString(JsonKey.story_chat_script_file_name, string.Empty),
			StoryEvidenceScriptFileName     = json.GetString(JsonKey.story_evidence_script_file_name, string.Empty),
			StoryMemoScriptFileName         = json.GetString(JsonKey.story_memo_script_file_name, string.Empty),
			StorySeekScriptFileName         = json.GetString(JsonKey.story_seek_script_file_name, string.Empty),
			StorySelectionCharaScriptFileName        = json.GetString(JsonKey.story_selection_chara_script_file_name, string.Empty),
			StorySelectionScriptFileName    = json.GetString(JsonKey.story_selection_script_file_name, string.Empty),
			TicketNeedFlag  				= json.GetBool(JsonKey.ticket_need_flag, false),
			PurchaseFlag 					= json.GetBool(JsonKey.purchase_flag, false),
			SequelEventId					= json.GetInt(JsonKey.sequel_event_id, 0)
		};
	}
}
