/*
 * Builds one StorySnsBuildDto from the rows of a select query, and the scene type in
 * SessionManager.StorySns.CurrentSceneDto decides which parts get filled. GetResult hands the same
 * row list to one or two builder methods. Each builder scans every row and reads only its own
 * group of columns. The builders also read the shared scene state (Type, BaseFlag, PostId), and
 * the timeline builder writes to it: it sets TimelineId, resets the scene history and zeroes the
 * scroll offset. Texture names get ".png" appended when missing, and link icons are looked up as
 * sprites in an atlas.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;
using LANNEZO.Sqlite;

public abstract class AbstractStorySnsDao : AbstractVFSqliteSelectDao<StorySnsBuildDto> {

	public AbstractStorySnsDao (IVFResource dbFile,Action<StorySnsBuildDto> callback) : base(dbFile,callback) {}

	/// <summary>
	/// Column keys read from each row, named table__column. One row list can carry columns from
	/// several tables, and each builder reads only its own group.
	/// </summary>
	private enum Key
	{
		m_story_sns_timeline__m_story_sns_timeline_id,
		m_story_sns_timeline__name,
		m_story_sns_timeline__birthday,
		m_story_sns_timeline__location,
		m_story_sns_timeline__profile_file_name,
		m_story_sns_timeline__profile_thumbnail_file_name,
		m_story_sns_timeline__profile_link_icon_file_name,
		m_story_sns_timeline__friend_link_icon_file_name,

		m_story_sns_post__m_story_sns_post_id,
		m_story_sns_post__link_m_story_sns_timeline_id,
		m_story_sns_post__title,
		m_story_sns_post__icon_file_name,
		m_story_sns_post__post_type,
		m_story_sns_post__location,
		m_story_sns_post__post_date,
		m_story_sns_post__body,
		m_story_sns_post__post_image_file_name,
		m_story_sns_post__post_image_thumbnail_file_name,
		m_story_sns_post__comment_count,
		m_story_sns_post__m_effect_set_id,
		m_story_sns_post__trigger_type,

		m_story_sns_comment__m_story_sns_comment_id,
		m_story_sns_comment__name,
		m_story_sns_comment__icon_file_name,
		m_story_sns_comment__body,
		m_story_sns_comment__comment_date,
		m_story_sns_comment__link_m_story_sns_timeline_id,
		m_story_sns_comment__m_effect_set_id,

		m_story_sns_timeline_link__m_story_sns_timeline_link_id,
		m_story_sns_timeline_link__link_m_story_sns_timeline_id,
		m_story_sns_timeline_link__name,
		m_story_sns_timeline_link__icon_file_name,
		m_story_sns_timeline_link__mutual_friend_count,

		m_story_sns_profile__m_story_sns_profile_id,
		m_story_sns_profile__profile_category_name,
		m_story_sns_profile__icon_file_name,
		m_story_sns_profile__body,
		m_story_sns_profile__m_effect_set_id,
	}

	/// <summary>
	/// Returns an empty StorySnsBuildDto, never null, when there are no rows. For a scene type that
	/// the switch does not list, the DTO is also returned empty.
	/// </summary>
	protected override StorySnsBuildDto GetResult (IList<VFJsonDictionary> result)
	{
		StorySnsBuildDto dto = new StorySnsBuildDto();

		if(result == null || result.Count == 0){
			return dto;
		}

		// Timeline fills the owner and the posts. Comment fills the selected post and its
		// comments. TimelineLink and Profile fill only their own list. Every builder walks the
		// whole result on its own.
		switch(SessionManager.StorySns.CurrentSceneDto.Type){
		case StorySnsType.Timeline:{
			dto.Timeline = this.CreateTimelineDto( result );
			dto.PostList = this.CreatePostDtoList( result );
        		break;
		}
		case StorySnsType.Comment:{
			dto.PostList = this.CreatePostDtoList( result );
			dto.CommentList = this.CreateCommentDtoList( result );
			break;
		}
		case StorySnsType.TimelineLink:{
			dto.TimelineLinkList = this.CreateTimelineLinkDtoList( result );
			break;
		}
		case StorySnsType.Profile:{
			dto.ProfileList = dto.ProfileList = this.CreateProfileDtoList( result );
			break;
		}
		
		}
		
		return dto;
	}

	/// <summary>
	/// Builds from the first row that carries a timeline id and ignores the rows after it. Returns
	/// null in two cases: BaseFlag is set, or no row has an id.
	/// </summary>
	private StorySnsTimelineDto CreateTimelineDto (IList<VFJsonDictionary> dataTable)
	{
		foreach(VFJsonDictionary jsonDictionary in dataTable){

			if(jsonDictionary == null) continue;

			string storyChatId = jsonDictionary.GetString(Key.m_story_sns_timeline__m_story_sns_timeline_id, null);
			if(storyChatId == null) continue;
			// int.Parse throws on a non-numeric id, which aborts the whole GetResult call.
			int id = int.Parse( storyChatId );

			//一番最初の起動
			if(SessionManager.StorySns.CurrentSceneDto.BaseFlag){
				// On the first launch the id is only stored on the scene state and no DTO is
				// built, so dto.Timeline is null for this pass.
				SessionManager.StorySns.CurrentSceneDto.TimelineId = id;
				return null;
			}

			StorySnsTimelineDto dto = new StorySnsTimelineDto( id );

			dto.Name = jsonDictionary.GetString( Key.m_story_sns_timeline__name, string.Empty );
			dto.Birthday = jsonDictionary.GetString( Key.m_story_sns_timeline__birthday, string.Empty );
			dto.Location = jsonDictionary.GetString( Key.m_story_sns_timeline__location, string.Empty );

			string fileName_Profile = jsonDictionary.GetString( Key.m_story_sns_timeline__profile_file_name, string.Empty );
			if(!string.IsNullOrEmpty(fileName_Profile)){
				// ".png" is appended unless the name already contains it anywhere. For example
				// "face" becomes "face.png", while "face.png" is kept as is. Every texture name in
				// this class follows the same rule.
				dto.Profile = new DlTexture( fileName_Profile.Contains(".png") ? fileName_Profile : fileName_Profile + ".png" );
			}
			string fileName_ProfileThumbnail = jsonDictionary.GetString( Key.m_story_sns_timeline__profile_thumbnail_file_name, string.Empty );
			if(!string.IsNullOrEmpty(fileName_ProfileThumbnail)){
				dto.ProfileThumbnail = new DlTexture( fileName_ProfileThumbnail.Contains(".png") ? fileName_ProfileThumbnail : fileName_ProfileThumbnail + ".png" );
			}
			string iconProfileLink = jsonDictionary.GetString( Key.m_story_sns_timeline__profile_link_icon_file_name, string.Empty );
			if(!string.IsNullOrEmpty(iconProfileLink)){
				// Link icons come from the sprite atlas rather than from downloaded textures.
				dto.ProfileLinkIcon = this.StorySnsAtlas.GetSprite( iconProfileLink );
			}
			string iconFriendLink = jsonDictionary.GetString( Key.m_story_sns_timeline__friend_link_icon_file_name, string.Empty );
			if(!string.IsNullOrEmpty(iconFriendLink)){
				dto.FriendLinkIcon = this.StorySnsAtlas.GetSprite( iconFriendLink );
			}
			return dto;
		}

		// Reached only when no row has a timeline id. The scene history is reset and the scroll
		// position goes back to the top.
		SessionManager.StorySns.InitSceneHistory();
		SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY = 0;

		return null;
	}

	/// <summary>
	/// Rows can repeat the same post, and adjacent rows with an equal post id collapse into one
	/// DTO. Returns null instead of an empty list when no post is found.
	/// </summary>
	private IList<StorySnsPostDto> CreatePostDtoList (IList<VFJsonDictionary> dataTable)
	{
		// buildId carries over between rows. A row without a timeline link keeps the previous
		// row's value, and buildId stays null until some row supplies one.
		int? buildId = null;

		int prevId = int.MinValue;

		IList<StorySnsPostDto> dtoList = new List<StorySnsPostDto>();
		foreach(VFJsonDictionary jsonDictionary in dataTable){

			if(jsonDictionary == null) continue;

			string storyChatIdPost = jsonDictionary.GetString( Key.m_story_sns_post__m_story_sns_post_id, null );
			if(storyChatIdPost == null) continue;

			int id = int.Parse( storyChatIdPost );

			string storyChatIdTl = jsonDictionary.GetString( Key.m_story_sns_post__link_m_story_sns_timeline_id, null );
			if(!string.IsNullOrEmpty(storyChatIdTl)){
				buildId = int.Parse( storyChatIdTl );
			}

			//Commentで既に数が一件だけの場合は何もしない
			if(dtoList.Count > 0 && prevId == id){
				continue;
			}

			StorySnsPostDto dto = new StorySnsPostDto(buildId, id);

			dto.Title = jsonDictionary.GetString(Key.m_story_sns_post__title, string.Empty);
			dto.PostType = jsonDictionary.GetInt(Key.m_story_sns_post__post_type, 0);

			string fileName_Icon = jsonDictionary.GetString( Key.m_story_sns_post__icon_file_name, string.Empty );
			if(!string.IsNullOrEmpty(fileName_Icon)){
				dto.Icon = new DlTexture( fileName_Icon.Contains(".png") ? fileName_Icon : fileName_Icon + ".png" );
			}
			string post_date = jsonDictionary.GetString(Key.m_story_sns_post__post_date, string.Empty);
			string location = jsonDictionary.GetString(Key.m_story_sns_post__location, string.Empty);
			// When both values are present the result is "date・location". Otherwise the date alone
			// is used if it is present or the location is empty, so two empty values give an empty
			// string. The last branch is reached only when there is a location and no date.
			if(!string.IsNullOrEmpty(post_date) && !string.IsNullOrEmpty(location)){
				//post_dataがある場合
				dto.DateLocation = post_date + "・" + location;
			}else if(!string.IsNullOrEmpty(post_date) || string.IsNullOrEmpty(location)){
				//post_date
				dto.DateLocation = post_date;
			}else if(string.IsNullOrEmpty(post_date) || !string.IsNullOrEmpty(location)){
				//location
				dto.DateLocation = location;
			}
			dto.Body = jsonDictionary.GetString(Key.m_story_sns_post__body, string.Empty);
			string fileName_ImageThumbnail = jsonDictionary.GetString( Key.m_story_sns_post__post_image_thumbnail_file_name, string.Empty );
			if(!string.IsNullOrEmpty(fileName_ImageThumbnail)){
				dto.ImageThumbnail = new DlTexture( fileName_ImageThumbnail.Contains(".png") ? fileName_ImageThumbnail : fileName_ImageThumbnail + ".png" );
			}

			dto.CommentCount = jsonDictionary.GetInt(Key.m_story_sns_post__comment_count, 0);

			dto.EffectSetId = jsonDictionary.GetInt(Key.m_story_sns_post__m_effect_set_id, 0);

			dto.TriggerType = jsonDictionary.GetInt(Key.m_story_sns_post__trigger_type, 0);

			// ZoomImage stays null when there is no full-size post image. The thumbnail above is
			// set independently of it.
			ZoomImageDto zoomImageDto = null;
			string fileName_ImagePost = jsonDictionary.GetString(Key.m_story_sns_post__post_image_file_name, string.Empty );
			if(!string.IsNullOrEmpty(fileName_ImagePost)){
				zoomImageDto = new ZoomImageDto();
				zoomImageDto.Image = new DlTexture( fileName_ImagePost.Contains(".png") ? fileName_ImagePost : fileName_ImagePost + ".png" );
			}
			dto.ZoomImage = zoomImageDto;

			// In the Comment scene only the selected post is kept. When its id is reached, the
			// list is cleared and returned holding just that DTO, dropping earlier posts and any
			// rows after it. If the id never appears, all posts are returned.
			if(SessionManager.StorySns.CurrentSceneDto.Type == StorySnsType.Comment){
				if(SessionManager.StorySns.CurrentSceneDto.PostId == id){
					dtoList.Clear();
					dtoList.Add(dto);
					return dtoList;
				}
			}

			dtoList.Add(dto);

			// prevId is updated only after a post is added, and the duplicate check compares
			// against it.
			prevId = id;
		}
		return ( dtoList.Count > 0) ? dtoList : null;		
	}

	/// <summary>
	/// Keeps, in row order, only rows that carry a comment id and whose post id equals the scene's
	/// PostId. Returns null when none match.
	/// </summary>
	private IList<StorySnsCommentDto> CreateCommentDtoList (IList<VFJsonDictionary> dataTable)
	{
		int? linkId = null;

		IList<StorySnsCommentDto> dtoList = new List<StorySnsCommentDto>();
		foreach(VFJsonDictionary jsonDictionary in dataTable){

			if(jsonDictionary == null) continue;

			string storyChatIdPost = jsonDictionary.GetString( Key.m_story_sns_post__m_story_sns_post_id, null );
			string storyChatIdComment = jsonDictionary.GetString( Key.m_story_sns_comment__m_story_sns_comment_id, null );
			if(storyChatIdPost == null || storyChatIdComment == null) continue;

			// PostId.Value throws InvalidOperationException when PostId is null, so this builder
			// requires a selected post.
			if( int.Parse(storyChatIdPost) != SessionManager.StorySns.CurrentSceneDto.PostId.Value ) continue;

			string storyChatIdTl = jsonDictionary.GetString( Key.m_story_sns_comment__link_m_story_sns_timeline_id, null );
			// linkId is reset for every row, unlike in the post and timeline-link builders. A
			// comment without a link therefore never inherits the previous comment's link.
			if(!string.IsNullOrEmpty(storyChatIdTl)){
				linkId = int.Parse( storyChatIdTl );
			}else{
				linkId = null;
			}

			StorySnsCommentDto dto = new StorySnsCommentDto(linkId);

			dto.Name = jsonDictionary.GetString(Key.m_story_sns_comment__name, string.Empty);

			string fileName_Icon = jsonDictionary.GetString( Key.m_story_sns_comment__icon_file_name, string.Empty );
			if(!string.IsNullOrEmpty(fileName_Icon)){
				dto.Icon = new DlTexture( fileName_Icon.Contains(".png") ? fileName_Icon : fileName_Icon + ".png" );
			}

			dto.Body = jsonDictionary.GetString(Key.m_story_sns_comment__body, string.Empty);
			dto.Date = jsonDictionary.GetString(Key.m_story_sns_comment__comment_date, string.Empty);
			
			dto.EffectSetId = jsonDictionary.GetInt(Key.m_story_sns_comment__m_effect_set_id, 0);

			dtoList.Add(dto);
		}
		return ( dtoList.Count > 0) ? dtoList : null;
	}

	/// <summary>
	/// One DTO per row that has a timeline-link id. The linked timeline id carries over from
	/// earlier rows when a row lacks it, and stays null until one is seen.
	/// </summary>
	private IList<StorySnsTimelineLinkDto> CreateTimelineLinkDtoList (IList<VFJsonDictionary> dataTable)
	{
		int? linkId = null;

		IList<StorySnsTimelineLinkDto> dtoList = new List<StorySnsTimelineLinkDto>();
		foreach(VFJsonDictionary jsonDictionary in dataTable){

			if(jsonDictionary == null) continue;

			string storyChatId = jsonDictionary.GetString( Key.m_story_sns_timeline_link__m_story_sns_timeline_link_id, null );
			if(storyChatId == null) continue;

			string storyChatIdTl = jsonDictionary.GetString( Key.m_story_sns_timeline_link__link_m_story_sns_timeline_id, null );
			if(!string.IsNullOrEmpty(storyChatIdTl)){
				linkId = int.Parse( storyChatIdTl );
			}

			StorySnsTimelineLinkDto dto = new StorySnsTimelineLinkDto(linkId);

			dto.Name = jsonDictionary.GetString(Key.m_story_sns_timeline_link__name, string.Empty);

			string fileName_Icon = jsonDictionary.GetString( Key.m_story_sns_timeline_link__icon_file_name, string.Empty );
			if(!string.IsNullOrEmpty(fileName_Icon)){
				dto.Icon = new DlTexture( fileName_Icon.Contains(".png") ? fileName_Icon : fileName_Icon + ".png" );
			}

			dto.MutualFriendCount = jsonDictionary.GetInt(Key.m_story_sns_timeline_link__mutual_friend_count, 0);

			dtoList.Add(dto);
		}
		return ( dtoList.Count > 0) ? dtoList : null;		
	}

	/// <summary>
	/// The profile id only decides which rows are used; it is not stored on the DTO. Profiles keep
	/// the row order.
	/// </summary>
	private IList<StorySnsProfileDto> CreateProfileDtoList (IList<VFJsonDictionary> dataTable)
	{
		IList<StorySnsProfileDto> dtoList = new List<StorySnsProfileDto>();
		foreach(VFJsonDictionary jsonDictionary in dataTable){
			
			if(jsonDictionary == null) continue;
			
			string storyChatId = jsonDictionary.GetString( Key.m_story_sns_profile__m_story_sns_profile_id, null );
			if(storyChatId == null) continue;
			
			StorySnsProfileDto dto = new StorySnsProfileDto();
			
			dto.CategoryName = jsonDictionary.GetString(Key.m_story_sns_profile__profile_category_name, string.Empty);

			string fileName_Icon = jsonDictionary.GetString( Key.m_story_sns_profile__icon_file_name, string.Empty );
			if(!string.IsNullOrEmpty(fileName_Icon)){
				dto.Icon = new DlTexture( fileName_Icon.Contains(".png") ? fileName_Icon : fileName_Icon + ".png" );
			}

			dto.Body = jsonDictionary.GetString(Key.m_story_sns_profile__body, string.Empty);

			dto.EffectSetId = jsonDictionary.GetInt(Key.m_story_sns_profile__m_effect_set_id, 0);
			
			dtoList.Add(dto);
		}
		return ( dtoList.Count > 0) ? dtoList : null;		
	}

	// Archive Atlas
	private VFAtlas StorySnsAtlas {
		get {
			// A new VFAtlas is constructed on every access, so each sprite lookup in
			// CreateTimelineDto creates its own atlas object.
			return new VFAtlas("StorySnsAtlas", ResourceDirectory.StorySnsAtlas);
		}
	}
}
