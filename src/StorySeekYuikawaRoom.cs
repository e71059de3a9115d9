/*
 * Builds the data tree for a searchable room with two angles and registers the evidence IDs found
 * in it. Create resets the shared static ID list, builds a kitchen angle and then a living-room
 * angle, and finally hands the list to EvidenceBarBuildHelper. Each item builder with an evidence
 * constant appends that ID as it runs, so list order follows build order rather than ID value. One
 * Create yields [102, 103, 104, 108, 107, 106]. Every item here has exactly one
 * CommentSearchEffect and IsTakeOut false.
 */
using UnityEngine;
using LANNEZO.Core;
using System.Collections.Generic;

/// <summary>
/// 結川の部屋のデータセット
/// </summary>
public static class StorySeekYuikawaRoom
{
	// EvidenceIdNoをリスト化
	private const int EvidenceIdBottle = 102;
	private const int EvidenceIdEspressoMachine = 103;
	private const int EvidenceIdDustbox = 104;
	private const int EvidenceIdMagazine = 106;
	private const int EvidenceIdCalendar = 107;
	private const int EvidenceIdCurtain = 108;
	/// <summary>
	/// Shared by every builder in the class and written to during building. Create replaces it with
	/// a new empty list first, so a second Create does not accumulate IDs from the first.
	/// </summary>
	private static List<int> EvidenceIdList = new List<int>();

	/// <summary>
	/// 対象オブジェクトの深度
	/// </summary>
	private enum Depth
	{
		/// <summary>
		/// Values follow declaration order, so BgLiving is 0 and BgKitchen is 1 even though the
		/// kitchen angle is built first. Inserting a member shifts every later value.
		/// </summary>
		BgLiving,
		BgKitchen,
		Tv,
		Curtain,
		Sofa,
		Calendar,
		Magazine,
		Bottle,
		PanAndKettle,
		EspressoMachine,
		Dustbox,
	}

	/// <summary>
	/// ゲームオブジェクト生成
	/// </summary>
	public static StorySeekRoomDto Create()
	{
		// Must run before CreateHomeDtoList, because the item builders append to this list while
		// the tree is built.
		EvidenceIdList = new List<int>();

		StorySeekRoomDto storySeekRoom = new StorySeekRoomDto();

		// 家全体のデータ
		storySeekRoom.HomeDtoList = CreateHomeDtoList();

		// ループフラグ
		storySeekRoom.IsLoop = false;

		// スタート番号
		storySeekRoom.StartIndex = 0;

		// 証拠バー生成
		EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);

