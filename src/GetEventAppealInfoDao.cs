using System.Collections.Generic;
using LANNEZO.Core;
using System;

/// <summary>
/// イベントアピールモード開始(アピールモードのメイン情報を取得します)Dao
/// </summary>
public class GetEventAppealInfoDao : AbstractVFHttpConnectDicDao<GetEventAppealInfoDto>
{
	#region 列挙体
	/// <summary>
	/// イベントアピールモード開始(アピールモードのメイン情報を取得します)Json
	/// </summary>
	enum JsonKey
	{
		/// <summary>
		/// 所持数達成ステータスフラグ(成り上がりのアピールタイムから引き継がれる値に生かしています)
		/// </summary>
		event_mission_flag,
		/// <summary>
		/// もてど必要しきい値
		/// </summary>
		event_motedo_hurdle,
		/// <summary>
		/// 出題タイプ
		/// </summary>
		event_question_type,
		/// <summary>
		/// アピールモードで使うSWFファイル
		/// </summary>
		event_swf_file_name,
		/// <summary>
		/// 本文の文言
		/// </summary>
		event_body,
		/// <summary>
		/// 選択肢
		/// </summary>
		event_choice,
		/// <summary>
		/// アイテムリスト
		/// </summary>
		item_id_list,
		/// <summary>
		/// アイテムID
		/// </summary>
		m_event_appeal_time_item_id,
		/// <summary>
		/// アイテム所持数
		/// </summary>
		count,
		/// <summary>
		/// イベントジャンル画像ファイル名
		/// </summary>
		event_genre_image_file_name,
		/// <summary>
		/// イベントフィーバーアイテム獲得率
		/// </summary>
		event_fever_item_rate,

		/// <summary>
		/// フィーバー残り時間
		/// </summary>
		fever_item_time_left,
		/// <summary>
		/// イベントアピールタイムの進行ステップ
		/// </summary>
		event_reg_step,

		/// <summary>
		/// 問題の総数
		/// </summary>
		question_count,
		/// <summary>
		/// エントリーフィーバー獲得率
		/// </summary>
		entry_fever_rate,
		/// <summary>
		/// エントリー時セリフ
		/// </summary>
		entry_fever_limit_comment,
		/// <summary>
		/// エントリーフィーバーフラグ
		/// </summary>
		entry_fever_flag,
	}
	#endregion

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="callback">データ取得後に呼ぶコールバック</param>
	public GetEventAppealInfoDao(Action<GetEventAppealInfoDto> callback) : base(callback) { }

	/// <summary>
	/// Indicatorの表示フラグ
	/// </summary>
	protected override bool IsShowIndicator { get { return false; } }

	/// <summary>
	/// Indicatorの非表示フラグ
	/// </summary>
	protected override bool IsHideIndicator { get { return false; } }

	/// <summary>
	/// アピールモード開始(アピールモードのメイン情報を取得します)
	/// </summary>
	protected override IVFCgi Cgi { get { return WebCgi.EventAppealStart; } }

	/// <summary>
	/// アピールモード開始(アピールモードのメイン情報を取得します)
	/// </summary>
	/// <param name="result">web側から取得する、アピールモード開始(アピールモードのメイン情報を取得します)</param>
	/// <returns>アプリ内部で使う、アピールモード開始(アピールモードのメイン情報を取得します)</returns>
	protected override GetEventAppealInfoDto GetResult(VFJsonDictionary result)
	{
		// Unlike the normal appeal start, most keys here are read without explicit fallbacks.
		var dto = new GetEventAppealInfoDto();

		//所持数達成ステータスフラグ
		dto.EventMissionFlagFromWeb = result.GetBool(JsonKey.event_mission_flag);

		//もてど必要しきい値
		dto.EventMotedoHurdleFromWeb = result.GetInt(JsonKey.event_motedo_hurdle);

		//問題のタイプ
		dto.EventQuestionTypeFromWeb = result.GetInt(JsonKey.event_question_type);

		//アニメーションのSWFファイル名を受け取る
		dto.EventSwfFileNameFromWeb = result.GetString(JsonKey.event_swf_file_name);

		//アピールの文言を格納
		dto.EventBodyFromWeb = result.GetString(JsonKey.event_body);

		//選択肢の値を持ってくる
		dto.EventChoicesInfoFromWeb = result.GetJsonArray(JsonKey.event_choice);

		//イベントジャンル画像ファイル名
		dto.EventGenreFileNameFromWeb = result.GetString(JsonKey.event_genre_image_file_name);

		//チュートリアルフラグ
		dto.TutorialFlagFromWeb = result.GetInt(JsonKey.event_reg_step) < 10;

		// In either appeal-time test mode the tutorial is always turned off, overriding the value
		// set above. In all-test mode the session's repeat maximum is also set from
		// question_count, so parsing this reply writes into SessionManager.
		if (SessionManager.UserStatus.EventAppealTimeAllTestMode ||
			SessionManager.UserStatus.EventAppealTimeMonkeyTestMode)
		{
			if(SessionManager.UserStatus.EventAppealTimeAllTestMode)
			{
				SessionManager.UserStatus.EventAppealTimeRepeatCountMax = result.GetInt(JsonKey.question_count);
			}
			dto.TutorialFlagFromWeb = false;
		}
		else
		{
			// Outside test modes the tutorial applies while event_reg_step is below 10. For
			// example, step 9 gives true and step 10 gives false.
			dto.TutorialFlagFromWeb = result.GetInt(JsonKey.event_reg_step) < 10;
		}

		//フィーバーアイテムレート
		dto.ItemFeverRate = default(EventAppealTimeHelper.EventFeverRate);
		// Fever state is always set to none with 0 time left here.
		dto.ItemFeverLeftTime = 0;

		//コンテニューアイテム
		var itemIds = result.GetJsonDic(JsonKey.item_id_list);
		List<EventAppealTimeItemDto> items = new List<EventAppealTimeItemDto>();
		if (itemIds != null)
		{
			// Items are added in SortedKeys order; each entry is read as an object holding an item
			// id and a count.
			foreach (var itemIndex in itemIds.SortedKeys)
			{
				var item = new EventAppealTimeItemDto();
				var itemIdJson = itemIds.GetJsonDic(itemIndex);
				item.Id = itemIdJson.GetInt(JsonKey.m_event_appeal_time_item_id);
				item.Count = itemIdJson.GetInt(JsonKey.count);
				items.Add(item);
			}
		}
		// Set even when item_id_list is missing, so callers always get a list, which may be empty.
		dto.EventItemsInfoFromWeb = items;

		// 途中参加ボーナス
		dto.IsEventEntryFever = result.GetBool(JsonKey.entry_fever_flag);
		// The entry fever rate is kept as the string received.
		dto.EventEntryFeverRate = result.GetString(JsonKey.entry_fever_rate);
		dto.EventEntryFeverLimitComment = result.GetString(JsonKey.entry_fever_limit_comment);
		return dto;
	}
}
