/*
 * Reads all talks whose del_flag is 0, ordered by sort_number, and builds one
 * DoubtTwoStoryChatTalkDto per row for a talk list. The query takes no bound values, so ParamList
 * stays empty, and GetResult maps rows through CreateDto. An empty result returns null rather than
 * an empty list.
 */
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ストーリーチャットのトーク一覧Dao
/// </summary>
public class DoubtTwoStoryChatTalkListDao : AbstractVFSqliteSelectDao<IList<DoubtTwoStoryChatTalkDto>>
{

	/// <summary>パラム値リスト</summary>
	private List<object>	_ParamList	= new List<object>();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="dbFile">DBファイル</param>
	/// <param name="callback">コールバック</param>
	public DoubtTwoStoryChatTalkListDao( IVFResource dbFile, System.Action<IList<DoubtTwoStoryChatTalkDto>> callback )
						: base( dbFile, callback )
	{
	}

	/// <summary>クエリ</summary>
	protected override string Query
	{
		// ORDER BY uses the select alias, which SQLite resolves to sort_number, so talks come back
		// in ascending sort order.
		get
		{
			StringBuilder builder = new StringBuilder();
			builder.Append( @"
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
			" );

			return builder.ToString();
		}
	}

	/// <summary>パラメータリスト</summary>
	protected override IList<object> ParamList
	{
		// Never filled, since the query has no ? placeholder.
		get { return _ParamList; }
	}

	/// <summary>
	/// パース
	/// </summary>
	/// <param name="result">実行結果</param>
	/// <returns>パース結果</returns>
	protected override IList<DoubtTwoStoryChatTalkDto> GetResult( IList<VFJsonDictionary> result )
	{
		// Callers must handle null here: both a null result and a zero-row result give null, not
		// an empty list.
		if( result == null || result.Count == 0 )
		{
			// 念の為
			return null;
		}
		List<DoubtTwoStoryChatTalkDto> dto = new List<DoubtTwoStoryChatTalkDto>();

		// Each row yields one DTO, in query order.
		foreach( VFJsonDictionary record in result )
		{
			dto.Add( this.CreateDto( record ) );
		}
		return dto;
	}

	/// <summary>DoubtTwoStoryChatTalkDtoを生成</summary>
	/// <returns>DoubtTwoStoryChatTalkDto</returns>
	/// <param name="record">キーと値</param>
	private DoubtTwoStoryChatTalkDto CreateDto( VFJsonDictionary record )
	{
		// FriendName keeps "" for a missing name instead of null. HasUnreadPost comes from
		// action_flag with false as its fallback. FriendIcon is created even when the icon name is
		// empty.
		return new DoubtTwoStoryChatTalkDto() {
			TalkId			= record.GetInt( Key.m_story_chat_talk__m_story_chat_talk_id, 0 ),
			FriendName		= record.GetString( Key.m_story_chat_talk__name, string.Empty ),
			UnReadNumber		= record.GetInt( Key.m_story_chat_talk__unread_badge_number, 0 ),
			HasUnreadPost		= record.GetBool( Key.m_story_chat_talk__action_flag , false ),
			FriendIcon		= new DlTexture( record.GetString( Key.m_story_chat_talk__icon_file_name, string.Empty ) ),
		};
	}

	/// <summary>カラム名</summary>
	private enum Key
	{
		/// <summary>m_story_chat_talk.m_story_chat_talk_id</summary>
		m_story_chat_talk__m_story_chat_talk_id,

		/// <summary>m_story_chat_talk.name</summary>
		m_story_chat_talk__name,

		/// <summary>m_story_chat_talk.icon_file_name</summary>
		m_story_chat_talk__icon_file_name,

		/// <summary>m_story_chat_talk.action_flag</summary>
		m_story_chat_talk__action_flag,

		/// <summary>m_story_chat_talk.unread_badge_number</summary>
		m_story_chat_talk__unread_badge_number,
	}
}
