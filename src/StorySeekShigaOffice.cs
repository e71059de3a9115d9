/*
 * Builds the search-room data for the office scene. Create replaces the shared evidence list,
 * builds a room with a single background angle, and then passes the list to
 * EvidenceBarBuildHelper. The angle builder calls one factory per placed object. The three
 * factories for objects with an evidence ID append that ID to EvidenceIdList as a side effect, so
 * the list is complete only once the room DTO has been built. Searchable objects go into
 * ChildrenItems, while the two desks are plain game-object builders placed in ChildrenOthers.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>汐華オフィス</summary>
public class StorySeekShigaOffice
{
    /// <summary>
    /// Each member is passed as NameAndDepth for exactly one object. The underlying values follow
    /// declaration order, from BgHomeFront = 0 to OverHeadDesk = 9, so inserting or reordering
    /// members changes the value that every later member carries.
    /// </summary>
    private enum Depth
    {
        BgHomeFront,
        Chair,
        NearSideDesk,
        MahjongSheet,
        Tissues,
        Binder,
        Calendar,
        Telephone,
        PromissoryNote,
        OverHeadDesk
    }
    
    # region 証拠品ID

    //  麻雀シート
    private const int EvidenceIdMahjongSheet = 36;
    //  ティッシュ
    private const int EvidenceIdTissues = 37;
    //  借用書
    private const int EvidenceIdPromissoryNote = 38;

    #endregion

    
    // 各ルームで調べる対象の証拠品IDを入れる
    private static List<int> EvidenceIdList = new List<int>();
    /// <summary>
    /// The order of steps matters: the list is replaced first, then filled while CreateAngleDtoList
    /// runs inside the initializer, and only after that handed to the helper. Calling the helper
    /// before building the DTO would hand it an empty list.
    /// </summary>
    public static StorySeekRoomDto Create()
    {
        // A new list object is assigned rather than the old one being cleared, so the previous
        // list is left unchanged. Because of this, a second Create registers 36, 37, 38 again
        // instead of piling up six entries.
        EvidenceIdList = new List<int>();
        // StartIndex 0 points at the one angle that CreateAngleDtoList produces, and IsLoop is
        // false.
        StorySeekRoomDto storySeekRoomDto = new StorySeekRoomDto
        {
            HomeDtoList = CreateAngleDtoList(), 
            IsLoop = false,
            StartIndex = 0
        };
        
        // このルームの証拠品IDを設定
        EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);

        return storySeekRoomDto;
    }

    # region 角度の生成

    /// <summary>
    /// 角度のDTOリストの生成
    /// </summary>
    private static IList<StorySeekHomeAngleDto> CreateAngleDtoList()
    {
        // A fresh list is made on every call, and only the front angle is added, so the result
        // always has exactly one entry.
        IList<StorySeekHomeAngleDto> storySeekHomeAngleDtoList = new List<StorySeekHomeAngleDto>();
        
        storySeekHomeAngleDtoList.Add(CreateHomeFrontAngleDto());
        
        return storySeekHomeAngleDtoList;
    }

    # endregion

    # region 汐華オフィス正面の生成

    /// <summary>
    /// 汐華オフィス正面の生成
    /// </summary>
    private static StorySeekHomeAngleDto CreateHomeFrontAngleDto()
    {
        // The background takes BgHomeFront, the first Depth member, as its NameAndDepth value.
        StorySeekHomeAngleDto storySeekHomeAngleDto = new StorySeekHomeAngleDto
        {
            Texture = StorySeekShigaOfficeTexture.BackGround, 
            NameAndDepth = Depth.BgHomeFront
        };
        
        // The Add order sets the order of evidence registration. Of these calls, only
        // MahjongSheet, Tissues and PromissoryNote append IDs, giving a list of 36, 37, 38. Chair,
        // Binder, Telephone and Calendar set no EvidenceId and append nothing. Telephone is added
        // before Calendar here, even though Depth declares Calendar first.
        storySeekHomeAngleDto.ChildrenItems.Add(CreateChairDto());
        // The near desk is a VFGameObjectBuilder with no box collider, so it goes into
        // ChildrenOthers rather than ChildrenItems.
        storySeekHomeAngleDto.ChildrenOthers.Add(CreateNearSideDeskBuilder());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateMahjongSheetDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateTissuesDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateBinderDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateTelephoneDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateCalendarDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreatePromissoryNoteDto());
        storySeekHomeAngleDto.ChildrenOthers.Add(CreateOverHeadDeskBuilder());
        
        return storySeekHomeAngleDto;
    }

    # endregion

    # region 配置したオブジェクトの生成

    /// <summary>
    /// オフィスチェアのDTOの生成
    /// </summary>
    private static StorySeekItemDto CreateChairDto()
    {
        // A comment-only object with no EvidenceId. Its single CommentDto is filled through the
        // Text initializer, with no speaker argument, unlike the constructor form the evidence
        // items use.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaOfficeTexture.Chair,
            NameAndDepth = Depth.Chair,
            Position = new VFPosition(56f, 39f, 0f),
            Rotation = 0f,
            IsTakeOut = false,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto
                        {
                            Text = StorySeekShigaOfficeMessage.Chair
                        }
                    }
                }
            }
        };
        
        return storySeekItemDto;
    }

    /// <summary>
    /// 手前側の机の生成
    /// </summary>
    private static IVFGameObjectBuilder CreateNearSideDeskBuilder()
    {
        // Placed with LocalPosition rather than the Position used by item DTOs, at x 0, y -194.
        IVFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            Texture = StorySeekShigaOfficeTexture.NearSideDesk,
            NameAndDepth = Depth.NearSideDesk,
            LocalPosition = new VFPosition(0f, -194f, 0f),
            HasBoxCollider = false
        };
        return builder;
    }

    /// <summary>
    /// 調べることのできる対象の生成
    /// </summary>
    private static StorySeekItemDto CreateMahjongSheetDto() {
        // Evidence item 36. Its one comment passes StorySeekMessage.Heroine as the second
        // constructor argument.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaOfficeTexture.MahjongSheet,
            NameAndDepth = Depth.MahjongSheet,
            Position = new VFPosition(68f, -135f, 0f),
            Rotation = 0f,
            IsTakeOut = false,
            EvidenceId = EvidenceIdMahjongSheet,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaOfficeMessage.MahjongSheet, StorySeekMessage.Heroine)
                    }
                }
            }
        };
        
        // The ID is read back from the built DTO, so the registered value always matches the
        // item's EvidenceId.
        EvidenceIdList.Add(storySeekItemDto.EvidenceId);
        return storySeekItemDto;
    }

    /// <summary>
    /// 調べることのできる対象の生成
    /// </summary>
    private static StorySeekItemDto CreateTissuesDto() {
        // The only office object with IsTakeOut set to true. It shows two comments, and both pass
        // the Heroine argument.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaOfficeTexture.Tissues,
            NameAndDepth = Depth.Tissues,
            Position = new VFPosition(-43.5f, -42f, 0f),
            Rotation = 0f,
            IsTakeOut = true,
            EvidenceId = EvidenceIdTissues,
            SearchEffectList = new List<ISearchEffect>() {
                new CommentSearchEffect {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaOfficeMessage.Tissues1, StorySeekMessage.Heroine),
                        new CommentDto(StorySeekShigaOfficeMessage.Tissues2, StorySeekMessage.Heroine)
                    }
                }
            }
        };
        
        EvidenceIdList.Add(storySeekItemDto.EvidenceId);
        return storySeekItemDto;
    }

    /// <summary>
    /// 調べることのできる対象の生成
    /// </summary>
    private static StorySeekItemDto CreateBinderDto() {
        // No EvidenceId is set, so nothing is appended to EvidenceIdList for the binder.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaOfficeTexture.Binder,
            NameAndDepth = Depth.Binder,
            Position = new VFPosition(-121f, 14f, 0f),
            Rotation = 0f,
            IsTakeOut = false,
            SearchEffectList = new List<ISearchEffect> {
                new CommentSearchEffect {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaOfficeMessage.Binder)
                    }
                }
            }
        };

        return storySeekItemDto;
    }

    /// <summary>
    /// 電話機のオブジェクトの生成
    /// </summary>
    private static StorySeekItemDto CreateTelephoneDto()
    {
        // Sets only texture, depth, position and rotation. IsTakeOut, EvidenceId and
        // SearchEffectList keep whatever defaults StorySeekItemDto gives them.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaOfficeTexture.Telephone,
            NameAndDepth = Depth.Telephone,
            Position = new VFPosition(-146.5f, -114f, 0f),
            Rotation = 0f
        };
        
        return storySeekItemDto;
    }

    /// <summary>
    /// カレンダーのDTOの生成
    /// </summary>
    private static StorySeekItemDto CreateCalendarDto()
    {
        // Comment-only object with no evidence ID, built the same way as the binder.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaOfficeTexture.Calendar,
            NameAndDepth = Depth.Calendar,
            Position = new VFPosition(-212f, -42.5f, 0f),
            Rotation = 0f,
            IsTakeOut = false,
            SearchEffectList = new List<ISearchEffect> {
                new CommentSearchEffect {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaOfficeMessage.Calendar)
                    }
                }
            }
        };

        return storySeekItemDto;
    }

    /// <summary>
    /// 調べることのできるオブジェクトの生成
    /// </summary>
    private static StorySeekItemDto CreatePromissoryNoteDto()
    {
        // Evidence item 38, with two comments. The first passes Heroine; the second uses the
        // one-argument constructor.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaOfficeTexture.PromissoryNote,
            NameAndDepth = Depth.PromissoryNote,
            Position = new VFPosition(-96f, 203f, 0f),
            Rotation = 0f,
            IsTakeOut = false,
            EvidenceId = EvidenceIdPromissoryNote,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaOfficeMessage.PromissoryNote1, StorySeekMessage.Heroine),
                        new CommentDto(StorySeekShigaOfficeMessage.PromissoryNote2)
                    }
                }
            }
        };
        
        // This is the last office registration, so 38 ends the list.
        EvidenceIdList.Add(storySeekItemDto.EvidenceId);
        return storySeekItemDto;
    }

    /// <summary>
    /// 奥の机の生成
    /// </summary>
    private static IVFGameObjectBuilder CreateOverHeadDeskBuilder()
    {
        // Same shape as the near desk at a different LocalPosition (-72, 322). It is added after
        // every item, at the highest Depth value, 9.
        IVFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            Texture = StorySeekShigaOfficeTexture.OverHeadDesk,
            NameAndDepth = Depth.OverHeadDesk,
            LocalPosition = new VFPosition(-72f, 322f, 0f),
            HasBoxCollider = false
        };
        return builder;
    }

    # endregion
}
