/*
 * Fetches the episode list over the StoryEpisodeList CGI and builds one StoryShopEpisodeDto per
 * entry. GetResult returns null when episode_list is missing. A present but empty list gives an
 * empty result, and entries that are not dictionaries are skipped.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class StoryEpisodeListDao : AbstractVFHttpConnectDicDao<IList<StoryShopEpisodeDto>>
{
    public StoryEpisodeListDao(
        Action<IList<StoryShopEpisodeDto>> callback)
		: base(callback)
	{
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.StoryEpisodeList; }
    }

    protected override IList<StoryShopEpisodeDto> GetResult(VFJsonDictionary result)
    {
        IList<StoryShopEpisodeDto> storyShopEpisodeDtoList = new List<StoryShopEpisodeDto>();

        VFJsonDictionary episodeJsons = result.GetJsonDic(JsonKey.episode_list);
        // The missing-key case is signalled by null instead of an empty list.
        if (episodeJsons == null) return null;
        foreach (string key in episodeJsons.Keys)
        {
            VFJsonDictionary episodeJson = episodeJsons.GetJsonDic(key);
            if (episodeJson == null)
            {
                continue;
            }

            StoryShopEpisodeDto storyShopEpisodeDto = CreateStoryShopEpisodeDto(episodeJson);
            storyShopEpisodeDtoList.Add(storyShopEpisodeDto);
        }

        return storyShopEpisodeDtoList;
    }

    StoryShopEpisodeDto CreateStoryShopEpisodeDto(VFJsonDictionary json)
    {
        // Each DTO carries the ids, name, open flag and summary index read straight from the
        // entry. The name falls back to an empty string.
        return new StoryShopEpisodeDto
        {
            EpisodeId = json.GetInt(JsonKey.m_episode_id),
            EpisodeTypeId = json.GetInt(JsonKey.m_episode_type_id),
            Name = json.GetString(JsonKey.name, string.Empty),
            EpisodeOpenFlag = json.GetBool(JsonKey.episode_open_flag),
            SummaryIndex = json.GetInt(JsonKey.summary_index),
        };
    }

    enum JsonKey
    {
        episode_list,
        m_episode_id,
        m_episode_type_id,
        name,
        episode_open_flag,
        summary_index,
    }

}
