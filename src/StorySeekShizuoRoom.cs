/*
 * Builds the data tree for one searchable room scene and registers its evidence IDs. Create resets
 * a shared static ID list and builds a single front angle with four items. One of those items is a
 * bag, which opens a detail background holding seven items and a front overlay that is not an
 * item. Item builders that carry evidence append their ID to the shared list while the tree is
 * built. Create passes the filled list to EvidenceBarBuildHelper only after building, so building
 * must finish before that call. Only the strap carries an evidence ID here, so one Create leaves
 * the list as [4].
 */
using UnityEngine;
using LANNEZO.Core;
using System.Collections.Generic;

/// <summary>
/// 静雄の部屋のデータセット
/// </summary>
public static class StorySeekShizuoRoom
{
	// EvidenceIdNoをリスト化
	private const int EvidenceIdStrap = 4;
	/// <summary>
	/// Shared by every builder in the class and written to by the strap builder. Create replaces it
	/// with a new empty list before building, so IDs from an earlier Create are not carried into
	/// the next one.
	/// </summary>
	private static List<int> EvidenceIdList = new List<int>();

	/// <summary>
	/// 対象オブジェクトの深度
	/// </summary>
	private enum Depth
    {
		/// <summary>
		/// Values follow declaration order, so BgHomeFront is 0 and BathRoomBagFront is 13.
		/// Inserting or reordering a member shifts every later value that NameAndDepth receives.
		/// </summary>
		BgHomeFront,
		BathRoomBag,
		BathRoomShirt,
		BathRoomDoor,
		BathRoomTowel,
		BathRoomBagDetail,
		BathRoomBagBook,
		BathRoomBagStrap,
		BathRoomBagKey,
		BathRoomBagSmartphone,
		BathRoomBagWallet,
		BathRoomBagCamera,
		BathRoomBagPoach,
		BathRoomBagFront,
	}

	/// <summary>
	/// ゲームオブジェクト生成
	/// </summary>
	public static StorySeekRoomDto Create()
    {
		// Must run before CreateAngleDtoList, because the strap builder appends to this list while
		// the tree is being built.
		EvidenceIdList = new List<int>();

		StorySeekRoomDto storySeekRoom = new StorySeekRoomDto();

		// 家全体のデータ
		storySeekRoom.HomeDtoList = CreateAngleDtoList();

		// ループフラグ
		storySeekRoom.IsLoop = false;

		// スタート番号
		storySeekRoom.StartIndex = 0;

		// 証拠バー生成
		EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);

