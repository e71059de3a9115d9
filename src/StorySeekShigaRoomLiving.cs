/*
 * Builds the living-room search room: one background angle rotated 90 degrees, holding three
 * evidence items. Create replaces the shared EvidenceIdList, and each item factory appends its ID
 * while the angle is built. The completed list goes to EvidenceBarBuildHelper afterwards.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public static class StorySeekShigaRoomLiving
{
    /// <summary>
    /// The background member is named BgShigaStoreroom, the same name the storeroom's Depth uses.
    /// Each enum is private to its own class, so the two do not clash.
    /// </summary>
    private enum Depth
    {
        BgShigaStoreroom,
        Tv,
        TabletPc,
        Battery,
    }
    
    # region 証拠品ID

    //  テレビ
    private const int EvidenceIdTv = 68;
    //  電池
    private const int EvidenceIdBattery = 69;
    //  タブレット
    private const int EvidenceIdTabletPc = 70;

    #endregion
    
    
    // 各ルームで調べる対象の証拠品IDを入れる
    private static List<int> EvidenceIdList = new List<int>();
    /// <summary>
    /// The list is replaced first, filled during CreateHomeDtoList, and only then handed to the
    /// helper. Swapping the helper call ahead of the DTO would register nothing.
    /// </summary>
    public static StorySeekRoomDto Create()
    {
        // A new list per call keeps IDs from a previous Create out of this registration.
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
        // Rotation 90.0f matches the kitchen angle.
        StorySeekHomeAngleDto storySeekHomeAngleDto = new StorySeekHomeAngleDto
        {
            Texture = StorySeekShigaRoomLivingTexture.Background, 
            NameAndDepth = Depth.BgShigaStoreroom,
            Rotation = 90.0f
        };
        
        // All three items add IDs, in this call order, so the list becomes 68, 69, 70.
        storySeekHomeAngleDto.ChildrenItems.Add(CreateTvDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateBatteryDto());
        storySeekHomeAngleDto.ChildrenItems.Add(CreateTabletPcDto());
        return storySeekHomeAngleDto;
    }

    /// <summary>
    /// 調べることのできる対象の生成
    /// </summary>
    private static StorySeekItemDto CreateTvDto()
    {
        // Only the TV sets IsTakeOut explicitly, to false; the battery and tablet leave it at the
        // default.
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomLivingTexture.Tv,
            NameAndDepth = Depth.Tv,
            Position = new VFPosition(-35f, 54f, 0),
            IsTakeOut = false,
            EvidenceId = EvidenceIdTv,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomLivingMessage.Tv),
                    }
                }
            }
        };
        // Registers 68 first.
        EvidenceIdList.Add(storySeekItemDto.EvidenceId);
        return storySeekItemDto;
    }

    /// <summary>
    /// 調べることのできる対象の生成
    /// </summary>
    private static StorySeekItemDto CreateBatteryDto()
    {
        // Evidence 69, placed at (-199, 124).
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomLivingTexture.Battery,
            NameAndDepth = Depth.Battery,
            Position = new VFPosition(-199f, 124f, 0),
            EvidenceId = EvidenceIdBattery,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomLivingMessage.Battery),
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
    private static StorySeekItemDto CreateTabletPcDto()
    {
        StorySeekItemDto storySeekItemDto = new StorySeekItemDto
        {
            Texture = StorySeekShigaRoomLivingTexture.TabletPc,
            NameAndDepth = Depth.TabletPc,
            Position = new VFPosition(-155f, 12f, 0),
            EvidenceId = EvidenceIdTabletPc,
            SearchEffectList = new List<ISearchEffect>()
            {
                new CommentSearchEffect
                {
                    CommentList = new List<CommentDto>
                    {
                        new CommentDto(StorySeekShigaRoomLivingMessage.TabletPc),
                    }
                }
            }
        };
        // Registers 70 last, completing the list.
        EvidenceIdList.Add(storySeekItemDto.EvidenceId);
        return storySeekItemDto;
    }

    # endregion
}
