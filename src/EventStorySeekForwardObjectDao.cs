/*
 * Reads every row of m_forward_object and maps each to a StorySeekEventForwardObjectDto describing
 * one foreground object, including its group, type, texture, placement and take-out flag. The
 * query has no WHERE clause, no ORDER BY and no bound values. ParamList therefore stays empty, and
 * rows arrive in whatever order SQLite returns. GetResult maps the rows one by one through
 * CreateDto.
 */
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 前景オブジェクトDao
/// </summary>
public class EventStorySeekForwardObjectDao : AbstractVFSqliteSelectDao<List<StorySeekEventForwardObjectDto>>
{

	/// <summary>パラム値リスト</summary>
	private List<object>	_ParamList	= new List<object>();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="dbFile">DBファイル</param>
	/// <param name="callback">コールバック</param>
	public EventStorySeekForwardObjectDao( IVFResource dbFile, System.Action<List<StorySeekEventForwardObjectDto>> callback )
						: base( dbFile, callback )
	{
	}

	/// <summary>クエリ</summary>
	protected override string Query
	{
		// With no ORDER BY and no filter, any order or subset a caller needs must be applied to
		// the returned list.
		get
		{
			StringBuilder builder = new StringBuilder();
			builder.Append( @"
SELECT
    `m_forward_object`.`m_forward_object_id`           			AS `m_forward_object__m_forward_object_id`,
    `m_forward_object`.`forward_group_id`      					AS `m_forward_object__forward_group_id`,
    `m_forward_object`.`object_type`        			    	AS `m_forward_object__object_type`,
    `m_forward_object`.`texture_name`          					AS `m_forward_object__texture_name`,
    `m_forward_object`.`evidence_id`              				AS `m_forward_object__evidence_id`,
    `m_forward_object`.`object_name`             				AS `m_forward_object__object_name`,
    `m_forward_object`.`depth`           	    				AS `m_forward_object__depth`,
    `m_forward_object`.`position_x`            					AS `m_forward_object__position_x`,
    `m_forward_object`.`position_y`            					AS `m_forward_object__position_y`,
    `m_forward_object`.`rotation`              					AS `m_forward_object__rotation`,
    `m_forward_object`.`is_take_out`         					AS `m_forward_object__is_take_out`
FROM
    `m_forward_object`
			" );

			return builder.ToString();
		}
	}

	/// <summary>パラメータリスト</summary>
	protected override IList<object> ParamList
	{
		// Stays empty, since the query has no placeholder.
		get { return _ParamList; }
	}

	/// <summary>
	/// パース
	/// </summary>
	/// <param name="result">実行結果</param>
	/// <returns>パース結果</returns>
	protected override List<StorySeekEventForwardObjectDto> GetResult( IList<VFJsonDictionary> result )
	{
		// An empty table gives an empty list.
		List<StorySeekEventForwardObjectDto> dto = new List<StorySeekEventForwardObjectDto>();
		foreach( VFJsonDictionary record in result )
		{
			dto.Add( this.CreateDto( record ) );
		}

		return dto;
	}

	/// <summary>StorySeekForwoardObjectを生成</summary>
	/// <returns>StorySeek</returns>
	/// <param name="record">キーと値</param>
	private StorySeekEventForwardObjectDto CreateDto( VFJsonDictionary record )
	{
		// A fresh DTO is created for each row, so the returned items share no state.
		StorySeekEventForwardObjectDto dto				= new StorySeekEventForwardObjectDto();

		// Each numeric field falls back to 0, or 0.0 for floats, when the value is missing.
		dto.mForwardObjectId				= record.GetInt( Key.m_forward_object__m_forward_object_id, 0 );
		// EventStorySeekHomeObjectDao reads a column with the same name, forward_group_id, from
		// m_home_object into its own ForwardGroupId.
		dto.ForwardGroupId					= record.GetInt( Key.m_forward_object__forward_group_id, 0 );
		// The stored int is cast straight to StorySeekEvent.ObjectType. C# allows the cast even
		// when no enum member has that value, so unknown values pass through unchanged, and a
		// missing value becomes (ObjectType)0.
		dto.ObjectType						= (StorySeekEvent.ObjectType)record.GetInt( Key.m_forward_object__object_type, 0 );
		string TextureName						= record.GetString( Key.m_forward_object__texture_name, string.Empty );
		// An empty texture name is stored as null, so null means no texture.
		dto.TextureName						= string.IsNullOrEmpty( TextureName ) ? null : TextureName;
		dto.EvidenceId						= record.GetInt( Key.m_forward_object__evidence_id, 0 );
		string ObjectName						= record.GetString( Key.m_forward_object__object_name, string.Empty );
		// Same rule for the object name: empty becomes null.
		dto.ObjectName						= string.IsNullOrEmpty( ObjectName ) ? null : ObjectName;
		dto.Depth							= record.GetInt( Key.m_forward_object__depth, 0 );
		dto.PositionX						= record.GetFloat( Key.m_forward_object__position_x, 0.0f );
		dto.PositionY						= record.GetFloat( Key.m_forward_object__position_y, 0.0f );
		dto.Rotation							= record.GetFloat( Key.m_forward_object__rotation, 0.0f );
		// IsTakeOut falls back to false.
		dto.IsTakeOut						= record.GetBool( Key.m_forward_object__is_take_out, false );
		return dto;
	}


	/// <summary>カラム名</summary>
	private enum Key
	{

		/// <summary>m_forward_object.m_forward_object_id</summary>
		m_forward_object__m_forward_object_id,

		/// <summary>m_forward_object.forward_group_id</summary>
		m_forward_object__forward_group_id,

		/// <summary>m_forward_object.object_type</summary>
		m_forward_object__object_type,

		/// <summary>m_forward_object.texture_name</summary>
		m_forward_object__texture_name,

		/// <summary>m_forward_object.evidence_id</summary>
		m_forward_object__evidence_id,

		/// <summary>m_forward_object.object_name</summary>
		m_forward_object__object_name,

		/// <summary>m_forward_object.depth</summary>
		m_forward_object__depth,

		/// <summary>m_forward_object.position_x</summary>
		m_forward_object__position_x,

		/// <summary>m_forward_object.position_y</summary>
		m_forward_object__position_y,

		/// <summary>m_forward_object.rotation</summary>
		m_forward_object__rotation,

		/// <summary>m_forward_object.is_take_out</summary>
		m_forward_object__is_take_out
	}
}
