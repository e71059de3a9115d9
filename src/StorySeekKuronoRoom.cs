/*
 * Builds the data for a search room with a single angle and six items. Create resets the static
 * evidence id list and builds the front angle. The photo, wall-hanging and document-box builders
 * append their ids to the list as they run, and Create then passes the list to
 * EvidenceBarBuildHelper. Each item carries one CommentSearchEffect holding one to four comment
 * lines.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class StorySeekKuronoRoom {
	/// <summary>
	/// Ids registered by the photo, the wall hanging and the document box. The other three items
	/// carry no evidence.
	/// </summary>
	private const int EvidenceIdPhoto = 90;
	private const int EvidenceIdMyGuraduation = 91;
	private const int EvidenceIdDocumentBox = 92;

	/// <summary>
	/// Members take the values 0 to 6 in the order declared, from BgKuronoRoom = 0 to DocumentBox =
	/// 6. Reordering them changes the integer passed as NameAndDepth.
	/// </summary>
	private enum Depth {
		BgKuronoRoom,
		Photo,
		MyGuraduation,
		Sofa,
		Sundries,
		PotPlant,
		DocumentBox,
	}

	/// <summary>
	/// Filled only while Create runs CreateHomeDtoList. Because it is static, each Create replaces
	/// it instead of appending to the previous ids.
	/// </summary>
	private static List<int> EvidenceIdList = new List<int>();

	public static StorySeekRoomDto Create()
	{
		EvidenceIdList = new List<int>();
		var room = new StorySeekRoomDto();
		room.HomeDtoList = CreateHomeDtoList();
		room.IsLoop = false;
		// With only one angle in HomeDtoList, 0 is the only valid StartIndex.
		room.StartIndex = 0;
		// This runs after the builders, when the list holds 90, 91, 92, in the order the front
		// angle adds the photo, the wall hanging and the document box.
		EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);
		return room;
	}

	private static IList<StorySeekHomeAngleDto> CreateHomeDtoList()
	{
		IList<StorySeekHomeAngleDto> homeList = new List<StorySeekHomeAngleDto>();
		homeList.Add(CreateHomeFrontAngleDto());
		return homeList;
	}

	private static StorySeekHomeAngleDto CreateHomeFrontAngleDto()
	{
		var home = new StorySeekHomeAngleDto() {
					   Texture = StorySeekKuronoRoomTexture.Background,
					   NameAndDepth = Depth.BgKuronoRoom
		};
		// The order of these calls sets the order in which ids reach the list: the photo first,
		// the document box last.
		home.ChildrenItems.Add(CreatePhotoDto());
		home.ChildrenItems.Add(CreateMyGuraduationDto());
		home.ChildrenItems.Add(CreateSofaDto());
		home.ChildrenItems.Add(CreateSundriesDto());
		home.ChildrenItems.Add(CreatePotPlantDto());
		home.ChildrenItems.Add(CreateDocumentBoxDto());
		return home;
	}

	private static StorySeekItemDto CreatePhotoDto()//写真
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKuronoRoomTexture.Photo,
			NameAndDepth = Depth.Photo,
			Position = new VFPosition(110f, 149.5f),
			IsTakeOut = false,
			EvidenceId=EvidenceIdPhoto,
		};
		// Registers 90 first, because the front angle builds the photo before any other evidence
		// item.
		EvidenceIdList.Add(item.EvidenceId);
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.Photo));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateMyGuraduationDto()//壁掛け
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKuronoRoomTexture.MyGraduation,
			NameAndDepth = Depth.MyGuraduation,
			Position = new VFPosition(-58, 140),
			EvidenceId=EvidenceIdMyGuraduation,
		};
		EvidenceIdList.Add(item.EvidenceId);
		item.IsTakeOut = false;
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		// Both lines share one CommentSearchEffect, in the order they are added.
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.MyGuraduation1));
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.MyGuraduation2));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateSofaDto()//ソファー
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKuronoRoomTexture.Sofa,
			NameAndDepth = Depth.Sofa,
			Position = new VFPosition(146.5f, -14.5f),
			IsTakeOut = false,
			};
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.Sofa));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateSundriesDto()//小物
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKuronoRoomTexture.Sundries,
			NameAndDepth = Depth.Sundries,
			Position = new VFPosition(-136, 216),
			Rotation = -3.78f,
			IsTakeOut = false,
			};
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.Sundries));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreatePotPlantDto()//観葉植物
	{
		var item = new StorySeekItemDto() {
		Texture = StorySeekKuronoRoomTexture.PotPlant,
		NameAndDepth = Depth.PotPlant,
		IsTakeOut = false,
		Position = new VFPosition(32f, -76),
		};
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.PotPlant));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateDocumentBoxDto()//資料箱
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKuronoRoomTexture.DocumentBox,
			NameAndDepth = Depth.DocumentBox,
			Position = new VFPosition(14.5f, -196.5f),
			EvidenceId=EvidenceIdDocumentBox,
		};
		// Registers 92, the last id, so it ends up at the end of the list.
		EvidenceIdList.Add(item.EvidenceId);
		item.IsTakeOut = false;
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		// Four comment lines share the single CommentSearchEffect, kept in the order 1 to 4.
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.DocumentBox1));
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.DocumentBox2));
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.DocumentBox3));
		comment.CommentList.Add(new CommentDto(StorySeekKuronoRoomMessage.DocumentBox4));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}
}
