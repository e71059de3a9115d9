using System;
using LANNEZO.Core;

/// <summary>
/// Base of the story map tab readers. Every tab reply carries the shared "new" badge flags beside
/// the tab's own data; subclasses supply the CGI and read the tab data in GetTabData.
/// </summary>
public abstract class AbstractStoryMapDao<T> : AbstractVFHttpConnectDicDao<StoryMapDto<T>>
{
    public AbstractStoryMapDao(Action<StoryMapDto<T>> callback) : base(callback)
    {
    }

    /// <summary>
    /// Reads the tab's own part of the reply.
    /// </summary>
    protected abstract T GetTabData(VFJsonDictionary result);

    protected override StoryMapDto<T> GetResult(VFJsonDictionary result)
    {
        var dto = new StoryMapDto<T>();
        dto.CommonDto = new StoryMapCommonDto
        {
            HasDoubtPartNewInfo = result.GetBool(JsonKey.doubt_part_new_info_flag),
            HasLovePartNewInfo = result.GetBool(JsonKey.love_part_new_info_flag),
            HasEventNewInfo = result.GetBool(JsonKey.event_new_info_flag),
            HasRecommendNewInfo = result.GetBool(JsonKey.recommend_new_info_flag),
        };
        dto.TabDataContainer = GetTabData(result);
        return dto;
    }

    enum JsonKey
    {
        doubt_part_new_info_flag,
        love_part_new_info_flag,
        event_new_info_flag,
        recommend_new_info_flag,
    }
}
