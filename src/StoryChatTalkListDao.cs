/*
 * Lists every non-deleted story chat talk, ordered by sort_number, as StoryChatTalkDto objects.
 * The query takes no parameters, so the parameter list stays empty. GetResult returns null instead
 * of an empty list when there are no rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;


/// <summary>
/// StoryChatのトーク一覧を取得するDao
/// </summary>
public class StoryChatTalkListDao : AbstractVFSqliteSelectDao<IList<StoryChatTalkDto>>
{
	private enum Key
	{
		m_story_chat_talk__m_story_chat_talk_id,
		m_story_chat_talk__name,
		m_story_chat_talk__icon_file_name,
		m_story_chat_talk__action_flag,
		m_story_chat_talk__unread_badge_number,

	}

	/// <summary>
	/// Stays empty because Query has no "?" placeholders.
	/// </summary>
	private List<object> _ParamList = new List<object>();
	public StoryChatTalkListDao( IVFResource dbFile, Action<IList<StoryChatTalkDto>> callback) : base(dbFile, callback, null)
	{
	}


	/// <summary>
	/// The query also selects headline and sort_number, which CreateDto does not read. ORDER BY
	/// refers to the sort_number alias.
	/// </summary>
	protected override string Query
	{
		get
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(@"
SELECT
    `m_story_chat_talk`.`m_story_chat_talk_id`           AS `m_story_chat_talk__m_story_chat_talk_id`,
    `m_story_chat_talk`.`name`                           AS `m_story_chat_talk__name`,
    `m_story_chat_talk`.`icon_file_name`                 AS `m_story_chat_talk__icon_file_name`,
    `m_story_chat_talk`.`headline`                       AS `m_story_chat_talk__headline`,
	`m_story_chat_talk`.`action_flag`                    AS `m_story_chat_talk__action_flag`,
    `m_story_chat_talk`.`unread_badge_number`            AS `m_story_chat_talk__unread_badge_number`,
    `m_story_chat_talk`.`sort_number`                    AS `m_story_chat_talk__sort_number`
FROM
    `m_story_chat_talk`
WHERE
    `m_story_chat_talk`.`del_flag` = 0
ORDER BY
    `m_story_chat_talk__sort_number` ASC
			");
			return sb.ToString();
		}
	}
	protected override IList<object> ParamList
	{
		get
		{
			return this._ParamList;
		}
	}
	protected override IList<StoryChatTalkDto> GetResult(IList<VFJsonDictionary> result)
	{

		// Callers receive null, not an empty list, when there are no rows or no result at all.
		if ((result == null) || (result.Count == 0))
		{
			//該当レコードがない場合はnullを返却する
			return null;
		}

		var dtomapResult = new List<StoryChatTalkDto>();
		foreach (var record in result)
		{
			dtomapResult.Add(CreateDto(record));
		}

		return dtomapResult;
	}

	/// <summary>
	///クエリ結果をDTOに変換する 
	/// </summary>
	/// <param name="record">クエリ結果</param>
	/// <returns>StoryChatTalkDto</returns>
	private StoryChatTalkDto CreateDto( VFJsonDictionary record)
	{
		// HasUnreadPost comes from action_flag, not from unread_badge_number. The icon texture is
		// built even from an empty file name.
		return new StoryChatTalkDto()
		{
			TalkId = record.GetInt(Key.m_story_chat_talk__m_story_chat_talk_id, 0),
			FriendName = record.GetString(Key.m_story_chat_talk__name, ""),
			UnReadNumber = record.GetInt(Key.m_story_chat_talk__unread_badge_number, 0),
			HasUnreadPost = record.GetBool(Key.m_story_chat_talk__action_flag, false),
			FriendIcon = new DlTexture(record.GetString(Key.m_story_chat_talk__icon_file_name, "")),
		};
	}
}
