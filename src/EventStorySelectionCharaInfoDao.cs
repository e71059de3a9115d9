/*
 * Loads every active row of m_event_chara_info, ordered by sort_number, and turns each row into an
 * EventStorySelectionCharaInfoDto. Query has no placeholders, so ParamList returns an empty list.
 * GetResult copies the list built by CreateCharaInfoDto into a new List and returns it.
 * CreateCharaInfoDto skips null records, turns each of seven image file names into a DlTexture
 * with .png appended when absent, and copies the id, coming-soon flag, title, body and sort number
 * directly. The returned list keeps the query's order, so its first element is the row with the
 * lowest sort_number.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// ユートピア探しイベント選択 キャラ情報テーブルデータアクセスオブジェクトクラス
/// </summary>
public class EventStorySelectionCharaInfoDao : AbstractVFSqliteSelectDao<IList<EventStorySelectionCharaInfoDto>>
{
    /// <summary>
    /// DBから取得したデータを格納するKEY名
    /// </summary>
    private enum Key
    {
        /// <summary>
        /// Each member is spelled exactly like a column alias in Query, and the Get calls look
        /// values up by these members, so both sides must change together.
        /// </summary>
        m_event_chara_info__m_event_chara_info_id,                 // m_event_chara_info.m_event_chara_info_id          ユートピア探しイベントID
        m_event_chara_info__chara_icon_file_name,                  // m_event_chara_info.chara_icon_file_name          キャラアイコンのファイル名
        m_event_chara_info__chara_standing_pose_file_name,         // m_event_chara_info.chara_standing_pose_file_name         立ち絵のファイル名
        m_event_chara_info__chara_info_1_file_name,                // m_event_chara_info.chara_info_1_file_name        プロフィール1のファイル名
        m_event_chara_info__chara_info_2_file_name,                // m_event_chara_info.chara_info_2_file_name        プロフィール2のファイル名
        m_event_chara_info__chara_info_3_file_name,                // m_event_chara_info.chara_info_3_file_name        プロフィール3のファイル名
        m_event_chara_info__chara_info_4_file_name,                // m_event_chara_info.chara_info_4_file_name        プロフィール4のファイル名
        m_event_chara_info__story_and_reward_file_name,            // m_event_chara_info.story_and_reward_file_name        ものがたりと報酬のファイル名
        m_event_chara_info__coming_soon_flag,                      // m_event_chara_info.coming_soon_flag        近日公開フラグ
        m_event_chara_info__coming_soon_title,                     // m_event_chara_info.coming_soon_title        近日公開のタイトル
        m_event_chara_info__coming_soon_body,                      // m_event_chara_info.coming_soon_body        近日公開の本文
        m_event_chara_info__sort_number,                           // m_event_chara_info.sort_number        優・コア・エメのソート順
    }

    /// <summary>
    /// パラメータ無しのリストです。
    /// </summary>
    private List<object> _ParamList = new List<object>();

    /// <summary>
    /// Initializes a new instance of the EventStorySelectionCharaInfoDao class.
    /// </summary>
    /// <param name="dbFile">DBファイル</param>
    /// <param name="callback">コールバック</param>
    public EventStorySelectionCharaInfoDao(IVFResource dbFile, System.Action<IList<EventStorySelectionCharaInfoDto>> callback)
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
            // del_flag = 0 excludes deleted rows, and ORDER BY sort_number ASC is the only place
            // ordering happens. Neither DAO method re-sorts, so changing this clause changes the
            // order of the returned list.
            return @"
			SELECT 
				`m_event_chara_info`.`m_event_chara_info_id`				AS `m_event_chara_info__m_event_chara_info_id`, 
				`m_event_chara_info`.`chara_icon_file_name`					AS `m_event_chara_info__chara_icon_file_name`, 
				`m_event_chara_info`.`chara_standing_pose_file_name`		AS `m_event_chara_info__chara_standing_pose_file_name`, 
				`m_event_chara_info`.`chara_info_1_file_name`				AS `m_event_chara_info__chara_info_1_file_name`, 
				`m_event_chara_info`.`chara_info_2_file_name`				AS `m_event_chara_info__chara_info_2_file_name`, 
				`m_event_chara_info`.`chara_info_3_file_name`				AS `m_event_chara_info__chara_info_3_file_name`, 
				`m_event_chara_info`.`chara_info_4_file_name`				AS `m_event_chara_info__chara_info_4_file_name`, 
				`m_event_chara_info`.`story_and_reward_file_name`			AS `m_event_chara_info__story_and_reward_file_name`, 
				`m_event_chara_info`.`coming_soon_flag`						AS `m_event_chara_info__coming_soon_flag`, 
				`m_event_chara_info`.`coming_soon_title`					AS `m_event_chara_info__coming_soon_title`, 
				`m_event_chara_info`.`coming_soon_body`						AS `m_event_chara_info__coming_soon_body`, 
				`m_event_chara_info`.`sort_number`							AS `m_event_chara_info__sort_number` 
			FROM 
				`m_event_chara_info` 
			WHERE 
				`m_event_chara_info`.`del_flag` = 0 
			ORDER BY 
				`m_event_chara_info`.`sort_number` ASC 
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
            // The list is empty because the query has no ? placeholders.
            return this._ParamList;
        }
    }

    /// <summary>
    /// 結果を取得します。
    /// </summary>
    /// <returns>result 読み込み結果</returns>
    protected override IList<EventStorySelectionCharaInfoDto> GetResult(IList<VFJsonDictionary> result)
    {
        // ユートピア探しイベントキャラ情報Dtoを取得
        List<EventStorySelectionCharaInfoDto> charaInfoList = new List<EventStorySelectionCharaInfoDto>();

        // キャラの一覧
        charaInfoList.AddRange(this.CreateCharaInfoDto(result));

        // The result is never null: an empty or all-null result gives an empty list.
        return charaInfoList;
    }

    /// <summary>
    /// EventStorySelectionCharaInfoでデータを作成する。
    /// </summary>
    /// <param name="dataTable">取得したデータ</param>
    /// <returns>EventStorySelectionCharaInfoのリスト</returns>
    private IList<EventStorySelectionCharaInfoDto> CreateCharaInfoDto(IList<VFJsonDictionary> dataTable)
    {
        // The list is built fresh on each call, so nothing carries over between queries.
        IList<EventStorySelectionCharaInfoDto> list = new List<EventStorySelectionCharaInfoDto>();

        // Null records are skipped without leaving a gap, so records [A, null, B] give a list of
        // two entries built from A and B.
        foreach (VFJsonDictionary record in dataTable)
        {
            if (record == null)
            {
                // 次のレコードへ
                continue;
            }

            // 値を作成する
            EventStorySelectionCharaInfoDto dto = new EventStorySelectionCharaInfoDto();

            // ユートピア探しイベントID
            dto.EventCharaInfoId = record.GetInt(Key.m_event_chara_info__m_event_chara_info_id);

            // キャラアイコンのファイル名
            string charaIconFile = record.GetString(Key.m_event_chara_info__chara_icon_file_name, string.Empty);
            // GetString falls back to string.Empty, which IsNullOrEmpty rejects, so a blank name
            // leaves CharaIconFile unset rather than creating a texture for ".png".
            if (!string.IsNullOrEmpty(charaIconFile))
            {
                // The check uses Contains(".png") rather than EndsWith: "icon_01" becomes
                // "icon_01.png", while "icon_01.png" passes through unchanged.
                dto.CharaIconFile = new DlTexture(charaIconFile.Contains(".png") ? charaIconFile : charaIconFile + ".png");
            }

            // 立ち絵のファイル名
            string charaStandingPoseFile = record.GetString(Key.m_event_chara_info__chara_standing_pose_file_name, string.Empty);
            if (!string.IsNullOrEmpty(charaStandingPoseFile))
            {
                dto.CharaStandingPoseFile = new DlTexture(charaStandingPoseFile.Contains(".png") ? charaStandingPoseFile : charaStandingPoseFile + ".png");
            }

            // プロフィール1のファイル名
            string charaInfoFile1 = record.GetString(Key.m_event_chara_info__chara_info_1_file_name, string.Empty);
            // The four profile images use separate columns and properties, and each is checked on
            // its own, so a row may fill profiles 1 and 3 and leave 2 and 4 unset.
            if (!string.IsNullOrEmpty(charaInfoFile1))
            {
                dto.CharaInfoFile1 = new DlTexture(charaInfoFile1.Contains(".png") ? charaInfoFile1 : charaInfoFile1 + ".png");
            }

            // プロフィール2のファイル名
            string charaInfoFile2 = record.GetString(Key.m_event_chara_info__chara_info_2_file_name, string.Empty);
            if (!string.IsNullOrEmpty(charaInfoFile2))
            {
                dto.CharaInfoFile2 = new DlTexture(charaInfoFile2.Contains(".png") ? charaInfoFile2 : charaInfoFile2 + ".png");
            }

            // プロフィール3のファイル名
            string charaInfoFile3 = record.GetString(Key.m_event_chara_info__chara_info_3_file_name, string.Empty);
            if (!string.IsNullOrEmpty(charaInfoFile3))
            {
                dto.CharaInfoFile3 = new DlTexture(charaInfoFile3.Contains(".png") ? charaInfoFile3 : charaInfoFile3 + ".png");
            }

            // プロフィール4のファイル名
            string charaInfoFile4 = record.GetString(Key.m_event_chara_info__chara_info_4_file_name, string.Empty);
            if (!string.IsNullOrEmpty(charaInfoFile4))
            {
                dto.CharaInfoFile4 = new DlTexture(charaInfoFile4.Contains(".png") ? charaInfoFile4 : charaInfoFile4 + ".png");
            }

            // ものがたりと報酬のファイル名
            string storyAndRewardFile = record.GetString(Key.m_event_chara_info__story_and_reward_file_name, string.Empty);
            if (!string.IsNullOrEmpty(storyAndRewardFile))
            {
                // Story-and-reward follows the same rule. After the images, the flag, title, body
                // and sort number are copied without any empty checks, and the title and body
                // default to string.Empty.
                dto.StoryAndRewardFile = new DlTexture(storyAndRewardFile.Contains(".png") ? storyAndRewardFile : storyAndRewardFile + ".png");
            }

            // 近日公開フラグ
            dto.ComingSoonFlag = record.GetBool(Key.m_event_chara_info__coming_soon_flag);

            // 近日公開のタイトル
            dto.ComingSoonTitle = record.GetString(Key.m_event_chara_info__coming_soon_title, string.Empty);

            // 近日公開の本文
            dto.ComingSoonBody = record.GetString(Key.m_event_chara_info__coming_soon_body, string.Empty);

            // ソート順
            dto.SortNumber = record.GetInt(Key.m_event_chara_info__sort_number);

            // リストに追加する
            list.Add(dto);
        }

        return list;
    }
}