		// The list given to the evidence bar above was filled entirely during CreateHomeDtoList.
		return storySeekRoom;
	}

	/// <summary>
	/// 各部屋DTOリスト生成
	/// </summary>
	private static IList<StorySeekHomeAngleDto> CreateHomeDtoList()
	{
		// The left (kitchen) angle is added before the right (living) angle. This puts the kitchen
		// at index 0 and makes its evidence IDs come first in the shared list.
		IList<StorySeekHomeAngleDto> homeDtoList = new List<StorySeekHomeAngleDto>();

		homeDtoList.Add(CreateHomeLeftHomeDto());
		homeDtoList.Add(CreateHomeRightHomeDto());

		return homeDtoList;
	}

	/// <summary>
	/// 左の家DTO生成
	/// </summary>
	private static StorySeekHomeAngleDto CreateHomeLeftHomeDto()
	{
		StorySeekHomeAngleDto homeLeftDto = new StorySeekHomeAngleDto(null);

		homeLeftDto.Texture = StorySeekYuikawaRoomTexture.BgKitchin;

		homeLeftDto.NameAndDepth = Depth.BgKitchen;

		 // This is the only angle in either room that sets a Rotation, here 90.
		 homeLeftDto.Rotation = 90f;

		// Adds bottle, pan and kettle, espresso machine and dustbox. All of them except the pan
		// and kettle register IDs, giving 102, 103 and 104 in that order.
		homeLeftDto.ChildrenItems.Add(CreateBottleDto());
		homeLeftDto.ChildrenItems.Add(CreatePanAndKettleDto());
		homeLeftDto.ChildrenItems.Add(CreateEspressoMachineDto());
		homeLeftDto.ChildrenItems.Add(CreateDustboxDto());

		return homeLeftDto;
	}
	/// <summary>
	/// 瓶DTO生成
	/// </summary>
	private static StorySeekItemDto CreateBottleDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekYuikawaRoomTexture.Bottle;

		itemDto.NameAndDepth = Depth.Bottle;

		itemDto.Position = new VFPosition(168, -74);

		itemDto.IsTakeOut = false;

		// The ID is stored on the item and then read back into the shared list, so the item and
		// the list entry hold the same value.
		itemDto.EvidenceId = EvidenceIdBottle;
		EvidenceIdList.Add(itemDto.EvidenceId);

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		// Two comments are queued in one effect and held in CommentList as Bottle1 then Bottle2.
		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.Bottle1));
		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.Bottle2));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}

	/// <summary>
	/// フライパン＆ケトルDTO生成
	/// </summary>
	private static StorySeekItemDto CreatePanAndKettleDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekYuikawaRoomTexture.PanAndKettle;

		itemDto.NameAndDepth = Depth.PanAndKettle;

		// No EvidenceId is set, so this item adds nothing to the shared list.
		itemDto.Position = new VFPosition(18, 51);

		itemDto.IsTakeOut = false;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.PanAndKettle));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}

	/// <summary>
	/// コーヒーメーカーDTO生成
	/// </summary>
	private static StorySeekItemDto CreateEspressoMachineDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekYuikawaRoomTexture.EspressoMachine;

		itemDto.NameAndDepth = Depth.EspressoMachine;

		itemDto.Position = new VFPosition(16, -36);

		itemDto.EvidenceId = EvidenceIdEspressoMachine;
		EvidenceIdList.Add(itemDto.EvidenceId);

		itemDto.IsTakeOut = false;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.EspressoMachine));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}

	/// <summary>
	/// ゴミ箱DTO生成
	/// </summary>
	private static StorySeekItemDto CreateDustboxDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekYuikawaRoomTexture.Dustbox;

		itemDto.NameAndDepth = Depth.Dustbox;

		itemDto.Position = new VFPosition(-188, 125);

		itemDto.IsTakeOut = false;

		itemDto.EvidenceId = EvidenceIdDustbox;
		EvidenceIdList.Add(itemDto.EvidenceId);

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		// As with the bottle, two comments are held in order, Dustbox1 then Dustbox2.
		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.Dustbox1));
		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.Dustbox2));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}
	/// <summary>
	/// 右の家DTO生成
	/// </summary>
	private static StorySeekHomeAngleDto CreateHomeRightHomeDto()
	{
		StorySeekHomeAngleDto homeRightDto = new StorySeekHomeAngleDto(null);

		homeRightDto.Texture = StorySeekYuikawaRoomTexture.BgLiving;

		homeRightDto.NameAndDepth = Depth.BgLiving;

		// Adds TV, curtain, calendar, sofa and magazine. The curtain, calendar and magazine
		// register 108, 107 and 106 in that order, so the IDs from this angle run downward.
		homeRightDto.ChildrenItems.Add(CreateTvDto());
		homeRightDto.ChildrenItems.Add(CreateCurtainDto());
		homeRightDto.ChildrenItems.Add(CreateCalendarDto());
		homeRightDto.ChildrenItems.Add(CreateSofaDto());
		homeRightDto.ChildrenItems.Add(CreateMagazineDto());

		return homeRightDto;
	}
	/// <summary>
	/// テレビDTO生成
	/// </summary>
	private static StorySeekItemDto CreateTvDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekYuikawaRoomTexture.Tv;

		itemDto.NameAndDepth = Depth.Tv;

		// No EvidenceId is set, so the TV adds nothing to the shared list.
		itemDto.Position = new VFPosition(-170, 49);

		itemDto.IsTakeOut = false;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.Tv));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}
	/// <summary>
	/// カーテンDTO生成
	/// </summary>
	private static StorySeekItemDto CreateCurtainDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekYuikawaRoomTexture.Curtain;

		itemDto.NameAndDepth = Depth.Curtain;

		// This is the only position in either room with fractional coordinates, 39.5 and 76.5.
		itemDto.Position = new VFPosition(39.5f, 76.5f);

		itemDto.EvidenceId = EvidenceIdCurtain;
		EvidenceIdList.Add(itemDto.EvidenceId);

		itemDto.IsTakeOut = false;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.Curtain));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}
	/// <summary>
	/// ソファDTO生成
	/// </summary>
	private static StorySeekItemDto CreateSofaDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekYuikawaRoomTexture.Sofa;

		itemDto.NameAndDepth = Depth.Sofa;

		// The sofa sets no EvidenceId and adds nothing to the shared list.
		itemDto.Position = new VFPosition(-42, -27);

		itemDto.IsTakeOut = false;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.Sofa));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}
	/// <summary>
	/// カレンダーDTO生成
	/// </summary>
	private static StorySeekItemDto CreateCalendarDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekYuikawaRoomTexture.Calendar;

		itemDto.NameAndDepth = Depth.Calendar;

		itemDto.Position = new VFPosition(153, 83);

		itemDto.EvidenceId = EvidenceIdCalendar;
		EvidenceIdList.Add(itemDto.EvidenceId);

		itemDto.IsTakeOut = false;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.Calendar));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}
	/// <summary>
	/// 雑誌DTO生成
	/// </summary>
	private static StorySeekItemDto CreateMagazineDto()
	{
		StorySeekItemDto itemDto = new StorySeekItemDto();

		itemDto.Texture = StorySeekYuikawaRoomTexture.Magazine;

		itemDto.NameAndDepth = Depth.Magazine;

		// The magazine is built last, so 106 ends the list even though it is the smallest ID in
		// this angle.
		itemDto.Position = new VFPosition(47, -91);

		itemDto.EvidenceId = EvidenceIdMagazine;
		EvidenceIdList.Add(itemDto.EvidenceId);

		itemDto.IsTakeOut = false;

		IList<ISearchEffect> searchEffectList = new List<ISearchEffect>();

		// 調べた時の吹き出し生成
		CommentSearchEffect commentSearchEffect = new CommentSearchEffect();

		commentSearchEffect.CommentList.Add(new CommentDto(StorySeekYuikawaRoomMessage.Magazine));

		searchEffectList.Add(commentSearchEffect);

		itemDto.SearchEffectList = searchEffectList;

		return itemDto;
	}
}
