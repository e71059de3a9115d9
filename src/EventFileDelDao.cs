/*
 * Lists the m_event_file_del entries that are not flagged deleted, returning each as an
 * EventFileNameDto. EventFileAllDelDao returns every such entry, while EventFileDelDao leaves out
 * the entries of one event id passed to its constructor. Both keep the FileName of the database
 * file they were built with. They stamp it on every DTO as DelSqlFileName, so each result names
 * the database its row came from.
 */
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System.Collections.Generic;
using System.Text;

/// <summary>イベント削除ファイル</summary>
public class EventFileAllDelDao : AbstractVFSqliteSelectDao<IList<EventFileNameDto>>
{
	/// <summary>SqlFileName</summary>
	private string	SqlFileName;

	/// <summary>パラム値リスト</summary>
	private IList<object>	_ParamList	= new List<object>();
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="dbFile">DBファイル</param>
	/// <param name="callback">コールバック</param>
	public EventFileAllDelDao( IVFResource dbFile, System.Action<IList<EventFileNameDto>> callback )
							: base( dbFile, callback )
	{

		// Kept so that every DTO built by CreateDto carries this database's file name.
		this.SqlFileName		= dbFile.FileName;
	}
	/// <summary>クエリ</summary>
	protected override string Query
	{
	    get
	    {
	    	return @"
SELECT
    `m_event_file_del`.`m_event_id`  AS `m_event_file_del__m_event_id`,
    `m_event_file_del`.`m_event_file_name`  AS `m_event_file_del__m_event_file_name`
FROM
    `m_event_file_del`
WHERE
    `m_event_file_del`.`del_flag` = 0
			";
		}
	}

	/// <summary>
	/// No values are added, matching the query, which has no placeholder.
	/// </summary>
	protected override IList<object> ParamList
	{
		get { return this._ParamList; }
	}

	/// <summary>
	/// パース
	/// </summary>
	/// <param name="result">実行結果</param>
	/// <returns>パース結果</returns>
	protected override IList<EventFileNameDto> GetResult( IList<VFJsonDictionary> result )
	{
		// An empty result gives an empty list.
		List<EventFileNameDto> dto = new List<EventFileNameDto>();

		foreach( VFJsonDictionary record in result )
		{
			dto.Add( this.CreateDto( record ) );
		}

		return dto;
	}

	/// <summary>EventFileDelを生成</summary>
	/// <returns>EventFileDel</returns>
	/// <param name="record">キーと値</param>
	private EventFileNameDto CreateDto( VFJsonDictionary record )
	{
		// DelSqlFileName is the same for every row and is taken from the constructor.
		return new EventFileNameDto() {
			EventId					= record.GetInt( Key.m_event_file_del__m_event_id, 0 ),
			FileName				= record.GetString( Key.m_event_file_del__m_event_file_name, string.Empty),
			DelSqlFileName			= this.SqlFileName,
		};
	}
	/// <summary>
	/// CreateDto reads fields by these member names, so the ones it uses must match the AS aliases
	/// in Query.
	/// </summary>
	private enum Key
	{
		m_event_file_del__m_event_file_del_id,
		m_event_file_del__m_event_id,
		m_event_file_del__m_event_file_name,
		m_event_file_del__del_flag,
		m_event_file_del__reg_date,
		m_event_file_del__update_date,
	}
}

/// <summary>
/// Same mapping as EventFileAllDelDao, except that rows of one event id are left out.
/// </summary>
public class EventFileDelDao : AbstractVFSqliteSelectDao<IList<EventFileNameDto>>
{
	/// <summary>SqlFileName</summary>
	private string	SqlFileName;

	/// <summary>パラム値リスト</summary>
	private IList<object>	_ParamList	= new List<object>();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="dbFile">DBファイル</param>
	/// <param name="callback">コールバック</param>
	/// <param name="eventId">イベントID</param>
	public EventFileDelDao( IVFResource dbFile, System.Action<IList<EventFileNameDto>> callback, int eventId )
							: base( dbFile, callback )
	{
		// Fills the single ? in Query.
		_ParamList.Add( eventId );

		this.SqlFileName		= dbFile.FileName;
	}

	/// <summary>クエリ</summary>
	protected override string Query
	{
	    get
	    {
	    	// Under SQL comparison rules, a row whose m_event_id is NULL also fails != ? and is
	    	// left out, along with rows equal to the given id.
	    	return @"
SELECT
    `m_event_file_del`.`m_event_id`  AS `m_event_file_del__m_event_id`,
    `m_event_file_del`.`m_event_file_name`  AS `m_event_file_del__m_event_file_name`
FROM
    `m_event_file_del`
WHERE
    `m_event_file_del`.`m_event_id` != ? AND 
    `m_event_file_del`.`del_flag` = 0
			";
		}
	}

	protected override IList<object> ParamList
	{
		get { return this._ParamList; }
	}

	/// <summary>
	/// パース
	/// </summary>
	/// <param name="result">実行結果</param>
	/// <returns>パース結果</returns>
	protected override IList<EventFileNameDto> GetResult( IList<VFJsonDictionary> result )
	{
		List<EventFileNameDto> dto = new List<EventFileNameDto>();

		foreach( VFJsonDictionary record in result )
		{
			dto.Add( this.CreateDto( record ) );
		}

		return dto;
	}

	/// <summary>EventFileDelを生成</summary>
	/// <returns>EventFileDel</returns>
	/// <param name="record">キーと値</param>
	private EventFileNameDto CreateDto( VFJsonDictionary record )
	{
		// EventId falls back to 0 and FileName to an empty string when a value is missing.
		return new EventFileNameDto() {
			EventId					= record.GetInt( Key.m_event_file_del__m_event_id, 0 ),
			FileName				= record.GetString( Key.m_event_file_del__m_event_file_name, string.Empty),
			DelSqlFileName			= this.SqlFileName,
		};
	}
	private enum Key
	{
		m_event_file_del__m_event_file_del_id,
		m_event_file_del__m_event_id,
		m_event_file_del__m_event_file_name,
		m_event_file_del__del_flag,
		m_event_file_del__reg_date,
		m_event_file_del__update_date,
	}
}
