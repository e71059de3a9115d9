/*
 * Loads every non-deleted post of one story chat talk and turns each row into a StoryChatPostDto,
 * ordered by the posts' sort_number. The constructor stores the talk id as the only query
 * parameter. Query joins each post to its talk so the talk's icon is available on every row.
 * GetResult maps the rows one by one through CreateDto, which turns empty columns into null or
 * unset fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// StoryChatのトーク詳細を取得するDao
/// </summary>
public class StoryChatTalkDetailDao : AbstractVFSqliteSelectDao<IList<StoryChatPostDto>>
{
	/// <summary>
	/// Members are spelled exactly like the AS aliases in Query, and CreateDto looks values up by
	/// these members, so renaming one side means renaming the other.
	/// </summary>
	private enum Key
	{
		m_story_chat_talk__m_story_chat_talk_id,
		m_story_chat_talk__name,
		m_story_chat_talk__icon_file_name,
		m_story_chat_talk__headline,
		m_story_chat_talk__unread_badge_number,

		m_story_chat_post__m_story_chat_post_id,
		m_story_chat_post__m_story_chat_talk_id,
		m_story_chat_post__name,
		m_story_chat_post__post_date,
		m_story_chat_post__post_time,
		m_story_chat_post__body,
		m_story_chat_post__post_image_file_name,
		m_story_chat_post__post_image_thumbnail_file_name,
		m_story_chat_post__m_effect_set_id,
		m_story_chat_post__stamp_image_file_name,
		m_story_chat_post__send_wait_time,
		m_story_chat_post__read_wait_time,
		m_story_chat_post__read_flag,
	}

	/// <summary>
	/// Holds just the talk id, which binds positionally to the single "?" in Query.
	/// </summary>
	private List<object> _ParamList = new List<object>();
	public StoryChatTalkDetailDao( IVFResource dbFile, Action<IList<StoryChatPostDto>> callback, int talkId) : base(dbFile, callback, null)
	{
		this._ParamList.Add(talkId);
	}


	/// <summary>
	/// The INNER JOIN drops any post whose talk row is missing or has del_flag set, even when the
	/// post itself is live. The talk columns repeat on every post row.
	/// </summary>
	protected override string Query
	{
		get
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(@"
SELECT
    `m_story_chat_talk`.`m_story_chat_talk_id`           AS `m_story_chat_talk__m_story_chat_talk_id`,
    `m_story_chat_talk`.`name`                           AS `m_story_chat_talk__name`,
    `m_story_chat_talk`.`icon_file_name`                 AS `m_story_chat_talk__icon_file_name`,
    `m_story_chat_talk`.`headline`                       AS `m_story_chat_talk__headline`,
    `m_story_chat_talk`.`unread_badge_number`            AS `m_story_chat_talk__unread_badge_number`,
    `m_story_chat_post`.`m_story_chat_post_id`           AS `m_story_chat_post__m_story_chat_post_id`,
    `m_story_chat_post`.`m_story_chat_talk_id`           AS `m_story_chat_post__m_story_chat_talk_id`,
    `m_story_chat_post`.`name`                           AS `m_story_chat_post__name`,
    `m_story_chat_post`.`post_date`                      AS `m_story_chat_post__post_date`,
    `m_story_chat_post`.`post_time`                      AS `m_story_chat_post__post_time`,
    `m_story_chat_post`.`body`                           AS `m_story_chat_post__body`,
    `m_story_chat_post`.`stamp_image_file_name`          AS `m_story_chat_post__stamp_image_file_name`,
    `m_story_chat_post`.`post_image_file_name`           AS `m_story_chat_post__post_image_file_name`,
    `m_story_chat_post`.`post_image_thumbnail_file_name` AS `m_story_chat_post__post_image_thumbnail_file_name`,
    `m_story_chat_post`.`m_effect_set_id`      			 AS `m_story_chat_post__m_effect_set_id`,
    `m_story_chat_post`.`send_wait_time`                 AS `m_story_chat_post__send_wait_time`,
    `m_story_chat_post`.`read_wait_time`                 AS `m_story_chat_post__read_wait_time`,
    `m_story_chat_post`.`read_flag`                      AS `m_story_chat_post__read_flag`
FROM
    `m_story_chat_post`
INNER JOIN
    `m_story_chat_talk`
    ON (
        `m_story_chat_talk`.`m_story_chat_talk_id` = `m_story_chat_post`.`m_story_chat_talk_id`
    AND `m_story_chat_talk`.`del_flag` = 0
    )
  WHERE `m_story_chat_post`.`m_story_chat_talk_id` = ?
    AND `m_story_chat_post`.`del_flag` = 0
ORDER BY
    `m_story_chat_post`.`sort_number` ASC
			");
			return sb.ToString();
		}
	}
	protected override IList<object> ParamList
	{
		get
		{
			return this._ParamList;
		}
	}
	/// <summary>
	/// Produces one DTO per row in query order, so the list follows sort_number. No rows gives an
	/// empty list rather than null.
	/// </summary>
	protected override IList<StoryChatPostDto> GetResult(IList<VFJsonDictionary> result)
	{
		var returnList = new List<StoryChatPostDto>();
		foreach (var post in result)
		{
			returnList.Add(CreateDto(post));
		}
		return returnList;
	}

	/// <summary>
	/// DTO作成
	/// </summary>
	/// <param name="record">Query結果</param>
	/// <returns>StoryChatPostDtoクラス</returns>
	private StoryChatPostDto CreateDto( VFJsonDictionary record)
	{
		StoryChatPostDto dto = new StoryChatPostDto();

		// Empty name, body, date and time values become null instead of empty strings, so
		// consumers can test for null alone.
		string name = record.GetString(Key.m_story_chat_post__name, "");
		dto.Friend = string.IsNullOrEmpty(name) ? null : name;

		string text = record.GetString(Key.m_story_chat_post__body, "");
		// The body goes through StringUtil.ReplaceUserName before it is wrapped in a VFMessage. An
		// empty body skips both steps.
		dto.Text = string.IsNullOrEmpty(text) ? null : new VFMessage(StringUtil.ReplaceUserName(text));

		string postDate = record.GetString(Key.m_story_chat_post__post_date, "");
		dto.PostDate = string.IsNullOrEmpty(postDate) ? null : postDate;

		string postTime = record.GetString(Key.m_story_chat_post__post_time, "");
		dto.PostTime = string.IsNullOrEmpty(postTime) ? null : postTime;

		// The icon comes from the talk row, not the post, and is built even when the file name is
		// empty.
		dto.FriendIcon = new DlTexture(record.GetString(Key.m_story_chat_talk__icon_file_name, ""));

		string stampFileName = record.GetString(Key.m_story_chat_post__stamp_image_file_name, "");
		if ( !string.IsNullOrEmpty(stampFileName) )
		{
			dto.Stamp = new DlTexture(stampFileName);
		}

		// The full image is read only when a thumbnail exists, so a post with an image file but no
		// thumbnail gets neither texture.
		string thumbnailFileName = record.GetString(Key.m_story_chat_post__post_image_thumbnail_file_name, "");
		if ( !string.IsNullOrEmpty(thumbnailFileName) )
		{
			dto.Thumbnail = new DlTexture(thumbnailFileName);

			string imageFileName = record.GetString(Key.m_story_chat_post__post_image_file_name, "");
			if (!string.IsNullOrEmpty(imageFileName))
			{
				dto.Image = new DlTexture(imageFileName);
			}
		}

		dto.EffectSetId = record.GetInt(Key.m_story_chat_post__m_effect_set_id, 0);
		dto.WaitTime = record.GetFloat(Key.m_story_chat_post__send_wait_time, 0);
		dto.ReadTime = record.GetFloat(Key.m_story_chat_post__read_wait_time, 0);
		// A missing read_flag counts as read, because true is the fallback here, while the numeric
		// fields fall back to 0.
		dto.IsRead = record.GetBool(Key.m_story_chat_post__read_flag, true);

		return dto;
	}

}
