/*
 * Builds the description of a searchable room: four views (front, right, back, left) plus a closer
 * floor view that the back view's floor item leads to. Create resets the shared static state and
 * then builds every view. Each evidence item appends its ID to EvidenceIdList as it is built, and
 * the finished list is handed to EvidenceBarBuildHelper. Two static flags link behaviour across
 * builders: click handlers set them, and IsDestroy delegates read them. This lets the wardrobe
 * swap between its open and closed images, and lets both cuffs-button images disappear once the
 * button's evidence is gained. Create must run first, because it resets that state.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// オタクな部屋
/// </summary>
public static class StorySeekOtakuRoom
{
    /// <summary>
    /// Evidence IDs found in this room. Five are attached to StorySeekItemDto.EvidenceId. ID 28
    /// belongs to a button builder rather than an item, so CreateForwardCuffsButtonBuilder
    /// registers and grants it by hand.
    /// </summary>
    private const int EvidenceIdIdleCostume = 27;
    private const int EvidenceIdCuufsButton = 28;
    private const int EvidenceIdPamphlet = 29;
    private const int EvidenceIdSlippers = 30;
    private const int EvidenceIdDustbox = 31;
    private const int EvidenceIdMemo = 32;

    /// <summary>
    /// Shared by the two wardrobe builders. Their click handlers write it and their IsDestroy
    /// delegates read it. Create resets it to false, so a room built through Create always starts
    /// with the closed wardrobe.
    /// </summary>
    private static bool IsWardrobeOpen = false;
    /// <summary>
    /// Read by the IsDestroy delegates of both cuffs-button builders, so the back-view image and
    /// the floor-view button vanish together. It is set to true in the callback that follows
    /// gaining evidence 28.
    /// </summary>
    private static bool IsCuffsButtonDestroy = false;
    /// <summary>
    /// Filled in build order as views are created. Through Create the order is 31, 32 (front), 29
    /// (right), 28, 30 (floor view, built inside the back view), then 27 (left).
    /// </summary>
    private static List<int> EvidenceIdList = new List<int>();

    public static StorySeekRoomDto Create()
    {
        // A fresh list is needed before CreateAngleDtoList runs. Otherwise IDs from an earlier
        // Create call would remain and every ID would appear twice.
        EvidenceIdList = new List<int>();
        // Must be reset before CreateAngleDtoList, because CreateHomeLeftAngleDto reads this flag
        // to pick which wardrobe builder to add.
        IsWardrobeOpen = false;
        // The cuffs-button flag is reset only while evidence 28 has not been gained. Once it has
        // been gained, the flag is set, so the collected button stays hidden.
        if (!EvidenceBarPrefs.IsGain(EvidenceIdCuufsButton))
        {
            IsCuffsButtonDestroy = false;
        }
        else
        {
            IsCuffsButtonDestroy = true;
        }
        StorySeekRoomDto dto = new StorySeekRoomDto();
        // Building the views also fills EvidenceIdList as a side effect, so this call must come
        // before the list is handed over below.
        dto.HomeDtoList = CreateAngleDtoList();
        dto.IsLoop = true;
        // Index 0 of HomeDtoList is the front view, given the order in which CreateAngleDtoList
        // adds the views.
        dto.StartIndex = 0;
        // Runs after all views are built, so the list already holds all six IDs.
        EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);
        return dto;
    }

    private static IList<StorySeekHomeAngleDto> CreateAngleDtoList()
    {
        // Order matters: StartIndex in Create refers to positions in this list.
        IList<StorySeekHomeAngleDto> list = new List<StorySeekHomeAngleDto>();
        list.Add(CreateHomeFrontAngleDto());
        list.Add(CreateHomeRightAngleDto());
        list.Add(CreateHomeBackAngleDto());
        list.Add(CreateHomeLeftAngleDto());
        return list;
    }

    /// <summary>
    /// ChildrenItems entries carry search effects and may carry evidence. ChildrenOthers entries
    /// (figure, PC) are plain images with no search behaviour. The Rotation of 90 is also set on
    /// the back and floor views; the right and left views leave it unset.
    /// </summary>
    private static StorySeekHomeAngleDto CreateHomeFrontAngleDto()
    {
        StorySeekHomeAngleDto dto = new StorySeekHomeAngleDto(null);
        dto.Texture = StorySeekOtakuRoomTexture.BgOtaku1;
        dto.NameAndDepth = Depth.BgRoomFront;
        dto.Rotation = 90f;
        dto.ChildrenItems.Add(CreateDustboxDto());
        dto.ChildrenOthers.Add(CreateFigureBuilder());
        dto.ChildrenItems.Add(CreateMemoDto());
        dto.ChildrenOthers.Add(CreatePcBuilder());
        dto.ChildrenItems.Add(CreatePosterFrontDto());
        dto.ChildrenItems.Add(CreateWindowDto());
        return dto;
    }

    /// <summary>
    /// Evidence 31. Searching it plays five comment entries. In every CommentDto in this file, the
    /// last argument is true exactly when a .bytes file name is given, as in the fourth entry here.
    /// </summary>
    private static StorySeekItemDto CreateDustboxDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.Dustbox;
        dto.NameAndDepth = Depth.Dustbox;
        dto.Position = new VFPosition(-156f, 9f, 0f);
        dto.Rotation = 0f;
        dto.IsTakeOut = false;
        dto.EvidenceId = EvidenceIdDustbox;
        // Any new evidence item must append its ID like this, or Create will not hand it to the
        // evidence bar helper.
        EvidenceIdList.Add(dto.EvidenceId);
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Dustbox1, null, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Dustbox2, null, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Dustbox3, null, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Dustbox4, StorySeekMessage.Yuikawa, "yi0bc.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Dustbox5, null, null, false));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Decoration only: no search effect and no evidence ID.
    /// </summary>
    private static IVFGameObjectBuilder CreateFigureBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            Texture = StorySeekOtakuRoomTexture.Figure,
            NameAndDepth = Depth.Figure,
            Position = new VFPosition(0f, 68f, 0f)
        };
    }

    /// <summary>
    /// Evidence 32. Its eight comment entries switch between several speakers; five of them name a
    /// .bytes file.
    /// </summary>
    private static StorySeekItemDto CreateMemoDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.Memo;
        dto.NameAndDepth = Depth.Memo;
        dto.Position = new VFPosition(-60f, 64f, 0f);
        dto.IsTakeOut = false;
        dto.EvidenceId = EvidenceIdMemo;
        EvidenceIdList.Add(dto.EvidenceId);
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Memo1, StorySeekMessage.Heroine, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Memo2, StorySeekMessage.Yuikawa, "yi0be.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Memo3, StorySeekMessage.Shiga, "sg0ag.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Memo4, StorySeekMessage.Muroi, "mr0ag.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Memo5, StorySeekMessage.Yazawa, "yz0ag.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Memo6, StorySeekMessage.Yuikawa, "yi0bg.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Memo7, null, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Memo8, null, null, false));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Decoration only, like the figure.
    /// </summary>
    private static IVFGameObjectBuilder CreatePcBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            Texture = StorySeekOtakuRoomTexture.Pc,
            NameAndDepth = Depth.Pc,
            Position = new VFPosition(-27f, 137f, 0f)
        };
    }

    /// <summary>
    /// No EvidenceId is set, so searching this item only plays its three comments.
    /// </summary>
    private static StorySeekItemDto CreatePosterFrontDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.PosterFront;
        dto.NameAndDepth = Depth.PosterFront;
        dto.Position = new VFPosition(64f, 140f, 0f);
        dto.Rotation = 0f;
        dto.IsTakeOut = false;
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.PosterFront1, StorySeekMessage.Heroine, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.PosterFront2, StorySeekMessage.Muroi, "mr0ah.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.PosterFront3, null, null, false));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// A single-comment item with no evidence.
    /// </summary>
    private static StorySeekItemDto CreateWindowDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.Window;
        dto.NameAndDepth = Depth.Window;
        dto.Position = new VFPosition(53f, -167f, 0f);
        dto.Rotation = 0f;
        dto.IsTakeOut = false;
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Window, null, null, false));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Only searchable items are added here, and no Rotation is set, unlike the front and back
    /// views.
    /// </summary>
    private static StorySeekHomeAngleDto CreateHomeRightAngleDto()
    {
        StorySeekHomeAngleDto dto = new StorySeekHomeAngleDto(null);
        dto.Texture = StorySeekOtakuRoomTexture.BgOtaku2;
        dto.NameAndDepth = Depth.BgRoomRight;
        dto.ChildrenItems.Add(CreatePosterRightDto());
        dto.ChildrenItems.Add(CreatePamphletDto());
        dto.ChildrenItems.Add(CreateBedDto());
        dto.ChildrenItems.Add(CreatePanelDto());
        return dto;
    }

    private static StorySeekItemDto CreatePosterRightDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.PosterRight;
        dto.NameAndDepth = Depth.PosterRight;
        dto.Position = new VFPosition(-20f, 38f, 0f);
        dto.Rotation = 0f;
        dto.IsTakeOut = false;
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.PosterRight1, StorySeekMessage.Heroine, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.PosterRight2, StorySeekMessage.Yazawa, "yz0aa.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.PosterRight3, null, null, false));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Evidence 29. The depth name Depth.Pambhlet is spelled that way in the enum.
    /// </summary>
    private static StorySeekItemDto CreatePamphletDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.Pamphlet;
        dto.NameAndDepth = Depth.Pambhlet;
        dto.Position = new VFPosition(127f, -97f, 0f);
        dto.Rotation = 0f;
        dto.IsTakeOut = false;
        dto.EvidenceId = EvidenceIdPamphlet;
        EvidenceIdList.Add(dto.EvidenceId);
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Pamphlet1, StorySeekMessage.Heroine, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Pamphlet2, StorySeekMessage.Heroine, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Pamphlet3, StorySeekMessage.Muroi, "mr0ah.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Pamphlet4, null, null, false));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Two comments with no evidence; the second names a .bytes file.
    /// </summary>
    private static StorySeekItemDto CreateBedDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.Bed;
        dto.NameAndDepth = Depth.Bed;
        dto.Position = new VFPosition(-37f, -125f, 0f);
        dto.Rotation = 0f;
        dto.IsTakeOut = false;
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Bed1, StorySeekMessage.Heroine, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Bed2, StorySeekMessage.Shiga, "sg0aa.bytes", true));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Four comments with no evidence; three of them name .bytes files and the last speaker repeats
    /// the first named one.
    /// </summary>
    private static StorySeekItemDto CreatePanelDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.Panel;
        dto.NameAndDepth = Depth.Panel;
        dto.Position = new VFPosition(-198f, -54f, 0f);
        dto.Rotation = 0f;
        dto.IsTakeOut = false;
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Panel1, StorySeekMessage.Heroine, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Panel2, StorySeekMessage.Yuikawa, "yi0be.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Panel3, StorySeekMessage.Yazawa, "yz0ae.bytes", true));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Panel4, StorySeekMessage.Yuikawa, "yi0bc.bytes", true));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Calling CreateFloorDto here also builds the whole floor view, so evidence IDs 28 and 30 are
    /// registered during this method, before the left view's 27.
    /// </summary>
    private static StorySeekHomeAngleDto CreateHomeBackAngleDto()
    {
        StorySeekHomeAngleDto dto = new StorySeekHomeAngleDto(null);
        dto.Texture = StorySeekOtakuRoomTexture.BgOtaku3;
        dto.NameAndDepth = Depth.BgRoomBack;
        dto.Rotation = 90f;
        dto.ChildrenItems.Add(CreateDoorDto());
        dto.ChildrenItems.Add(CreateFloorDto());
        dto.ChildrenOthers.Add(CreateCuffsButtonBuilder());
        return dto;
    }

    /// <summary>
    /// The only item in the room with a non-zero rotation (-90).
    /// </summary>
    private static StorySeekItemDto CreateDoorDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.Door;
        dto.NameAndDepth = Depth.Door;
        dto.Position = new VFPosition(-18f, -30f, 0f);
        dto.Rotation = -90f;
        dto.IsTakeOut = false;
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Door, null, null, false));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Has no search effect or evidence. NextBackgroundDto is built eagerly here, so creating the
    /// floor item also creates the floor view and its children.
    /// </summary>
    private static StorySeekItemDto CreateFloorDto()
    {
        return new StorySeekItemDto
        {
            Texture = StorySeekOtakuRoomTexture.Floor,
            NameAndDepth = Depth.Floor,
            Position = new VFPosition(-183f, -92f, 0f),
            Rotation = 0f,
            NextBackgroundDto = CreateHomeBackForwardAngleDto()
        };
    }

    /// <summary>
    /// The back-view image of the cuffs button. It is a plain builder with no click handler, so it
    /// cannot grant the evidence itself; it only disappears along with the clickable button.
    /// </summary>
    private static IVFGameObjectBuilder CreateCuffsButtonBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null);
        builder.Texture = StorySeekOtakuRoomTexture.CuffsButtonBack;
        builder.NameAndDepth = Depth.CuffsButtonObject;
        builder.Position = new VFPosition(-192f, -65f, 0f);
        // The lambda reads the static field each time it is invoked, not its value at build time.
        // A later change to the flag is therefore seen by a builder made earlier.
        builder.IsDestroy += () => IsCuffsButtonDestroy;
        return builder;
    }

    /// <summary>
    /// The view reached through the back view's floor item. It holds the clickable cuffs button and
    /// the slippers.
    /// </summary>
    private static StorySeekForwardAngleDto CreateHomeBackForwardAngleDto()
    {
        StorySeekForwardAngleDto dto = new StorySeekForwardAngleDto();
        dto.Texture = StorySeekOtakuRoomTexture.BgOtakuFloor;
        dto.NameAndDepth = Depth.BgRoomBackForward;
        dto.Position = new VFPosition(98f, 49f, 0f);
        dto.Rotation = 90f;
        dto.ChildrenOthers.Add(CreateForwardCuffsButtonBuilder());
        dto.ChildrenItems.Add(CreateSlippersDto());
        return dto;
    }

    /// <summary>
    /// The clickable cuffs button. All three colour states are white. Clicking it runs a comment
    /// sequence and grants evidence 28.
    /// </summary>
    private static IVFGameObjectBuilder CreateForwardCuffsButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.Texture = StorySeekOtakuRoomTexture.CuffsButtonForward;
        builder.NameAndDepth = Depth.CuffsButton;
        builder.Position = new VFPosition(-47f, 9f, 0f);
        builder.Hover = Color.white;
        builder.Pressed = Color.white;
        builder.Normal = Color.white;
        // Registered here, at build time and not on click, because this builder has no EvidenceId
        // property for the generic item path to use.
        EvidenceIdList.Add(EvidenceIdCuufsButton);
        builder.OnClick += () =>
        {
            // Once evidence 28 has been gained, clicks do nothing, so the comment sequence and the
            // grant cannot repeat.
            if (!EvidenceBarPrefs.IsGain(EvidenceIdCuufsButton))
            {
                SearchEffectBuilder effectBuilder = new SearchEffectBuilder();
                IList<ISearchEffect> effects = new List<ISearchEffect>();
                CommentSearchEffect comment = new CommentSearchEffect();
                comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.CuffsButton1, null, null, false));
                comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.CuffsButton2, null, null, false));
                comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.CuffsButton3, StorySeekMessage.Heroine, null, false));
                comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.CuffsButton4, StorySeekMessage.Shiga, null, false));
                comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.CuffsButton5, null, null, false));
                // Taps do not close this effect and no screenshot is taken (IsTapClose and
                // IsScreenShot are false).
                GetEvidenceSearchEffect getEffect = new GetEvidenceSearchEffect();
                getEffect.EvidenceId = EvidenceIdCuufsButton;
                getEffect.IsTapClose = false;
                getEffect.IsScreenShot = false;
                // Loads the icon for evidence 28 from ResourceSqlite.Evidence. The delegate stores
                // the loaded texture in getEffect.IconTexture.
                new StorySeekGetEvidenceDao(ResourceSqlite.Evidence, (IVFTexture texture) =>
                {
                    getEffect.IconTexture = texture;
                }, EvidenceIdCuufsButton).Execute(null);
                // The comments come first in the list and the evidence grant comes second, so the
                // player sees the dialogue before the item is awarded.
                effects.Add(comment);
                effects.Add(getEffect);
                effectBuilder.SearchEffectList = effects;
                effectBuilder.Create();
                // When the sequence finishes, setting the flag makes the IsDestroy delegates of
                // both cuffs-button builders return true. Then a notice tells the player an item
                // was gained.
                effectBuilder.Callback += () =>
                {
                    IsCuffsButtonDestroy = true;
                    new NoticeSearchEffect { Text = Message.NoticeGetEvidence }.Create(null);
                };
            }
        };
        // Also true on the first build when evidence 28 was gained earlier, because Create sets
        // the flag from EvidenceBarPrefs.
        builder.IsDestroy += () => IsCuffsButtonDestroy;
        return builder;
    }

    /// <summary>
    /// Evidence 30, found only in the floor view. Its Yazawa line passes no .bytes file, so its
    /// flag is false.
    /// </summary>
    private static StorySeekItemDto CreateSlippersDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.Slippers;
        dto.NameAndDepth = Depth.Slippers;
        dto.Position = new VFPosition(49f, -98f, 0f);
        dto.Rotation = 0f;
        dto.IsTakeOut = false;
        dto.EvidenceId = EvidenceIdSlippers;
        EvidenceIdList.Add(dto.EvidenceId);
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Slippers1, StorySeekMessage.Heroine, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Slippers2, StorySeekMessage.Yazawa, null, false));
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.Slippers3, null, null, false));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Only one wardrobe builder is added, chosen by IsWardrobeOpen at build time. After that, the
    /// two builders replace each other through AfterDestroy. The idle costume is added whatever the
    /// wardrobe state.
    /// </summary>
    private static StorySeekHomeAngleDto CreateHomeLeftAngleDto()
    {
        StorySeekHomeAngleDto dto = new StorySeekHomeAngleDto(null);
        dto.Texture = StorySeekOtakuRoomTexture.BgOtaku4;
        dto.NameAndDepth = Depth.BgRoomLeft;
        dto.ChildrenOthers.Add(IsWardrobeOpen ? CreateWardrobeOpenBuilder() : CreateWardrobeCloseBuilder());
        dto.ChildrenItems.Add(CreateIdleCostumeDto());
        return dto;
    }

    /// <summary>
    /// Closed-wardrobe button. A click sets IsWardrobeOpen, which makes this builder's IsDestroy
    /// true. AfterDestroy then creates the open builder under the same Parent at the same
    /// LocalPosition (-115, -29), so the swap happens in place.
    /// </summary>
    private static IVFGameObjectBuilder CreateWardrobeCloseBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.Texture = StorySeekOtakuRoomTexture.WardrobeClose;
        builder.NameAndDepth = Depth.WardrobeClose;
        builder.LocalPosition = new VFPosition(-115f, -29f, 0f);
        builder.Normal = Color.white;
        builder.Pressed = Color.white;
        builder.Hover = Color.white;
        builder.OnClick += () =>
        {
            IsWardrobeOpen = true;
        };
        builder.IsDestroy += () => IsWardrobeOpen;
        builder.AfterDestroy += () =>
        {
            // builder.Parent is read when the builder is destroyed, so it refers to the parent the
            // builder was created under.
            CreateWardrobeOpenBuilder().Create(builder.Parent, null);
        };
        return builder;
    }

    /// <summary>
    /// The mirror of the closed wardrobe. Its IsDestroy is true while the flag is false, and
    /// AfterDestroy recreates the closed builder. Repeated clicks alternate closed, open, closed,
    /// with the flag changing on each click.
    /// </summary>
    private static IVFGameObjectBuilder CreateWardrobeOpenBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder(null);
        builder.Texture = StorySeekOtakuRoomTexture.WardrobeOpen;
        builder.NameAndDepth = Depth.WardrobeOpen;
        builder.LocalPosition = new VFPosition(-115f, -29f, 0f);
        builder.Hover = Color.white;
        builder.Normal = Color.white;
        builder.Pressed = Color.white;
        builder.OnClick += () =>
        {
            IsWardrobeOpen = false;
        };
        builder.IsDestroy += () => !IsWardrobeOpen;
        builder.AfterDestroy += () =>
        {
            CreateWardrobeCloseBuilder().Create(builder.Parent, null);
        };
        return builder;
    }

    /// <summary>
    /// Evidence 27. It is added last, so it is the final ID in EvidenceIdList.
    /// </summary>
    private static StorySeekItemDto CreateIdleCostumeDto()
    {
        StorySeekItemDto dto = new StorySeekItemDto();
        dto.Texture = StorySeekOtakuRoomTexture.IdleCostume;
        dto.NameAndDepth = Depth.IdleCostume;
        dto.Position = new VFPosition(-91f, 5f, 0f);
        dto.Rotation = 0f;
        dto.IsTakeOut = false;
        dto.EvidenceId = EvidenceIdIdleCostume;
        EvidenceIdList.Add(dto.EvidenceId);
        IList<ISearchEffect> effects = new List<ISearchEffect>();
        CommentSearchEffect comment = new CommentSearchEffect();
        comment.CommentList.Add(new CommentDto(StorySeekOtakuRoomMessage.IdleCostume, null, null, false));
        effects.Add(comment);
        dto.SearchEffectList = effects;
        return dto;
    }

    /// <summary>
    /// Each value is used as NameAndDepth. The values are grouped by view: 0–6 front, 7–11 right,
    /// 12–15 back, 16–19 left (WardrobeOpen 17, IdleCostume 18, WardrobeClose 19), and 20–22 the
    /// floor view.
    /// </summary>
    private enum Depth
    {
        BgRoomFront = 0,
        PosterFront = 1,
        Window = 2,
        Figure = 3,
        Pc = 4,
        Memo = 5,
        Dustbox = 6,
        BgRoomRight = 7,
        PosterRight = 8,
        Panel = 9,
        Bed = 10,
        Pambhlet = 11,
        BgRoomBack = 12,
        Door = 13,
        Floor = 14,
        CuffsButtonObject = 15,
        BgRoomLeft = 16,
        WardrobeOpen = 17,
        IdleCostume = 18,
        WardrobeClose = 19,
        BgRoomBackForward = 20,
        CuffsButton = 21,
        Slippers = 22,
    }
}
