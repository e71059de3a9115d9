/*
 * Reads every row of m_forward_object_message and maps each to a StorySeekEventMessageDto holding
 * its object id, body, sort number, character name and file name. No filter, ordering or bound
 * value is applied. All messages therefore come back in SQLite's row order, and ParamList stays
 * empty. GetResult collects them through CreateMessageList, one DTO per row.
 */
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 前景オブジェクトメッセージDao
/// </summary>
public class EventStorySeekForwardObjectMessageDao : AbstractVFSqliteSelectDao<List<StorySeekEventMessageDto>>
{

	/// <summary>パラム値リスト</summary>
	private List<object>	_ParamList	= new List<object>();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="dbFile">DBファイル</param>
	/// <param name="callback">コールバック</param>
	public EventStorySeekForwardObjectMessageDao( IVFResource dbFile, System.Action<List<StorySeekEventMessageDto>> callback )
						: base( dbFile, callback )
	{
	}

	/// <summary>クエリ</summary>
	protected override string Query
	{
		// Messages are not sorted here. sort_number is carried in each DTO's SortNumber, so any
		// ordering has to use that field.
		get
		{
			StringBuilder builder = new StringBuilder();
			builder.Append( @"
SELECT
    `m_forward_object_message`.`m_forward_object_message_id`  AS `m_forward_object_message__m_forward_object_message_id`,
    `m_forward_object_message`.`m_forward_object_id` 	      AS `m_forward_object_message__m_forward_object_id`,
    `m_forward_object_message`.`body`        	   			  AS `m_forward_object_message__body`,
    `m_forward_object_message`.`sort_number`       		   	  AS `m_forward_object_message__sort_number`,
    `m_forward_object_message`.`chara_name`    			  	  AS `m_forward_object_message__chara_name`,
    `m_forward_object_message`.`lwf_file_name`     			  AS `m_forward_object_message__lwf_file_name`
FROM
    `m_forward_object_message`
			" );

			return builder.ToString();
		}
	}

	/// <summary>パラメータリスト</summary>
	protected override IList<object> ParamList
	{
		// Empty, since the query has no placeholder.
		get { return _ParamList; }
	}

	/// <summary>
	/// パース
	/// </summary>
	/// <param name="result">実行結果</param>
	/// <returns>パース結果</returns>
	protected override List<StorySeekEventMessageDto> GetResult( IList<VFJsonDictionary> result )
	{
		// An empty table gives an empty list.
		List<StorySeekEventMessageDto> messageList = new List<StorySeekEventMessageDto>();
		foreach( VFJsonDictionary record in result )
		{
			messageList.Add( this.CreateMessageList( record ) );
		}

		return messageList;
	}

	/// <summary>StorySeekを生成</summary>
	/// <returns>StorySeek</returns>
	/// <param name="record">キーと値</param>
	private StorySeekEventMessageDto CreateMessageList( VFJsonDictionary record )
	{
		StorySeekEventMessageDto dto				= new StorySeekEventMessageDto();

		// mObjectId holds m_forward_object_id, the same column name that
		// EventStorySeekForwardObjectDao reads into mForwardObjectId. The two values can therefore
		// be matched to pair messages with objects.
		dto.mObjectId 			= record.GetInt( Key.m_forward_object_message__m_forward_object_id, 0 );
		string Body 			= record.GetString( Key.m_forward_object_message__body, string.Empty );
		// Only Body turns an empty value into null. CharaName and LwfFileName below keep an empty
		// string.
		dto.Body 				= string.IsNullOrEmpty( Body ) 			? null : Body;
		// SortNumber falls back to 0, so rows missing it sort as if numbered 0.
		dto.SortNumber			= record.GetInt( Key.m_forward_object_message__sort_number, 0 );
		dto.CharaName 			= record.GetString( Key.m_forward_object_message__chara_name, string.Empty );
		dto.LwfFileName 		= record.GetString( Key.m_forward_object_message__lwf_file_name, string.Empty );
		return dto;
	}

	/// <summary>カラム名</summary>
	private enum Key
	{

		/// <summary>m_forward_object_message.m_forward_object_id</summary>
		m_forward_object_message__m_forward_object_id,

		/// <summary>m_forward_object_message.body</summary>
		m_forward_object_message__body,

		/// <summary>m_forward_object_message.sort_number</summary>
		m_forward_object_message__sort_number,

		/// <summary>m_forward_object_message.chara_name</summary>
		m_forward_object_message__chara_name,

		/// <summary>m_forward_object_message.lwf_file_name</summary>
		m_forward_object_message__lwf_file_name,
	}
}
