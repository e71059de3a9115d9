/*
 * Loads every row of the m_home_object_message table from an SQLite resource and turns each row
 * into a StorySeekEventMessageDto. Query supplies SQL with no placeholders, and ParamList returns
 * an empty list to match. GetResult maps the returned records one by one through
 * CreateMessageList. The constructor hands the database file, plus a callback typed to the same
 * list that GetResult returns, to the base class.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

public class EventStorySeekHomeObjectMessageDao : AbstractVFSqliteSelectDao<List<StorySeekEventMessageDto>>
{
    // DBから取得したデータを格納するKEY名
    // ガバレッジ誤摘出防止のため、privateを記してください。
    private enum Key
    {
        /// <summary>
        /// Each member is spelled exactly like a column alias in Query, because the record lookups
        /// in CreateMessageList use these members, so a rename must be made in both places.
        /// </summary>
        m_home_object_message__m_home_object_id,                    // m_home_object_message.m_home_object_id   メッセージ（HOME画面オブジェクト）ID
        m_home_object_message__body,                                // m_home_object_message.body               本文
        m_home_object_message__sort_number,                         // m_home_object_message.sort_number        ソート順
        m_home_object_message__chara_name,                          // m_home_object_message.chara_name         キャラクタ名
        m_home_object_message__lwf_file_name,                       // m_home_object_message.lwf_file_name      LWFファイル名
    }

    /// <summary>
    /// パラメータ無しのリストです。
    /// </summary>
    private List<object> _ParamList = new List<object>();

    /// <summary>
    /// Initializes a new instance of the EventStorySeekHomeObjectMessageDao class.
    /// </summary>
    /// <param name="dbFile">DBファイル</param>
    /// <param name="callback">コールバック</param>
    public EventStorySeekHomeObjectMessageDao(IVFResource dbFile, Action<List<StorySeekEventMessageDto>> callback)
        : base(dbFile, callback)
    {
    }

    /// <summary>
    /// 発行クエリを取得します。
    /// </summary>
    /// <value>発行クエリ</value>
    protected override string Query
    {
        // There is no WHERE clause, del_flag filter or ORDER BY, so every row is returned and the
        // list follows whatever order SQLite produces.
        get
        {
            // メッセージ（HOME画面オブジェクト）テーブル からメッセージを取得
            return @"
SELECT
    `m_home_object_message`.`m_home_object_message_id`  AS `m_home_object_message__m_home_object_message_id`,
    `m_home_object_message`.`m_home_object_id`      	AS `m_home_object_message__m_home_object_id`,
    `m_home_object_message`.`body`        				AS `m_home_object_message__body`,
    `m_home_object_message`.`sort_number`       		AS `m_home_object_message__sort_number`,
    `m_home_object_message`.`chara_name`  		  		AS `m_home_object_message__chara_name`,
    `m_home_object_message`.`lwf_file_name`     		AS `m_home_object_message__lwf_file_name`
FROM
    `m_home_object_message`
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
            // The same empty list instance is returned on every call; it holds nothing because the
            // query has no ? placeholders.
            return this._ParamList;
        }
    }

    /// <summary>
    /// 結果を取得します。
    /// </summary>
    /// <returns>result 読み込み結果</returns>
    protected override List<StorySeekEventMessageDto> GetResult(IList<VFJsonDictionary> result)
    {
        List<StorySeekEventMessageDto> RetList = new List<StorySeekEventMessageDto>();
        // An empty result yields an empty list rather than null, and one DTO is added per record,
        // so three rows give three entries.
        foreach (VFJsonDictionary record in result)
        {
            RetList.Add(this.CreateMessageList(record));
        }

        return RetList;
    }

    /// <summary>
    /// StorySeekEventMessageDtoのデータを作成する。
    /// </summary>
    /// <param name="record">読み込んだデータ</param>
    /// <returns>StorySeekEventMessageDto</returns>
    private StorySeekEventMessageDto CreateMessageList(VFJsonDictionary record)
    {
        // mObjectId takes the home object id, not the row's own message id; SortNumber is copied
        // as is, and nothing here sorts by it.
        return new StorySeekEventMessageDto()
        {
            mObjectId = record.GetInt(Key.m_home_object_message__m_home_object_id),
            Body = record.GetString(Key.m_home_object_message__body),
            SortNumber = record.GetInt(Key.m_home_object_message__sort_number),
            CharaName = record.GetString(Key.m_home_object_message__chara_name),
            LwfFileName = record.GetString(Key.m_home_object_message__lwf_file_name),
        };
    }
}
