/*
 * Builds the data for a search room with two angles. Create resets the shared evidence id list,
 * builds the left angle and then the right one, each filled with item DTOs, and passes the filled
 * list to EvidenceBarBuildHelper. Each builder whose item carries evidence appends that id to the
 * static list as it runs, so the list's order follows the order the builders are called in. Every
 * item gets one CommentSearchEffect. The design item also holds a child button; clicking it queues
 * a comment and an evidence-get effect, and after that the button reports itself for destruction.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StorySeekKashiOffice {
	/// <summary>
	/// Evidence ids for the room's items. The four hole items all share 13.
	/// </summary>
	private const int EvidenceIdHole = 13;
	private const int EvidenceIdDustbox = 14;
	private const int EvidenceIdDesign = 15;
	private const int EvidenceIdWhiteBoard = 16;

	/// <summary>
	/// Members take the values 0 to 14 in the order declared, from BgKashiLeft = 0 to design2 = 14,
	/// and each one is passed as NameAndDepth. Inserting or reordering members changes those
	/// integers.
	/// </summary>
	private enum Depth {
		BgKashiLeft,
		BgKashiRight,
		Dustbox,
		Hole1,
		Hole2,
		Hole3,
		Hole4,
		Poster,
		WhiteBoard,
		Book,
		PC,
		Design,
		Magazine,
		BgDesign,
		design2
	}

	/// <summary>
	/// Create and the item builders share this list. Create replaces it, the builders append to it,
	/// and it is passed on once all builders have run. Because it is static, a second Create starts
	/// from an empty list instead of adding to the ids from the first.
	/// </summary>
	private static List<int> EvidenceIdList = new List<int>();

	public static StorySeekRoomDto Create()
	{
		// The reset must happen before building. Without it, ids from an earlier Create would
		// remain in the list alongside the new ones.
		EvidenceIdList = new List<int>();
		var room = new StorySeekRoomDto();
		room.HomeDtoList = CreateHomeDtoList();
		room.IsLoop = false;
		// StartIndex 0 opens on the left angle, which is the first entry CreateHomeDtoList adds.
		room.StartIndex = 0;
		// This must run after CreateHomeDtoList, because the list is only filled while the items
		// are built. Traced through the builders, it holds 14, 13, 16, 15: the dustbox, the first
		// hole and the whiteboard from the left angle, then the design from the right.
		EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);
		return room;
	}

	private static IList<StorySeekHomeAngleDto> CreateHomeDtoList()
	{
		// The order of this list sets the angle indices: left is 0 and right is 1.
		IList<StorySeekHomeAngleDto> homeList = new List<StorySeekHomeAngleDto>();
		//左側
		homeList.Add(CreateHomeLeftHomeDto());
		//右側
		homeList.Add(CreateHomeRightHomeDto());
		return homeList;
	}

	private static StorySeekHomeAngleDto CreateHomeRightHomeDto()// 右側ホーム
	{
		var home = new StorySeekHomeAngleDto() {
					   Texture = StorySeekKashiOfficeTexture.BgKashiRight,
					   NameAndDepth = Depth.BgKashiRight
			};
		// Of these four right-side items, only the design carries evidence, so this angle adds
		// just id 15 to the list.
		home.ChildrenItems.Add(CreateBookDto());
		home.ChildrenItems.Add(CreateMagazineDto());
		home.ChildrenItems.Add(CreatePcDto());
		home.ChildrenItems.Add(CreateDesignDto());
		return home;
	}

	private static StorySeekItemDto CreateBookDto()//本
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKashiOfficeTexture.Book,
			NameAndDepth = Depth.Book,
			Position = new VFPosition(38, 176),
			IsTakeOut = false,
		};
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Book));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateMagazineDto()//雑誌
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKashiOfficeTexture.Magazine,
			NameAndDepth = Depth.Magazine,
			Position = new VFPosition(80, -118),
			IsTakeOut = false,
			};
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Magazine));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreatePcDto()//パソコン
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKashiOfficeTexture.Pc,
			NameAndDepth = Depth.PC,
			Position = new VFPosition(-17, -18),
			IsTakeOut = false,
			};
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Pc));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateDesignDto()//図面
	{
		// Unlike its siblings, this item is filled one property at a time. It registers evidence
		// 15 before the child button is built around the same id.
		var item = new StorySeekItemDto();
		item.Texture = StorySeekKashiOfficeTexture.Design;
		item.NameAndDepth = Depth.Design;
		item.Position = new VFPosition(-137f, -205f);
		// This Rotation of 15 is the negative of the child button's LocalEulerAngles z value of
		// -15.
		item.Rotation = 15;
		item.IsTakeOut = false;
		EvidenceIdList.Add(EvidenceIdDesign);
		item.EvidenceId = EvidenceIdDesign;
		// The child button receives the same id, so its click fetches and awards the evidence
		// registered just above.
		item.ChildrenOthers.Add(CreateDesignBuilder(EvidenceIdDesign));
		item.IsTakeOut = false;
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Design1));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	/// <summary>
	/// Returns a button whose click queues the second design comment and the evidence-get effect.
	/// The local isDestroy is captured by both the click handler and the IsDestroy callback, so the
	/// callback reports false until the first click and true from then on.
	/// </summary>
	private static IVFGameObjectBuilder CreateDesignBuilder(int evidenceId)
	{
		bool isDestroy = false;
		var button = new VFButtonBuilder() {
			Texture = StorySeekKashiOfficeTexture.Reciept,
			NameAndDepth = Depth.design2,
			LocalPosition = new VFPosition(168,164f),
			LocalEulerAngles = new Vector3(0f, 0f, -15f),
			Normal = Color.white,
			Pressed = Color.white,
			Hover = Color.white,
		};
		// The mask backdrop is a child of the button, so its LocalPosition of (17, 0) places it
		// relative to the button, not to the room.
		button.Children.Add(CreateDesignBackgroundBuilder());
		button.OnClick += () => {
			SearchEffectBuilder searchEffectBuilder = new SearchEffectBuilder();
			IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
			CommentSearchEffect comment = new CommentSearchEffect();
			comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Design2));
			GetEvidenceSearchEffect getEffect = new GetEvidenceSearchEffect();
			getEffect.EvidenceId = evidenceId;
			getEffect.IsTapClose = false;
			getEffect.IsScreenShot = false;
			// The DAO delivers the evidence icon through the callback, which writes it into
			// getEffect.IconTexture. It runs here, before the effects are handed to the builder.
			new StorySeekGetEvidenceDao(ResourceSqlite.Evidence, (IVFTexture texture) => getEffect.IconTexture = texture, evidenceId).Execute(null);
			// The comment goes in first, so it comes before the evidence-get effect in the list.
			searchEffects.Add(comment);
			searchEffects.Add(getEffect);
			searchEffectBuilder.SearchEffectList = searchEffects;
			// This is set before Create, so the IsDestroy callback already returns true when the
			// effects are created.
			isDestroy = true;
			searchEffectBuilder.Create();
		};
		button.IsDestroy += () => isDestroy;
		return button;
	}

	private static IVFGameObjectBuilder CreateDesignBackgroundBuilder()
	{
		IVFGameObjectBuilder back = new VFGameObjectBuilder() {
			Sprite = StorySeekGuideAtlas.Mask,
			NameAndDepth = Depth.BgDesign,
			Width = ScreenUtil.MaskWidth,
			Height = ScreenUtil.MaskHeight,
			LocalPosition = new VFPosition(17, 0),
			SpriteType = UIBasicSprite.Type.Sliced,
		};
		return back;
	}

	private static StorySeekHomeAngleDto CreateHomeLeftHomeDto()//左側ホーム
	{
		var home = new StorySeekHomeAngleDto() {
					   Texture = StorySeekKashiOfficeTexture.BgKashiLeft,
					   NameAndDepth = Depth.BgKashiLeft
		};
		// Among these seven items, the dustbox, the first hole and the whiteboard register
		// evidence, in that order. This puts 14, 13, 16 at the front of the list.
		home.ChildrenItems.Add(CreateDustboxDto());
		home.ChildrenItems.Add(CreateHole1Dto());
		home.ChildrenItems.Add(CreateHole2Dto());
		home.ChildrenItems.Add(CreateHole3Dto());
		home.ChildrenItems.Add(CreateHole4Dto());
		home.ChildrenItems.Add(CreatePosterDto());
		home.ChildrenItems.Add(CreateWhiteboardDto());

		return home;
	}

	private static StorySeekItemDto CreateDustboxDto()//ゴミ箱
	{
		var item = new StorySeekItemDto() {
		Texture = StorySeekKashiOfficeTexture.Dustbox,
		NameAndDepth = Depth.Dustbox,
		Position = new VFPosition(2.5f, -145.5f),
		EvidenceId = EvidenceIdDustbox,
		};
		// Registers 14 so that the id list Create passes on includes the dustbox.
		EvidenceIdList.Add(item.EvidenceId);
		item.IsTakeOut = false;
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Dustbox));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateHole1Dto()//穴1
	{
		var item = new StorySeekItemDto() {
		Texture = StorySeekKashiOfficeTexture.Hole1,
		NameAndDepth = Depth.Hole1,
		Position = new VFPosition(-129f, -139.5f),
		EvidenceId = EvidenceIdHole,
		};
		// Only this first hole adds 13 to the list. Holes 2 to 4 carry the same id without adding
		// it, so 13 appears once.
		EvidenceIdList.Add(item.EvidenceId);
		item.IsTakeOut = false;
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Hole));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateHole2Dto()//穴2
	{
		// This hole shares id 13 with the first hole and does not add it to the list again, as
		// with holes 3 and 4.
		var item = new StorySeekItemDto() {
		Texture = StorySeekKashiOfficeTexture.Hole2,
		NameAndDepth = Depth.Hole2,
		Position = new VFPosition(-82.5f, -48),
		EvidenceId = EvidenceIdHole,
		};
		item.IsTakeOut = false;
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Hole));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateHole3Dto()//穴3
	{
		var item = new StorySeekItemDto() {
		Texture = StorySeekKashiOfficeTexture.Hole3,
		NameAndDepth = Depth.Hole3,
		Position = new VFPosition(-6, -39.5f),
		EvidenceId = EvidenceIdHole,
		};
		item.IsTakeOut = false;
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Hole));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateHole4Dto()//穴4
	{
		var item = new StorySeekItemDto() {
		Texture = StorySeekKashiOfficeTexture.Hole4,
		NameAndDepth = Depth.Hole4,
		Position = new VFPosition(48.5f, 107),
		EvidenceId = EvidenceIdHole,
		};
		item.IsTakeOut = false;
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Hole));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreatePosterDto()//ポスター
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKashiOfficeTexture.Poster,
			NameAndDepth = Depth.Poster,
			Position = new VFPosition(133.5f, 161.5f),
			IsTakeOut = false,
			};
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Poster));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}

	private static StorySeekItemDto CreateWhiteboardDto()//ホワイトボード
	{
		var item = new StorySeekItemDto() {
			Texture = StorySeekKashiOfficeTexture.Whiteboard,
			NameAndDepth = Depth.WhiteBoard,
			Position = new VFPosition(-40.5f, 105.5f),
			IsTakeOut = false,
			EvidenceId = EvidenceIdWhiteBoard,
			};
		// Registers 16, the last id added from the left angle.
		EvidenceIdList.Add(item.EvidenceId);
		IList<ISearchEffect> searchEffects = new List<ISearchEffect>();
		CommentSearchEffect comment = new CommentSearchEffect();
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Whiteboard1));
		// Both whiteboard lines sit in one CommentSearchEffect, in the order they are added.
		comment.CommentList.Add(new CommentDto(StorySeekKashiOfficeMessage.Whiteboard2));
		searchEffects.Add(comment);
		item.SearchEffectList = searchEffects;
		return item;
	}
}
