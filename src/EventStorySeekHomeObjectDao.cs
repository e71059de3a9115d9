/*
 * Reads every row of m_home_object and maps each to a StorySeekEventHomeObjectDto, covering its
 * display position, type, texture, evidence id, name, depth, placement, take-out flag and forward
 * group id. The query has no WHERE, ORDER BY or bound value. All rows therefore come back in
 * SQLite's order, and ParamList stays empty. GetResult maps the rows one by one through CreateDto,
 * using the same null and fallback rules as EventStorySeekForwardObjectDao.
 */
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ホームオブジェクトDao
/// </summary>
public class EventStorySeekHomeObjectDao : AbstractVFSqliteSelectDao<List<StorySeekEventHomeObjectDto>>
{

	/// <summary>パラム値リスト</summary>
	private List<object>	_ParamList	= new List<object>();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="dbFile">DBファイル</param>
	/// <param name="callback">コールバック</param>
	public EventStorySeekHomeObjectDao( IVFResource dbFile, System.Action<List<StorySeekEventHomeObjectDto>> callback )
						: base( dbFile, callback )
	{
	}

	/// <summary>クエリ</summary>
	protected override string Query
	{
		// The list is unfiltered and unordered, so any subset or order is left to whoever uses it.
		get
		{
			StringBuilder builder = new StringBuilder();
			builder.Append( @"
SELECT
    `m_home_object`.`m_home_object_id`           			AS `m_home_object__m_home_object_id`,
    `m_home_object`.`display_position`      				AS `m_home_object__display_position`,
    `m_home_object`.`object_type`        			    	AS `m_home_object__object_type`,
    `m_home_object`.`texture_name`          				AS `m_home_object__texture_name`,
    `m_home_object`.`evidence_id`              				AS `m_home_object__evidence_id`,
    `m_home_object`.`object_name`             				AS `m_home_object__object_name`,
    `m_home_object`.`depth`           	    				AS `m_home_object__depth`,
    `m_home_object`.`position_x`            				AS `m_home_object__position_x`,
    `m_home_object`.`position_y`            				AS `m_home_object__position_y`,
    `m_home_object`.`rotation`              				AS `m_home_object__rotation`,
    `m_home_object`.`is_take_out`         					AS `m_home_object__is_take_out`,
    `m_home_object`.`forward_group_id`    					AS `m_home_object__forward_group_id`
FROM
    `m_home_object`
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
	protected override List<StorySeekEventHomeObjectDto> GetResult( IList<VFJsonDictionary> result )
	{
		// An empty table gives an empty list.
		List<StorySeekEventHomeObjectDto> dto = new List<StorySeekEventHomeObjectDto>();
		foreach( VFJsonDictionary record in result )
		{
			dto.Add( this.CreateDto( record ) );
		}

		return dto;
	}

	/// <summary>StorySeekを生成</summary>
	/// <returns>StorySeek</returns>
	/// <param name="record">キーと値</param>
	private StorySeekEventHomeObjectDto CreateDto( VFJsonDictionary record )
	{
		StorySeekEventHomeObjectDto dto				= new StorySeekEventHomeObjectDto();

		// Numeric fields fall back to 0, and float fields to 0.0.
		dto.mHomeObjectId					= record.GetInt( Key.m_home_object__m_home_object_id, 0 );
		// DisplayPosition is a plain int with a fallback of 0.
		dto.DisplayPosition				= record.GetInt( Key.m_home_object__display_position, 0 );
		// The int is cast without a range check. Values with no named ObjectType member pass
		// through, and a missing value becomes (ObjectType)0.
		dto.ObjectType						= (StorySeekEvent.ObjectType)record.GetInt( Key.m_home_object__object_type, 0 );
		string TextureName						= record.GetString( Key.m_home_object__texture_name, string.Empty );
		// An empty texture name becomes null.
		dto.TextureName						= string.IsNullOrEmpty( TextureName ) ? null : TextureName;
		dto.EvidenceId						= record.GetInt( Key.m_home_object__evidence_id, 0 );
		string ObjectName						= record.GetString( Key.m_home_object__object_name, string.Empty );
		// An empty object name becomes null too.
		dto.ObjectName						= string.IsNullOrEmpty( ObjectName ) ? null : ObjectName;
		dto.Depth							= record.GetInt( Key.m_home_object__depth, 0 );
		dto.PositionX						= record.GetFloat( Key.m_home_object__position_x, 0.0f );
		dto.PositionY						= record.GetFloat( Key.m_home_object__position_y, 0.0f );
		dto.Rotation							= record.GetFloat( Key.m_home_object__rotation, 0.0f );
		// IsTakeOut falls back to false when the value is missing.
		dto.IsTakeOut						= record.GetBool( Key.m_home_object__is_take_out, false );
		// forward_group_id shares its name with the group column that
		// EventStorySeekForwardObjectDao reads from m_forward_object, and it falls back to 0.
		dto.ForwardGroupId					= record.GetInt( Key.m_home_object__forward_group_id, 0 );

		return dto;
	}


	/// <summary>カラム名</summary>
	private enum Key
	{

		/// <summary>m_home_object.m_home_object_id</summary>
		m_home_object__m_home_object_id,

		/// <summary>m_home_object.display_position</summary>
		m_home_object__display_position,

		/// <summary>m_home_object.object_type</summary>
		m_home_object__object_type,

		/// <summary>m_home_object.texture_name</summary>
		m_home_object__texture_name,

		/// <summary>m_home_object.evidence_id</summary>
		m_home_object__evidence_id,

		/// <summary>m_home_object.object_name</summary>
		m_home_object__object_name,

		/// <summary>m_home_object.depth</summary>
		m_home_object__depth,

		/// <summary>m_home_object.position_x</summary>
		m_home_object__position_x,

		/// <summary>m_home_object.position_y</summary>
		m_home_object__position_y,

		/// <summary>m_home_object.rotation</summary>
		m_home_object__rotation,

		/// <summary>m_home_object.is_take_out</summary>
		m_home_object__is_take_out,

		/// <summary>m_home_object.forward_group_id</summary>
		m_home_object__forward_group_id
	}
}
