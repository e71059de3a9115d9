/*
 * Loads every non-deleted post of one story chat talk, in sort_number order, and turns each row
 * into a DoubtTwoStoryChatPostDto. The constructor stores the talk id as the only bound value, and
 * Query supplies SQL whose single placeholder takes it. GetResult then maps each returned row
 * through CreateDto. Columns are aliased as table__column, so the Key enum member names match the
 * names used to read each row dictionary. Empty text fields become null, and stamp and image
 * fields are only filled when a file name is present.
 */
using LANNEZO.Core;
using LANNEZO.Sqlite;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// ストーリーチャットのトーク詳細Dao
/// </summary>
public class DoubtTwoStoryChatTalkDetailDao : AbstractVFSqliteSelectDao<IList<DoubtTwoStoryChatPostDto>>
{
	/// <summary>パラム値リスト</summary>
	private List<object>	_ParamList	= new List<object>();

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="dbFile">DBファイル</param>
	/// <param name="callback">コールバック</param>
	/// <param name="talkId"> トークID </param>
	public DoubtTwoStoryChatTalkDetailDao( IVFResource dbFile, System.Action<IList<DoubtTwoStoryChatPostDto>> callback, int talkId )
						: base( dbFile, callback )
	{
		// The talk id is the only entry and fills the single ? in Query, so any further value
		// added here needs a matching placeholder.
		_ParamList.Add( talkId );
	}

