/*
 * Builds the storeroom search room: one background angle with no rotation set, holding a window,
 * an iron and a curtain. Create replaces the shared EvidenceIdList, and the iron and curtain
 * factories append their IDs while the angle is built. The filled list is then passed to
 * EvidenceBarBuildHelper.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class StorySeekShigaRoomStoreroom
{
    /// <summary>
    /// Values follow declaration order from 0 to 3. Window is declared last, even though it is
    /// added first.
    /// </summary>
    private enum Depth
    {
        BgShigaStoreroom,
        Curtain,
        Iron,
        Window,
    }
    
    # region 証拠品ID

    //  カーテン
    private const int EvidenceIdCurtain = 105;
    //  アイロン
    private const int EvidenceIdIron = 109;
    
    #endregion

    
    
    // 各ルームで調べる対象の証拠品IDを入れる
    private static List<int> EvidenceIdList = new List<int>();
    /// <summary>
    /// The list must be reset before CreateHomeDtoList fills it, and passed on after, or the helper
    /// would receive stale or missing IDs.
    /// </summary>
    public static StorySeekRoomDto Create()
    {
        EvidenceIdList = new List<int>();
        StorySeekRoomDto storySeekRoomDto = new StorySeekRoomDto
        {
            HomeDtoList = CreateHomeDtoList(), 
            IsLoop = false,
            StartIndex = 0
        };
        
        // このルームの証拠品IDを設定
        EvidenceBarBuildHelper.InitStorySeekEvidenceIdList(EvidenceIdList);

        return storySeekRoomDto;
    }

    # region 汐華の部屋の生成
    
    /// <summary>
    /// 角度のDTOリストの生成
    /// </summary>
    private static IList<StorySeekHomeAngleDto> CreateHomeDtoList()
    {
        IList<StorySeekHomeAngleDto> storySeekHomeAngleDtoList = new List<StorySeekHomeAngleDto>();
        storySeekHomeAngleDtoList.Add(CreateHomeFrontAngleDto());
        return storySeekHomeAngleDtoList;
    }
    
    /// <summary>
    /// 汐華の部屋の背景・配置物を配置
    /// </summary>
    private static StorySeekHomeAngleDto CreateHomeFrontAngleDto()
    {
        // No Rotation is set here, unlike the kitchen and living angles.
        StorySeekHomeAngleDto storySeekHomeAngleDto = new StorySeekHomeAngleDto
        {
            Texture = StorySeekShigaRoomStoreroomTexture.Background, 
            NameAndDepth = Depth.BgShigaStoreroom,
        };
        // Window appends nothing, then Iron and Curtain follow, so the list becomes 109, 105
        // rather than numeric order.
        storySeekHomeAngleDto.ChildrenItems.Add(CreateWindowDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateIronDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateCurtainDto());
        return storySeekHomeAngleDto;
    }

    /// <summary>
    /// 窓のDTOの生成
    /// </summary>
    private static StorySeekItemDto CreateWindowDto() {
        // A comment-only object with no EvidenceId.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomStoreroomTexture.Window,
            NameAndDepth = Depth.Window,
            Position = new VFPosition(130.5f, 22f, 0),
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomStoreroomMessage.Window),
                    }
                }
            }
        };
        return storySeekItemDto;
    }
    
    /// <summary>
    /// 調べることのできる対象の生成
    /// </summary>
    private static StorySeekItemDto CreateIronDto()
    {
        // Evidence 109 is registered first.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomStoreroomTexture.Iron,
            NameAndDepth = Depth.Iron,
            Position = new VFPosition(-59f, 23f, 0),
            EvidenceId = EvidenceIdIron,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomStoreroomMessage.Iron),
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
    private static StorySeekItemDto CreateCurtainDto()
    {
        // The texture is CurtainBox, while the Depth member is Curtain.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomStoreroomTexture.CurtainBox,
            NameAndDepth = Depth.Curtain,
            Position = new VFPosition(-30f, -176f, 0),
            EvidenceId = EvidenceIdCurtain,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomStoreroomMessage.Curtain),
                    }
                }
            }
        };
        // Registers 105 second, so the list ends with the lower ID.
        EvidenceIdList.Add(storySeekItemDto.EvidenceId);
        return storySeekItemDto;
    }
    # endregion
}
