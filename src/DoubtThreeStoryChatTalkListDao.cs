/*
 * Lists every chat talk with del_flag 0, ordered by sort_number, as DoubtThreeStoryChatTalkDto
 * objects. The query takes no parameters, so the parameter list stays empty. Each row becomes one
 * DTO, in query order.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LANNEZO.Core;
using LANNEZO.Sqlite;

public class DoubtThreeStoryChatTalkListDao : AbstractVFSqliteSelectDao<IList<DoubtThreeStoryChatTalkDto>> {
	
	/// <summary>
	/// Never filled, because the query has no placeholders.
	/// </summary>
	private List<object> _ParamList = new List<object>();
	
	
	// クエリーの取得.
	protected override string Query {
		get {
			
			StringBuilder query = new StringBuilder();
			
			// ORDER BY uses the column alias m_story_chat_talk__sort_number rather than the table
			// column.
			query.Append("\nSELECT\n"
			+ "    `m_story_chat_talk`.`m_story_chat_talk_id`           AS `m_story_chat_talk__m_story_chat_talk_id`,\n"
			+ "    `m_story_chat_talk`.`name`                           AS `m_story_chat_talk__name`,\n"
			+ "    `m_story_chat_talk`.`icon_file_name`                 AS `m_story_chat_talk__icon_file_name`,\n"
			+ "    `m_story_chat_talk`.`headline`                       AS `m_story_chat_talk__headline`,\n"
			+ "\t`m_story_chat_talk`.`action_flag`                    AS `m_story_chat_talk__action_flag`,\n"
			+ "    `m_story_chat_talk`.`unread_badge_number`            AS `m_story_chat_talk__unread_badge_number`,\n"
			+ "    `m_story_chat_talk`.`sort_number`                    AS `m_story_chat_talk__sort_number`\n"
			+ "FROM\n"
			+ "    `m_story_chat_talk`\n"
			+ "WHERE\n"
			+ "    `m_story_chat_talk`.`del_flag` = 0\n"
			+ "ORDER BY\n"
			+ "    `m_story_chat_talk__sort_number` ASC\n"
			+ "\t\t\t");
			return query.ToString();
		}
	}
	
	// パラメーターの取得.
	protected override IList<object> ParamList {
		get {
			return this._ParamList;
		}
	}
	
	private enum Key
	{
		m_story_chat_talk__m_story_chat_talk_id,
		m_story_chat_talk__name,
		m_story_chat_talk__icon_file_name,
		m_story_chat_talk__action_flag,
		m_story_chat_talk__unread_badge_number,
	}
	
	// コンストラクター.
	public DoubtThreeStoryChatTalkListDao(IVFResource dbFile, Action<IList<DoubtThreeStoryChatTalkDto>> callback) : base(dbFile, callback) {}
	
	/// <summary>
	/// Returns null, not an empty list, when there are no rows. This differs from the detail DAO,
	/// which returns an empty list.
	/// </summary>
	protected override IList<DoubtThreeStoryChatTalkDto> GetResult (IList<VFJsonDictionary> result)
	{
		if (result == null || result.Count == 0) {
			return null;
		}
		
		List<DoubtThreeStoryChatTalkDto> dtoList = new List<DoubtThreeStoryChatTalkDto> ();
		
		foreach (VFJsonDictionary record in result) {
			dtoList.Add(this.CreateDto(record));
		}
		
		return dtoList;
	}
	
	private DoubtThreeStoryChatTalkDto CreateDto (VFJsonDictionary record)
	{
		DoubtThreeStoryChatTalkDto dto = new DoubtThreeStoryChatTalkDto();
		
		// The talk id defaults to 0 when the column is missing.
		dto.TalkId = record.GetInt(Key.m_story_chat_talk__m_story_chat_talk_id, 0);
		dto.FriendName = record.GetString(Key.m_story_chat_talk__name, string.Empty);
		
		dto.UnReadNumber= record.GetInt(Key.m_story_chat_talk__unread_badge_number, 0);
		// action_flag drives HasUnreadPost and defaults to false. The unread badge count defaults
		// to 0.
		dto.HasUnreadPost = record.GetBool(Key.m_story_chat_talk__action_flag, false);
		
		// The icon texture is created even when the name is empty, and the name is used as stored.
		dto.FriendIcon = new DlTexture(record.GetString(Key.m_story_chat_talk__icon_file_name, string.Empty));
		return dto;
	}
}