	/// <summary>クエリ</summary>
	protected override string Query
	{
		// The inner join drops every post whose talk is missing or has del_flag set. A deleted
		// talk therefore yields no rows even when its own posts are not flagged. Posts come back
		// in ascending sort_number.
		get
		{
			StringBuilder builder = new StringBuilder();
			builder.Append( @"
SELECT
    `m_story_chat_talk`.`m_story_chat_talk_id`           AS `m_story_chat_talk__m_story_chat_talk_id`,
    `m_story_chat_talk`.`name`                           AS `m_story_chat_talk__name`,
    `m_story_chat_talk`.`unread_badge_number`            AS `m_story_chat_talk__unread_badge_number`,
    `m_story_chat_post`.`m_story_chat_post_id`           AS `m_story_chat_post__m_story_chat_post_id`,
    `m_story_chat_post`.`m_story_chat_talk_id`           AS `m_story_chat_post__m_story_chat_talk_id`,
    `m_story_chat_post`.`icon_file_name`                 AS `m_story_chat_post__icon_file_name`,
    `m_story_chat_post`.`member_count`	                 AS `m_story_chat_post__member_count`,
    `m_story_chat_post`.`name`                           AS `m_story_chat_post__name`,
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
			" );

			return builder.ToString();
		}
	}

	/// <summary>パラメータリスト</summary>
	protected override IList<object> ParamList
	{
		// Returns the same list on every call, so its content is the one talk id set in the
		// constructor.
		get { return _ParamList; }
	}

	/// <summary>
	/// パース
	/// </summary>
	/// <param name="result">実行結果</param>
	/// <returns>パース結果</returns>
	protected override IList<DoubtTwoStoryChatPostDto> GetResult( IList<VFJsonDictionary> result )
	{
		// An empty result gives an empty list, not null. The list keeps row order, so the
		// sort_number order from the query is preserved.
		List<DoubtTwoStoryChatPostDto> dto = new List<DoubtTwoStoryChatPostDto>();
		foreach( VFJsonDictionary record in result )
		{
			dto.Add( this.CreateDto( record ) );
		}

		return dto;
	}

	/// <summary>DoubtTwoStoryChatPostDtoを生成</summary>
	/// <returns>DoubtTwoStoryChatPostDto</returns>
	/// <param name="record">キーと値</param>
	private DoubtTwoStoryChatPostDto CreateDto( VFJsonDictionary record )
	{
		DoubtTwoStoryChatPostDto dto		= new DoubtTwoStoryChatPostDto();

		// 友達名
		string friend = record.GetString( Key.m_story_chat_post__name, string.Empty );
		// An empty or missing name becomes null, so an absent sender reads as null rather than "".
		dto.Friend = string.IsNullOrEmpty( friend ) ? null : friend;

		// テキスト
		string text = record.GetString( Key.m_story_chat_post__body, string.Empty );
		// A non-empty body is passed through StringUtil.ReplaceUserName before being wrapped in a
		// VFMessage. An empty body leaves Text null.
		dto.Text = string.IsNullOrEmpty( text ) ? null : new VFMessage( StringUtil.ReplaceUserName( text ) );

		// 投稿日
		// DoubtTwoストーリーチャット日ごとに時間を表示しないためストリーチャットの日時は空文字で登録する
        dto.PostDate = " ";

		// 投稿時刻
		string postTime = record.GetString( Key.m_story_chat_post__post_time, string.Empty );
		// Same rule as the name: an empty post time is stored as null.
		dto.PostTime = string.IsNullOrEmpty( postTime ) ? null : postTime;

		// アイコンファイル名
		dto.Icon = new DlTexture( record.GetString( Key.m_story_chat_post__icon_file_name, string.Empty ) );

		// スタンプファイル名
		string stampFileName = record.GetString( Key.m_story_chat_post__stamp_image_file_name, string.Empty );
		// Stamp stays unset when no stamp file name is given. Icon just above is built even from
		// an empty name.
		if( !string.IsNullOrEmpty( stampFileName ) )
		{
			dto.Stamp = new DlTexture( stampFileName );
		}

		// 画像のサムネールファイル名
		string thumbnailFileName = record.GetString( Key.m_story_chat_post__post_image_thumbnail_file_name, string.Empty );
		// Both image fields depend on the thumbnail. When the thumbnail name is empty, neither
		// Thumbnail nor Image is set, even if post_image_file_name holds a name.
		if( !string.IsNullOrEmpty( thumbnailFileName ))
		{
			// fullImageが後で呼ばれる可能性があるので、saveしておく
			dto.Thumbnail = new DlTexture( thumbnailFileName );

			// 画像ファイル名
			string imageFileName = record.GetString( Key.m_story_chat_post__post_image_file_name, string.Empty );
			// With a thumbnail present, Image is still optional and stays unset on an empty name.
			if( !string.IsNullOrEmpty( imageFileName ) )
			{
				dto.Image = new DlTexture( imageFileName );
			}
		}

		// エフェクトセットID
		dto.EffectSetId = record.GetInt( Key.m_story_chat_post__m_effect_set_id, 0 );

		// 投稿待機時間
		dto.WaitTime = record.GetFloat( Key.m_story_chat_post__send_wait_time, 0.0f );

		// 既読待機時間
		dto.ReadTime = record.GetFloat( Key.m_story_chat_post__read_wait_time, 0.0f );

		// 既読
		dto.IsRead = record.GetBool( Key.m_story_chat_post__read_flag, true );

		// 既読人数
		dto.MaxReadMarkCount = record.GetInt( Key.m_story_chat_post__member_count, 0 );

		// The numeric fallbacks are 0 for EffectSetId and MaxReadMarkCount and 0.0 for both wait
		// times. IsRead alone passes true as its fallback, unlike the other defaults.
		return dto;
	}

	/// <summary>カラム名</summary>
	private enum Key
	{
		/// <summary>m_story_chat_talk.m_story_chat_talk_id</summary>
		m_story_chat_talk__m_story_chat_talk_id,

		/// <summary>m_story_chat_talk.name</summary>
		m_story_chat_talk__name,

		/// <summary>m_story_chat_post.icon_file_name</summary>
		m_story_chat_post__icon_file_name,

		/// <summary>m_story_chat_talk.headline</summary>
		m_story_chat_talk__headline,

		/// <summary>m_story_chat_talk.unread_badge_number</summary>
		m_story_chat_talk__unread_badge_number,

		/// <summary>m_story_chat_post.m_story_chat_post_id</summary>
		m_story_chat_post__m_story_chat_post_id,

		/// <summary>m_story_chat_post.m_story_chat_talk_id</summary>
		m_story_chat_post__m_story_chat_talk_id,

		/// <summary>m_story_chat_post.name</summary>
		m_story_chat_post__name,

		/// <summary>m_story_chat_post.post_time</summary>
		m_story_chat_post__post_time,

		/// <summary>m_story_chat_post.body</summary>
		m_story_chat_post__body,

		/// <summary>m_story_chat_post.post_image_file_name</summary>
		m_story_chat_post__post_image_file_name,

		/// <summary>m_story_chat_post.post_image_thumbnail_file_name</summary>
		m_story_chat_post__post_image_thumbnail_file_name,

		/// <summary>m_story_chat_post.m_effect_set_id</summary>
		m_story_chat_post__m_effect_set_id,

		/// <summary>m_story_chat_post.stamp_image_file_name</summary>
		m_story_chat_post__stamp_image_file_name,

		/// <summary>m_story_chat_post.send_wait_time</summary>
		m_story_chat_post__send_wait_time,

		/// <summary>m_story_chat_post.read_wait_time</summary>
		m_story_chat_post__read_wait_time,

		/// <summary>m_story_chat_post.read_flag</summary>
		m_story_chat_post__read_flag,

		/// <summary>m_story_chat_post.member_count</summary>
		m_story_chat_post__member_count,
	}
}