		// By this point the evidence bar has been given the IDs gathered during building, in the
		// order their builders ran.
		return storySeekRoom;
	}

	/// <summary>
	/// 各部屋DTOリスト生成
	/// </summary>
	private static IList<StorySeekHomeAngleDto> CreateAngleDtoList()
        {
		// Only one angle is added, so this room's list has a single entry at index 0.
		IList<StorySeekHomeAngleDto> homeDtoList = new List<StorySeekHomeAngleDto>();

		homeDtoList.Add(CreateHomeFrontAngleDto());

		return homeDtoList;
	}

	/// <summary>
	/// 正面の家DTO生成
	/// </summary>
	private static StorySeekHomeAngleDto CreateHomeFrontAngleDto()
	{
		StorySeekHomeAngleDto homeFrontDto = new StorySeekHomeAngleDto(null);

		homeFrontDto.NameAndDepth = Depth.BgHomeFront;

		homeFrontDto.Texture = StorySeekShizuoDressRoomTexture.Background;

		// Items are added as towel, bag, shirt, door, and this add order fixes their order in
		// ChildrenItems. Building the bag here also builds the whole bag detail view, which
		// registers the strap evidence ID.
		homeFrontDto.ChildrenItems.Add(CreateTowelDto());
		homeFrontDto.ChildrenItems.Add(CreateBagDto());
		homeFrontDto.ChildrenItems.Add(CreateShirtDto());
		homeFrontDto.ChildrenItems.Add(CreateDoorDto());

		return homeFrontDto;
	}
	/// <summary>
	/// 鞄DTO生成
	/// </summary>
	private static StorySeekItemDto CreateBagDto()
	{
		// The initializer calls CreateBathRoomBagDetailDto, so the detail view and all seven of
		// its items exist before the bag DTO is returned. The bag sets no search effects of its
		// own, only this next background.
		StorySeekItemDto bagItemDto = new StorySeekItemDto()
		{
			Texture = StorySeekShizuoDressRoomTexture.PartsEvidenceBag,

			NameAndDepth = Depth.BathRoomBag,

			Position = new VFPosition(158, -173),

			NextBackgroundDto = CreateBathRoomBagDetailDto(),
		};

		return bagItemDto;
	}

	/// <summary>
	/// シャツのハンガーDTO生成
	/// </summary>
	private static StorySeekItemDto CreateShirtDto()
	{
		// Shirt, door and towel share one pattern: texture, depth and position, then a single
		// CommentSearchEffect with one message, IsTakeOut false and no evidence ID.
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsEvidenceShirt;

		itemDto.NameAndDepth = Depth.BathRoomShirt;

		itemDto.Position = new VFPosition(148, -31);

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.Shirt));

		// The effect list holds just this one comment effect.
		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		itemDto.IsTakeOut = false;

		return itemDto;
	}
	/// <summary>
	/// ドアDTO生成
	/// </summary>
	private static StorySeekItemDto CreateDoorDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsBathRoomDoor;

		itemDto.NameAndDepth = Depth.BathRoomDoor;

		// -09 is an ordinary integer literal with a leading zero and equals -9.
		itemDto.Position = new VFPosition(-09, 14);

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.Door));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		itemDto.IsTakeOut = false;

		return itemDto;
	}

	/// <summary>
	/// タオルDTO生成
	/// </summary>
	private static StorySeekItemDto CreateTowelDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsTowel;

		itemDto.NameAndDepth = Depth.BathRoomTowel;

		itemDto.Position = new VFPosition(-149, -63);

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.Towel));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		itemDto.IsTakeOut = false;

		return itemDto;
	}

	/// <summary>
	/// バッグの詳細DTO生成
	/// </summary>
	private static StorySeekForwardAngleDto CreateBathRoomBagDetailDto()
	{
		// This detail view is a forward angle reached through the bag item's NextBackgroundDto,
		// not an entry in HomeDtoList.
		StorySeekForwardAngleDto bagDetailDto = new StorySeekForwardAngleDto();

		bagDetailDto.Texture = StorySeekShizuoDressRoomTexture.EvidenceBagDetailBottom;

		bagDetailDto.NameAndDepth = Depth.BathRoomBagDetail;

		bagDetailDto.Position = new VFPosition(162, -132);

		// Seven searchable items are added in this order. Only the second, the strap, sets an
		// evidence ID and IsTakeOut true.
		bagDetailDto.ChildrenItems.Add(CreateBathRoomBagBookDto());
		bagDetailDto.ChildrenItems.Add(CreateBathRoomBagStrapItemDto());
		bagDetailDto.ChildrenItems.Add(CreateBathRoomBagKeyDto());
		bagDetailDto.ChildrenItems.Add(CreateBathRoomBagSmartphoneDto());
		bagDetailDto.ChildrenItems.Add(CreateBathRoomBagWalletDto());
		bagDetailDto.ChildrenItems.Add(CreateBathRoomBagCameraDto());
		bagDetailDto.ChildrenItems.Add(CreateBathRoomBagPoachDto());

		// The bag front goes into ChildrenOthers rather than ChildrenItems. It is a plain builder
		// with no search effects and no box collider, so it is not set up like the searchable
		// items.
		bagDetailDto.ChildrenOthers.Add(CreateBathRoomBagFrontBuilder());

		return bagDetailDto;
	}

	/// <summary>
	/// バック-本のアイテム生成
	/// </summary>
	private static StorySeekItemDto CreateBathRoomBagBookDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsBook;

		itemDto.NameAndDepth = Depth.BathRoomBagBook;

		itemDto.Position = new VFPosition(11, 10);

		// Every bag item except the key sets a Rotation: book -12, strap -20, smartphone -20,
		// wallet -5, camera 9.5 and pouch -10.
		itemDto.Rotation = -12f;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.Book));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		itemDto.IsTakeOut = false;

		return itemDto;
	}

	/// <summary>
	/// バック-ストラップのアイテム生成
	/// </summary>
	public static StorySeekItemDto CreateBathRoomBagStrapItemDto()
	{

		// Unlike the other item builders, this one is public. Each call appends EvidenceIdStrap to
		// the shared list, so a call outside Create adds another 4 to whatever list the last
		// Create left.
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsEvidenceStrap;

		itemDto.NameAndDepth = Depth.BathRoomBagStrap;

		itemDto.Position = new VFPosition(-118, -124);

		itemDto.Rotation = -20f;

		// The ID is set from the constant and then read back into the list, so the item and the
		// list entry are both 4.
		itemDto.EvidenceId = EvidenceIdStrap;
		EvidenceIdList.Add(itemDto.EvidenceId);

		// This is the only item in this room with IsTakeOut true.
		itemDto.IsTakeOut = true;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		// Two comments are queued in one effect and held in CommentList in this order, StrapItem1
		// then StrapItem2.
		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.StrapItem1));
		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.StrapItem2));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}
	/// <summary>
	/// バック-鍵のアイテム生成
	/// </summary>
	private static StorySeekItemDto CreateBathRoomBagKeyDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsKey;

		itemDto.NameAndDepth = Depth.BathRoomBagKey;

		// The key sets no Rotation, unlike the other bag contents.
		itemDto.Position = new VFPosition(-138, -89);

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.Key));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		itemDto.IsTakeOut = false;

		return itemDto;
	}
	/// <summary>
	/// バック-スマートフォンのアイテム生成
	/// </summary>
	private static StorySeekItemDto CreateBathRoomBagSmartphoneDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsSmartphone;

		itemDto.NameAndDepth = Depth.BathRoomBagSmartphone;

		itemDto.Position = new VFPosition(38, -14);

		itemDto.Rotation = -20f;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.Smartphone));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		itemDto.IsTakeOut = false;

		return itemDto;
	}
	/// <summary>
	/// バック-財布のアイテム生成
	/// </summary>
	private static StorySeekItemDto CreateBathRoomBagWalletDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsWallet;

		itemDto.NameAndDepth = Depth.BathRoomBagWallet;

		itemDto.Position = new VFPosition(11, 83);

		itemDto.Rotation = -5f;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.Wallet));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		itemDto.IsTakeOut = false;

		return itemDto;
	}
	/// <summary>
	/// バック-カメラのアイテム生成
	/// </summary>
	private static StorySeekItemDto CreateBathRoomBagCameraDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsCamera;

		itemDto.NameAndDepth = Depth.BathRoomBagCamera;

		itemDto.Position = new VFPosition(-107, 0);

		// The second semicolon is an empty statement and has no effect.
		itemDto.Rotation = 9.5f; ;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.Camera));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		itemDto.IsTakeOut = false;

		return itemDto;
	}
	/// <summary>
	/// バック-ポーチのアイテム生成
	/// </summary>
	private static StorySeekItemDto CreateBathRoomBagPoachDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekShizuoDressRoomTexture.PartsPoach;

		itemDto.NameAndDepth = Depth.BathRoomBagPoach;

		itemDto.Position = new VFPosition(16, -128);

		itemDto.Rotation = -10f;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekShizuoRoomMessage.Poach));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		itemDto.IsTakeOut = false;

		return itemDto;
	}
	/// <summary>
	/// バック-前面のアイテム生成
	/// </summary>
	private static IVFGameObjectBuilder CreateBathRoomBagFrontBuilder()
	{
		// Uses LocalPosition, set to (0, 0), instead of the Position that the items set, and turns
		// HasBoxCollider off.
		VFGameObjectBuilder builder = new VFGameObjectBuilder(null)
		{
			Texture = StorySeekShizuoDressRoomTexture.EvidenceBagDetailFront,

			NameAndDepth = Depth.BathRoomBagFront,

			LocalPosition = new VFPosition(0, 0),

			HasBoxCollider = false,
		};

		return builder;
	}
}
