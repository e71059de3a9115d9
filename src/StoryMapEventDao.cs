/*
 * Reads the story map event tab from a server reply. The AbstractStoryMapDao base calls GetTabData
 * with the result dictionary. GetTabData copies three item counts and turns each entry of
 * event_list into a StoryMapEventDto through CreateStoryMapEventDto. Entries are visited in
 * SortedKeys order, so the list follows key order rather than arrival order, and nothing is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// StoryMapイベント
/// </summary>
public class StoryMapEventDao : AbstractStoryMapDao<StoryMapEventTabDto> {
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public StoryMapEventDao(Action<StoryMapDto<StoryMapEventTabDto>> callback)
		: base(callback) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.StoryMapEvent; } }

	/// <summary>
	/// result取得
	/// </summary>
	protected override StoryMapEventTabDto GetTabData(VFJsonDictionary result) {

		//----------EventTabのDTO作成-----------------------------------------
		StoryMapEventTabDto dto = new StoryMapEventTabDto();

		//アイテムデータ取得
		dto.TimerStopItemCount = result.GetInt(JsonKey.timer_stop_item_count);
		dto.FiftyFiftyItemCount = result.GetInt(JsonKey.fifty_fifty_item_count);
		dto.TenFoldFeverItemCount = result.GetInt(JsonKey.tenfold_fever_item_count);

		//イベントリストデータ取得
		IList<StoryMapEventDto> eventList = new List<StoryMapEventDto>();

		//ソートして取ってくる
		VFJsonDictionary dic_EventList = result.GetJsonDic(JsonKey.event_list);
		// event_list is read without a null check, so the reply must carry it, and each value
		// under it must itself be a dictionary for CreateStoryMapEventDto.
		foreach (string key_dic_EventList in dic_EventList.SortedKeys) {
			eventList.Add(
				CreateStoryMapEventDto(dic_EventList.GetJsonDic(key_dic_EventList))
				);
		}

		//Tabデータリストにセット
		dto.EventList = eventList;

		return dto;
	}

	/// <summary>
	/// StoryMapイベントデータ作成
	/// </summary>
	private StoryMapEventDto CreateStoryMapEventDto(VFJsonDictionary json) {
		// Builds one event from its entry, copying only the ID, the open flag and the thumbnail
		// name.
		return new StoryMapEventDto() {
			EventId				= json.GetInt(JsonKey.m_event_id),
			IsOpen				= json.GetBool(JsonKey.is_open_flag),
			ThumbNailFileName	= json.GetString(JsonKey.thumbnail_file_name),
		};
	}

	/// <summary>P_STORY_MAP_EVENTレスポンス</summary>
	private enum JsonKey {
		// =========================ストーリーマップイベント=========================
		event_list,				// イベントのリストを持つ辞書
		m_event_id,				// イベントのID
		is_open_flag,			// 開催中フラグ
		thumbnail_file_name,	// サムネイルのファイル名
		// =========================アイテム=========================
		timer_stop_item_count,	// 時間を止めるアイテムの所持数
		fifty_fifty_item_count,	// 50-50アイテムの所持数
		tenfold_fever_item_count,// 10倍フィーバーアイテムの所持数
	}

}
