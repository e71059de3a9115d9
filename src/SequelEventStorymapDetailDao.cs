/*
 * Loads the story map detail for a sequel event from WebCgi.SequelEventStorymapDetail into one
 * SequelEventStorymapDetailDto. GetResult copies the scalar fields and builds the rank hurdle
 * table. It then parses three lists of file entries through CreateOtokoFileDto: gained files,
 * early clear rewards and all-character clear rewards. That helper fills a full record for gained
 * entries and a reduced placeholder record for the rest.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class SequelEventStorymapDetailDao : AbstractVFHttpConnectDicDao<SequelEventStorymapDetailDto>
{
	private enum JsonKey
	{
		event_storymap_detail,
		current_story_name,
		sequel_event_story_id,
		rank_icon_file_name,
		get_otoko_file_count,
		get_otoko_file_list,
		otoko_file_id,
		thumbnail_file_name,
		otoko_file_name,
		rarity,
		file_title,
		file_number,
		still_file_name,
		character_comment,
		get_condition_title,
		get_condition_caption,
		heroine_comment,
		heroine_file_name,
		remember_story_id,
		voice_file_name,
		character_comment_frame_file_name,
		character_comment_label_file_name,
		get_flag,
		last_update,
		popup_base_file_name,
		character_comment_name_text,
		early_clear_reward_file_list,
		all_chara_clear_reward_file_list,
		sequel_event_rank_hurdle_list,
		event_rank,
		map_background_file_name,
		sequel_event_id
	}

	public SequelEventStorymapDetailDao(Action<SequelEventStorymapDetailDto> callback) : base(callback, null)
	{
	}
	
	protected override IVFCgi Cgi {
		get { return WebCgi.SequelEventStorymapDetail; }
	}
	
	protected override SequelEventStorymapDetailDto GetResult (VFJsonDictionary result)
	{
		SequelEventStorymapDetailDto dto = new SequelEventStorymapDetailDto ();
		dto.CurrentStoryName = result.GetString (JsonKey.current_story_name, string.Empty);
		dto.Rank = result.GetString(JsonKey.rank_icon_file_name, string.Empty);
		dto.BgMapImageFileName = result.GetString(JsonKey.map_background_file_name, string.Empty);
		dto.EventStoryId = result.GetInt(JsonKey.sequel_event_story_id, 0);
		dto.CurrentEventId = result.GetInt(JsonKey.sequel_event_id, 0);
		dto.OtokoFileCount = result.GetInt(JsonKey.get_otoko_file_count, 0);
		// RankHurdle is always assigned and is left empty when sequel_event_rank_hurdle_list is
		// absent. The unbraced if below covers the whole foreach.
		VFJsonDictionary rankHurdle = result.GetJsonDic(JsonKey.sequel_event_rank_hurdle_list);
		dto.RankHurdle = new Dictionary<AchievementRank, int>();
		if (rankHurdle != null)
		foreach (string key in rankHurdle.SortedKeys)
		{
			// Keys are parsed as integers and cast to AchievementRank, so {"1": 100, "2": 250}
			// gives (AchievementRank)1 → 100 and (AchievementRank)2 → 250. A non-numeric key makes
			// int.Parse throw a FormatException. Two keys that parse to the same number, such as
			// "1" and "01", make Dictionary.Add throw an ArgumentException.
			dto.RankHurdle.Add(((AchievementRank)(int.Parse(key))), rankHurdle.GetInt(key, 0));
		}
		List<OtokoFileDto> otokoFileDtolist = new List<OtokoFileDto>();
		VFJsonDictionary otokoFileList = result.GetJsonDic (JsonKey.get_otoko_file_list);
		// Unlike RankHurdle, each of the three lists is assigned only when its dictionary is
		// present; otherwise the property keeps the DTO's default. Entries for which GetJsonDic
		// gives null are skipped, and order follows Keys.
		if (otokoFileList != null) {
			foreach (string key in otokoFileList.Keys) {
				VFJsonDictionary json = otokoFileList.GetJsonDic (key);
				if (json == null) {
					continue;
				}
				
				otokoFileDtolist.Add (this.CreateOtokoFileDto (json));
			}
			dto.OtokoFileDtolist = otokoFileDtolist;
		}

		List<OtokoFileDto> earlyClearRewardOtokoFileDtolist = new List<OtokoFileDto>();
		VFJsonDictionary earlyClearRewardOtokoFileList = result.GetJsonDic (JsonKey.early_clear_reward_file_list);
		if (earlyClearRewardOtokoFileList != null) {
			foreach (string key in earlyClearRewardOtokoFileList.Keys) {
				VFJsonDictionary json = earlyClearRewardOtokoFileList.GetJsonDic (key);
				if (json == null) {
					continue;
				}
				
				earlyClearRewardOtokoFileDtolist.Add (this.CreateOtokoFileDto (json));
			}
			dto.EarlyClearRewardOtokoFileList = earlyClearRewardOtokoFileDtolist;
		}

		List<OtokoFileDto>allClearRewardOtokoFileDtolist = new List<OtokoFileDto>();
		VFJsonDictionary allClearRewardOtokoFileList = result.GetJsonDic (JsonKey.all_chara_clear_reward_file_list);
		if (allClearRewardOtokoFileList != null) {
			foreach (string key in allClearRewardOtokoFileList.Keys) {
				VFJsonDictionary json = allClearRewardOtokoFileList.GetJsonDic (key);
				if (json == null) {
					continue;
				}
				
				allClearRewardOtokoFileDtolist.Add (this.CreateOtokoFileDto (json));
			}
			dto.AllClearRewardOtokoFileList = allClearRewardOtokoFileDtolist;
		}
		return dto;
	}

	/// <summary>
	/// Maps one file entry, with get_flag choosing between the full record and a placeholder.
	/// </summary>
	private OtokoFileDto CreateOtokoFileDto (VFJsonDictionary json)
	{
		OtokoFileDto otokoFileDto = new OtokoFileDto ();
		// Gained entries carry every display field. IsGained below is read from the same get_flag,
		// so on this branch it is always true.
		if (json.GetBool(JsonKey.get_flag, false)) {
			otokoFileDto.OtokoFileId = json.GetInt(JsonKey.otoko_file_id, 0);
			string otokoFileThumbnail = json.GetString(JsonKey.thumbnail_file_name, string.Empty);
			// A thumbnail texture is created only for a non-empty name, leaving the default
			// otherwise. PopupBase below, by contrast, is built even from an empty string.
			if(!string.IsNullOrEmpty(otokoFileThumbnail)) {
				otokoFileDto.OtokoFileThumbnail = new DlTexture(otokoFileThumbnail);
			}
			otokoFileDto.OtokoFileImageName = json.GetString(JsonKey.otoko_file_name, string.Empty);
			otokoFileDto.Rarity = json.GetInt(JsonKey.rarity, 0);
			otokoFileDto.FileTitle = new VFMessage (json.GetString (JsonKey.file_title, string.Empty));
			otokoFileDto.FileNumber = json.GetInt(JsonKey.file_number, 0);
			otokoFileDto.StillFileName = json.GetString (JsonKey.still_file_name, string.Empty);
			otokoFileDto.CharacterComment = new VFMessage(json.GetString(JsonKey.character_comment, string.Empty));
			otokoFileDto.GetConditionTitle = new VFMessage(json.GetString(JsonKey.get_condition_title, string.Empty));
			otokoFileDto.GetConditionCaption = new VFMessage(json.GetString(JsonKey.get_condition_caption, string.Empty));
			otokoFileDto.HeroineComment = new VFMessage(json.GetString(JsonKey.heroine_comment, string.Empty));
			otokoFileDto.HeroineCommentTextureName = json.GetString(JsonKey.heroine_file_name, string.Empty);
			otokoFileDto.StoryId = json.GetInt(JsonKey.remember_story_id, 0);
			otokoFileDto.VoiceFileName = json.GetString(JsonKey.voice_file_name, string.Empty);
			otokoFileDto.CharacterCommentImageName = json.GetString(JsonKey.character_comment_frame_file_name, string.Empty);
			otokoFileDto.IsGained = json.GetBool(JsonKey.get_flag, false);
			otokoFileDto.LastUpdate = json.GetLong(JsonKey.last_update, 0);
			otokoFileDto.PopupBase = new DlTexture (json.GetString(JsonKey.popup_base_file_name, string.Empty));
			otokoFileDto.CharacterCommentNameText = new VFMessage(json.GetString(JsonKey.character_comment_name_text, string.Empty));
		} else {
			otokoFileDto.FileNumber = json.GetInt(JsonKey.file_number, 0);
			otokoFileDto.Rarity = json.GetInt(JsonKey.rarity, 0);
			otokoFileDto.OtokoFileThumbnail = OtokoZukanTexture.OtokofileQuestion;
			otokoFileDto.GetConditionTitle = new VFMessage (json.GetString (JsonKey.get_condition_title, string.Empty));
			otokoFileDto.GetConditionCaption = new VFMessage (json.GetString (JsonKey.get_condition_caption, string.Empty));
		}
		return otokoFileDto;
	}
}
