/*
 * Builds the data for a searchable living-room scene: two background angles, each holding items
 * with a texture, position and comment effects shown when searched. Create resets the shared
 * static EvidenceIdList and then builds the angles, left first and then right. While the angles
 * are built, the two evidence item builders append their ids to that list. Only after that is the
 * filled list handed to EvidenceBarBuildHelper, so the helper call has to stay after
 * CreateAngleDtoList.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class StorySeekOtakuLiving
{
    /// <summary>
    /// These ids are put on the Handkerchief and IdlePoster items and also recorded in
    /// EvidenceIdList.
    /// </summary>
    private const int EvidenceIdHandkerchief = 25;
    private const int EvidenceIdIdlePoster = 26;

    /// <summary>
    /// Filled only as a side effect of CreateHandkerchiefDto and CreateIdlePosterDto. Create
    /// replaces it with a new list first, so a second Create call starts again from an empty list.
    /// </summary>
    private static List<int> EvidenceIdList = new List<int>();

    /// <summary>
    /// Members are grouped by angle, each background followed by the items placed on it, so
    /// BgLivingRight is 0, IdlePoster is 3, BgLivingLeft is 4 and Tv is 9.
    /// </summary>
    private enum Depth
    {
        BgLivingRight,
        Desk,
        Door,
        IdlePoster,

        BgLivingLeft,
        Bookshelf,
        Window,
        Handkerchief,
        Rug,
        Tv,
    }

    public static StorySeekRoomDto Create()
    {
        // This must run before any item builder, or ids from an earlier build would be carried
        // over.
        EvidenceIdList = new List<int>();

        StorySeekRoomDto result = new StorySeekRoomDto();
        result.HomeDtoList = CreateAngleDtoList();
        result.IsLoop = false;
        // Index 0 refers to the first entry CreateAngleDtoList adds, which is the left angle.
        result.StartIndex = 0;

        // After building, the list holds 25 then 26: the Handkerchief id is added while the left
        // angle is built and the IdlePoster id while the right angle is built.
        EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);
        return result;
    }

    private static IList<StorySeekHomeAngleDto> CreateAngleDtoList()
    {
        IList<StorySeekHomeAngleDto> list = new List<StorySeekHomeAngleDto>();
        // StartIndex in Create depends on this order, so swapping these two calls changes the
        // starting angle.
        list.Add(CreateHomeLeftAngleDto());
        list.Add(CreateHomeRightAngleDto());
        return list;
    }

    private static StorySeekHomeAngleDto CreateHomeLeftAngleDto()
    {
        StorySeekHomeAngleDto result = new StorySeekHomeAngleDto();
        result.Texture = StorySeekOtakuLivingTexture.BgLivingLeft;
        result.NameAndDepth = Depth.BgLivingLeft;

        // Of these five items, only the Handkerchief carries an evidence id.
        result.ChildrenItems.Add(CreateBookshelfDto());
        result.ChildrenItems.Add(CreateWindowDto());
        result.ChildrenItems.Add(CreateHandkerchiefDto());
        result.ChildrenItems.Add(CreateRugDto());
        result.ChildrenItems.Add(CreateTvDto());
        return result;
    }

    private static StorySeekItemDto CreateBookshelfDto()
    {
        StorySeekItemDto result = new StorySeekItemDto();
        result.Texture = StorySeekOtakuLivingTexture.Bookshelf;
        result.NameAndDepth = Depth.Bookshelf;
        result.Position = new VFPosition(47.5f, 90.5f);
        result.IsTakeOut = false;

        IList<ISearchEffect> seList = new List<ISearchEffect>();
        CommentSearchEffect se = new CommentSearchEffect();
        se.CommentList.Add(new CommentDto(StorySeekOtakuLivingMessage.Bookshelf));
        seList.Add(se);
        result.SearchEffectList = seList;
        return result;
    }

    private static StorySeekItemDto CreateWindowDto()
    {
        StorySeekItemDto result = new StorySeekItemDto();
        result.Texture = StorySeekOtakuLivingTexture.Window;
        result.NameAndDepth = Depth.Window;
        result.Position = new VFPosition(-158.0f, 30.0f);
        result.IsTakeOut = false;

        IList<ISearchEffect> seList = new List<ISearchEffect>();
        CommentSearchEffect se = new CommentSearchEffect();
        se.CommentList.Add(new CommentDto(StorySeekOtakuLivingMessage.Window));
        seList.Add(se);
        result.SearchEffectList = seList;
        return result;
    }

    private static StorySeekItemDto CreateHandkerchiefDto()
    {
        StorySeekItemDto result = new StorySeekItemDto();
        result.Texture = StorySeekOtakuLivingTexture.Handkerchief;
        result.NameAndDepth = Depth.Handkerchief;
        result.Position = new VFPosition(85.5f, -189.5f);
        result.Rotation = 0.0f;
        // The id is read back from the DTO, so the value stored on the item and the value in the
        // list always match.
        result.EvidenceId = EvidenceIdHandkerchief;
        EvidenceIdList.Add(result.EvidenceId);
        // This is the only item in the scene whose IsTakeOut is set to true.
        result.IsTakeOut = true;

		IList<ISearchEffect> seList = new List<ISearchEffect>();
        CommentSearchEffect se = new CommentSearchEffect();
        se.CommentList.Add(new CommentDto(StorySeekOtakuLivingMessage.Handkerchief));
        seList.Add(se);
        result.SearchEffectList = seList;
		return result;
    }
    
    private static StorySeekItemDto CreateRugDto()
    {
        StorySeekItemDto result = new StorySeekItemDto();
        result.Texture = StorySeekOtakuLivingTexture.Rug;
        result.NameAndDepth = Depth.Rug;
        // Unlike the Bookshelf and Window builders, IsTakeOut is set after the search effects
        // here, but it ends up false either way.
        result.Position = new VFPosition(107.5f, -127.0f);

        IList<ISearchEffect> seList = new List<ISearchEffect>();
        CommentSearchEffect se = new CommentSearchEffect();
        se.CommentList.Add(new CommentDto(StorySeekOtakuLivingMessage.Rug));
        seList.Add(se);
        
        result.SearchEffectList = seList;
        result.IsTakeOut = false;
        return result;
    }

    private static StorySeekItemDto CreateTvDto()
    {
        StorySeekItemDto result = new StorySeekItemDto();
        result.Texture = StorySeekOtakuLivingTexture.Tv;
        result.NameAndDepth = Depth.Tv;
        result.Position = new VFPosition(184.5f, 31.5f);

        IList<ISearchEffect> seList = new List<ISearchEffect>();
        CommentSearchEffect se = new CommentSearchEffect();
        se.CommentList.Add(new CommentDto(StorySeekOtakuLivingMessage.Tv));
        seList.Add(se);
        result.SearchEffectList = seList;
        result.IsTakeOut = false;
        return result;
    }

    private static StorySeekHomeAngleDto CreateHomeRightAngleDto()
    {
        StorySeekHomeAngleDto result = new StorySeekHomeAngleDto();
        result.Texture = StorySeekOtakuLivingTexture.BgLivingRight;
        result.NameAndDepth = Depth.BgLivingRight;

        result.ChildrenItems.Add(CreateDeskDto());
        result.ChildrenItems.Add(CreateDoorDto());
        result.ChildrenItems.Add(CreateIdlePosterDto());
        return result;
    }

    private static StorySeekItemDto CreateDeskDto()
    {
        StorySeekItemDto result = new StorySeekItemDto();
        result.Texture = StorySeekOtakuLivingTexture.Desk;
        result.NameAndDepth = Depth.Desk;
        // IsTakeOut is not assigned for the Desk or the Door, so both keep the default of
        // StorySeekItemDto.
        result.Position = new VFPosition(-21.5f, -42.0f);

        IList<ISearchEffect> seList = new List<ISearchEffect>();
        CommentSearchEffect se = new CommentSearchEffect();
        se.CommentList.Add(new CommentDto(StorySeekOtakuLivingMessage.Desk));
        seList.Add(se);
        result.SearchEffectList = seList;
        return result;
    }

    private static StorySeekItemDto CreateDoorDto()
    {
        StorySeekItemDto result = new StorySeekItemDto();
        result.Texture = StorySeekOtakuLivingTexture.Door;
        result.NameAndDepth = Depth.Door;
        result.Position = new VFPosition(110.5f, 15.5f);

        IList<ISearchEffect> seList = new List<ISearchEffect>();
        CommentSearchEffect se = new CommentSearchEffect();
        // The Door is the only item with two comments, added in this order.
        se.CommentList.Add(new CommentDto(StorySeekOtakuLivingMessage.Door1));
        // Unlike every other CommentDto here, this one also passes StorySeekMessage.Heroine as a
        // second argument.
        se.CommentList.Add(new CommentDto(StorySeekOtakuLivingMessage.Door2, StorySeekMessage.Heroine));
        seList.Add(se);
        result.SearchEffectList = seList;
        return result;
    }

    private static StorySeekItemDto CreateIdlePosterDto()
    {
        StorySeekItemDto result = new StorySeekItemDto();
        result.Texture = StorySeekOtakuLivingTexture.IdlePoster;
        result.NameAndDepth = Depth.IdlePoster;
        result.Position = new VFPosition(-118.5f, 98f);
        result.Rotation = 0.0f;
        // This item has an evidence id like the Handkerchief, but IsTakeOut is set to false below.
        result.EvidenceId = EvidenceIdIdlePoster;
        EvidenceIdList.Add(result.EvidenceId);
        result.IsTakeOut = false;

		IList<ISearchEffect> seList = new List<ISearchEffect>();
        CommentSearchEffect se = new CommentSearchEffect();
        se.CommentList.Add(new CommentDto(StorySeekOtakuLivingMessage.IdlePoster));
        seList.Add(se);
        result.SearchEffectList = seList;
        return result;
    }
}
