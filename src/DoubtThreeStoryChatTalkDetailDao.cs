/*
 * Loads the non-deleted posts of one chat talk in sort_number order and maps each row to a
 * DoubtThreeStoryChatPostDto. The talk id given to the constructor is the only query parameter and
 * is bound to the single "?" placeholder. The inner join also drops posts whose talk is deleted.
 * GetResult maps rows one to one, so the list keeps the query's order.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LANNEZO.Core;
using LANNEZO.Sqlite;

public class DoubtThreeStoryChatTalkDetailDao : AbstractVFSqliteSelectDao<IList<DoubtThreeStoryChatPostDto>> {

	/// <summary>
	/// Holds exactly one value, the talk id, which is added once in the constructor and bound to
	/// the query's placeholder.
	/// </summary>
	private List<object> _ParamList = new List<object>();

	// クエリーの取得.
	protected override string Query {
		get {

			StringBuilder query = new StringBuilder();
			
			// Columns are aliased as table__column, so the aliases match the Key names used to
			// read each row back.
			query.Append("\nSELECT\n"
			+ "    `m_story_chat_talk`.`m_story_chat_talk_id`           AS `m_story_chat_talk__m_story_chat_talk_id`,\n"
			+ "    `m_story_chat_talk`.`name`                           AS `m_story_chat_talk__name`,\n"
			+ "    `m_story_chat_talk`.`unread_badge_number`            AS `m_story_chat_talk__unread_badge_number`,\n"
		
			+ "    `m_story_chat_post`.`m_story_chat_post_id`           AS `m_story_chat_post__m_story_chat_post_id`,\n"
			+ "    `m_story_chat_post`.`m_story_chat_talk_id`           AS `m_story_chat_post__m_story_chat_talk_id`,\n"
			+ "    `m_story_chat_post`.`icon_file_name`                 AS `m_story_chat_post__icon_file_name`,\n"
			+ "    `m_story_chat_post`.`member_count`\t                 AS `m_story_chat_post__member_count`,\n"
			+ "    `m_story_chat_post`.`name`                           AS `m_story_chat_post__name`,\n"
			+ "    `m_story_chat_post`.`post_time`                      AS `m_story_chat_post__post_time`,\n"
			+ "    `m_story_chat_post`.`body`                           AS `m_story_chat_post__body`,\n"
			+ "    `m_story_chat_post`.`stamp_image_file_name`          AS `m_story_chat_post__stamp_image_file_name`,\n"
			+ "    `m_story_chat_post`.`post_image_file_name`           AS `m_story_chat_post__post_image_file_name`,\n"
			+ "    `m_story_chat_post`.`post_image_thumbnail_file_name` AS `m_story_chat_post__post_image_thumbnail_file_name`,\n"
			+ "    `m_story_chat_post`.`m_effect_set_id`      \t\t\t AS `m_story_chat_post__m_effect_set_id`,\n"
			+ "    `m_story_chat_post`.`send_wait_time`                 AS `m_story_chat_post__send_wait_time`,\n"
			+ "    `m_story_chat_post`.`read_wait_time`                 AS `m_story_chat_post__read_wait_time`,\n"
			+ "    `m_story_chat_post`.`read_flag`                      AS `m_story_chat_post__read_flag`\n"
			+ "FROM\n"
			+ "    `m_story_chat_post`\n"
			+ "INNER JOIN\n"
			+ "    `m_story_chat_talk`\n"
			+ "    ON (\n"
			+ "        `m_story_chat_talk`.`m_story_chat_talk_id` = `m_story_chat_post`.`m_story_chat_talk_id`\n"
			+ "    AND `m_story_chat_talk`.`del_flag` = 0\n"
			+ "    )\n"
			+ "  WHERE `m_story_chat_post`.`m_story_chat_talk_id` = ?\n"
			+ "    AND `m_story_chat_post`.`del_flag` = 0\n"
			+ "ORDER BY\n"
			+ "    `m_story_chat_post`.`sort_number` ASC\n"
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

	/// <summary>
	/// Lookup keys for row columns. The keys CreateDto reads match the AS aliases in Query.
	/// </summary>
	private enum Key
	{
		m_story_chat_talk__m_story_chat_talk_id,
		m_story_chat_talk__name,
		m_story_chat_post__icon_file_name,
		m_story_chat_talk__headline,
		m_story_chat_talk__unread_badge_number,
		
		m_story_chat_post__m_story_chat_post_id,
		m_story_chat_post__m_story_chat_talk_id,
		m_story_chat_post__name,
		m_story_chat_post__post_time,
		m_story_chat_post__body,
		m_story_chat_post__post_image_file_name,
		m_story_chat_post__post_image_thumbnail_file_name,
		m_story_chat_post__m_effect_set_id,
		m_story_chat_post__stamp_image_file_name,
		m_story_chat_post__send_wait_time,
		m_story_chat_post__read_wait_time,
		m_story_chat_post__read_flag,
		m_story_chat_post__member_count,
	}
	
	// コンストラクター.
	public DoubtThreeStoryChatTalkDetailDao(IVFResource dbFile, Action<IList<DoubtThreeStoryChatPostDto>> callback, int talkId) : base(dbFile, callback)
	{
		// Adding the id here, before any query runs, is what fills the WHERE placeholder.
		this._ParamList.Add(talkId);
	}

	/// <summary>
	/// Returns an empty list, not null, when the talk has no posts.
	/// </summary>
	protected override IList<DoubtThreeStoryChatPostDto> GetResult (IList<VFJsonDictionary> result)
	{
		List<DoubtThreeStoryChatPostDto> dtoList = new List<DoubtThreeStoryChatPostDto> ();

		foreach (VFJsonDictionary record in result) {
			dtoList.Add(this.CreateDto(record));
		}

		return dtoList;
	}

	private DoubtThreeStoryChatPostDto CreateDto (VFJsonDictionary record)
	{
		DoubtThreeStoryChatPostDto dto = new DoubtThreeStoryChatPostDto();

		string friend = record.GetString(Key.m_story_chat_post__name, string.Empty);
		// Empty strings become null for Friend, Text and PostTime, so consumers test these fields
		// for null rather than for empty.
		dto.Friend = string.IsNullOrEmpty(friend) ? null : friend;

		string body = record.GetString(Key.m_story_chat_post__body, string.Empty);
		// The body goes through StringUtil.ReplaceUserName before it is wrapped in a VFMessage.
		dto.Text = string.IsNullOrEmpty(body) ? null : new VFMessage(StringUtil.ReplaceUserName(body));
	

		// PostDate is always a single space; the query selects no date column.
		dto.PostDate = " ";

		string postTime_ = record.GetString(Key.m_story_chat_post__post_time, string.Empty);
		dto.PostTime = string.IsNullOrEmpty(postTime_) ? null : postTime_;

		//相手 のアイコン
		dto.Icon = new DlTexture(record.GetString(Key.m_story_chat_post__icon_file_name, string.Empty));

		//スタンプ
		string fileName_Stamp = record.GetString(Key.m_story_chat_post__stamp_image_file_name, string.Empty);
		// The icon is created even for an empty name, but the stamp is created only when a name is
		// present. File names here are used as stored, with no ".png" added.
		if (!string.IsNullOrEmpty(fileName_Stamp)) {
			dto.Stamp = new DlTexture(fileName_Stamp);
		}

		//サムネイル
		string fileName_Thumbnail = record.GetString(Key.m_story_chat_post__post_image_thumbnail_file_name, string.Empty);
		// The full image is loaded only when a thumbnail exists, so an image name without a
		// thumbnail is ignored.
		if (!string.IsNullOrEmpty(fileName_Thumbnail)) {
			dto.Thumbnail = new DlTexture(fileName_Thumbnail);

			//サムネイルがあるなら、 画像ファイルを読み込む
			string fileName_Image = record.GetString(Key.m_story_chat_post__post_image_file_name, string.Empty);
			if (!string.IsNullOrEmpty(fileName_Image)) {
				dto.Image = new DlTexture(fileName_Image);
			}
		}

		dto.EffectSetId = record.GetInt(Key.m_story_chat_post__m_effect_set_id, 0);


		// Send and read wait times are read as floats and default to 0 when missing.
		dto.WaitTime = record.GetFloat(Key.m_story_chat_post__send_wait_time, 0);
		

		dto.ReadTime = record.GetFloat(Key.m_story_chat_post__read_wait_time, 0);

		// A missing read_flag counts as read, because the default is true.
		dto.IsRead = record.GetBool(Key.m_story_chat_post__read_flag, true);

		//グループチャットで、既読状態になっているチェックマークの数
		dto.MaxReadMarkCount = record.GetInt (Key.m_story_chat_post__member_count, 0);


		return dto;
	}
}
