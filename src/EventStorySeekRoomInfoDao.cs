using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// ユートピア探しイベント 部屋情報テーブルデータアクセスオブジェクトクラス
/// </summary>
public class EventStorySeekRoomInfoDao : AbstractVFSqliteSelectDao<StorySeekEventRoomInfoDto>
{
    /// <summary>
    /// DBから取得したデータを格納するKEY名
    /// </summary>
    private enum Key
    {
        /// <summary>
        /// Names match the AS aliases in Query; m_room_info_id is selected but not mapped.
        /// </summary>
        m_room_info__start_display_position,   // m_room_info.start_display_position   開始表示位置
        m_room_info__is_loop,                  // m_room_info.is_loop                  繰り返し可否
    }

    /// <summary>
    /// パラメータ無しのリストです。
    /// </summary>
    private List<object> _ParamList = new List<object>();

    /// <summary>
    /// Initializes a new instance of the EventStorySeekRoomInfoDao class.
    /// </summary>
    /// <param name="dbFile">DBファイル</param>
    /// <param name="callback">コールバック</param>
    public EventStorySeekRoomInfoDao(IVFResource dbFile, System.Action<StorySeekEventRoomInfoDto> callback)
        : base(dbFile, callback)
    {
    }

    /// <summary>
    /// 発行クエリを取得します。
    /// </summary>
    /// <value>発行クエリ</value>
    protected override string Query
    {
        get
        {
            // No WHERE or ORDER BY; GetResult reads only result[0], so it expects at least one row
            // and, with several, uses whichever SQLite returns first.
            return @"
SELECT
    `m_room_info`.`m_room_info_id`  		AS `m_room_info__m_room_info_id`,
    `m_room_info`.`start_display_position` 	AS `m_room_info__start_display_position`,
    `m_room_info`.`is_loop`        			AS `m_room_info__is_loop`
FROM
    `m_room_info`
			";
        }
    }

    /// <summary>
    /// Gets パラメータリストを取得します。
    /// </summary>
    /// <value>パラメータリスト</value>
    protected override IList<object> ParamList
    {
        get
        {
            // Empty because the query has no ? placeholders.
            return this._ParamList;
        }
    }

    /// <summary>
    /// 結果を取得します。
    /// </summary>
    /// <returns>result 読み込み結果</returns>
    protected override StorySeekEventRoomInfoDto GetResult(IList<VFJsonDictionary> result)
    {
        // 開始表示位置 と 繰り返し可否情報 を取得
        return new StorySeekEventRoomInfoDto()
        {
            StartPosition = result[0].GetInt(Key.m_room_info__start_display_position),
            IsLoop = result[0].GetBool(Key.m_room_info__is_loop),
        };
    }
}
