/*
 * Builds the kitchen search room: one background angle rotated 90 degrees, holding five comment
 * objects, four of which carry evidence IDs. Create replaces the shared EvidenceIdList, and the
 * item factories append their IDs while the angle is built. The finished list is then passed to
 * EvidenceBarBuildHelper. The order of the list follows the Add calls in CreateHomeFrontAngleDto,
 * not the numeric IDs.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class StorySeekShigaRoomKitchen
{
    /// <summary>
    /// Values run from 0 to 5 in declaration order. The vegetables item uses the member spelled
    /// Vegetablies.
    /// </summary>
    private enum Depth
    {
        BgShigaKitchen,
        Vegetablies,
        Wine,
        Box,
        Memo,
        Sink,
    }
    
    # region 証拠品ID

    //  箱
    private const int EvidenceIdBox = 110;
    //  Vegetables
    private const int EvidenceIdVegetables = 111;
    //  メモ
    private const int EvidenceIdMemo = 112;
    //  酒
    private const int EvidenceIdWine = 113;

    #endregion

    
    // 各ルームで調べる対象の証拠品IDを入れる
    private static List<int> EvidenceIdList = new List<int>();
    /// <summary>
    /// The list has to be replaced before CreateHomeDtoList runs and handed to the helper after it,
    /// because the factories fill it during that call.
    /// </summary>
    public static StorySeekRoomDto Create()
    {
        // Assigning a new list means a repeated Create does not carry over the four IDs from an
        // earlier call.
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
        // Unlike the office angle, this one sets Rotation to 90.0f.
        StorySeekHomeAngleDto storySeekHomeAngleDto = new StorySeekHomeAngleDto
        {
            Texture = StorySeekShigaRoomKitchenTexture.Background, 
            NameAndDepth = Depth.BgShigaKitchen,
            Rotation = 90.0f
        };
        // Tracing the calls: Vegetables adds 111, Wine 113, Box 110 and Memo 112, so the list ends
        // as 111, 113, 110, 112. Sink adds nothing. Reordering these calls reorders the registered
        // IDs.
        storySeekHomeAngleDto.ChildrenItems.Add(CreateVegetablesDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateWineDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateBoxDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateMemoDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateSinkDto());

        return storySeekHomeAngleDto;
    }

    /// <summary>
    /// 調べることのできる対象の生成
    /// </summary>
    private static StorySeekItemDto CreateVegetablesDto()
    {
        // Neither IsTakeOut nor Rotation is set, so both keep the StorySeekItemDto defaults. The
        // same holds for every kitchen item.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomKitchenTexture.Vegetables,
            NameAndDepth = Depth.Vegetablies,
            Position = new VFPosition(12f, -20f, 0),
            EvidenceId = EvidenceIdVegetables,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomKitchenMessage.Vegetables),
                    }
                }
            }
        };
        // Runs during angle construction, inside Create's initializer.
        EvidenceIdList.Add(storySeekItemDto.EvidenceId);
        return storySeekItemDto;
    }

    /// <summary>
    /// 調べることのできる対象の生成
    /// </summary>
    private static StorySeekItemDto CreateWineDto()
    {
        // Evidence 113 is registered second, straight after the vegetables.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomKitchenTexture.Wine,
            NameAndDepth = Depth.Wine,
            Position = new VFPosition(20f, -90f, 0),
            EvidenceId = EvidenceIdWine,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomKitchenMessage.Wine),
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
    private static StorySeekItemDto CreateBoxDto()
    {
        // Holds the lowest kitchen ID, 110, yet it is registered third because of the call order.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomKitchenTexture.Box,
            NameAndDepth = Depth.Box,
            Position = new VFPosition(-179f, 97f, 0),
            EvidenceId = EvidenceIdBox,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomKitchenMessage.Box),
                    }
                }
            }
        };
        EvidenceIdList.Add(storySeekItemDto.EvidenceId);
        return storySeekItemDto;
    }

    /// <summary>
    /// シンクのDTOの生成
    /// </summary>
    private static StorySeekItemDto CreateSinkDto()
    {
        // No EvidenceId is set, so the sink is the one kitchen object left out of the list.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomKitchenTexture.Sink,
            NameAndDepth = Depth.Sink,
            Position = new VFPosition(-116f, -166f, 0),
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomKitchenMessage.Sink),
                    }
                }
            }
        };

        return storySeekItemDto;
    }

    /// <summary>
    /// 調べることのできる対象の生成
    /// </summary>
    private static StorySeekItemDto CreateMemoDto() {
        // Two comments, both built without a speaker argument.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomKitchenTexture.Memo,
            NameAndDepth = Depth.Memo,
            Position = new VFPosition(-39f, -126f, 0),
            EvidenceId = EvidenceIdMemo,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomKitchenMessage.Memo1),
                        new CommentDto(StorySeekShigaRoomKitchenMessage.Memo2)
                    }
                }
            }
        };
        
        // Memo is the fourth and last kitchen registration.
        EvidenceIdList.Add(storySeekItemDto.EvidenceId);
        return storySeekItemDto;
    }
    
    # endregion
}
