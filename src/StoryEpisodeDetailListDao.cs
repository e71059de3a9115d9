/*
 * Fetches purchasable episode detail entries over the StoryEpisodeDetailList CGI and flattens them
 * into one DTO list. GetResult accepts one of two reply shapes. If epilogue_list is present, it
 * takes every epilogue entry and appends an optional epilogue_set entry. Otherwise it reads the
 * in-progress episode_list. Every entry, whichever shape it comes from, is converted by the same
 * CreateStoryShopEpisodeDetailDto.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class StoryEpisodeDetailListDao : AbstractVFHttpConnectDicDao<IList<StoryShopEpisodeDetailDto>>
{
    public StoryEpisodeDetailListDao(
        Action<IList<StoryShopEpisodeDetailDto>> callback)
		: base(callback)
	{
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.StoryEpisodeDetailList; }
    }

    protected override IList<StoryShopEpisodeDetailDto> GetResult(VFJsonDictionary result)
    {
        IList<StoryShopEpisodeDetailDto> storyShopEpisodeDetailDtoList = new List<StoryShopEpisodeDetailDto>();

        //エピローグ
        VFJsonDictionary episodeJsons = result.GetJsonDic(JsonKey.epilogue_list);
        // epilogue_list takes precedence. If it is present, episode_list is ignored even when the
        // reply also carries it.
        if (episodeJsons != null)
        {
            foreach (string key in episodeJsons.Keys)
            {
                VFJsonDictionary episodeJson = episodeJsons.GetJsonDic(key);
                if (episodeJson == null)
                {
                    continue;
                }

                StoryShopEpisodeDetailDto storyShopEpisodeDetailDto = CreateStoryShopEpisodeDetailDto(episodeJson);
                storyShopEpisodeDetailDtoList.Add(storyShopEpisodeDetailDto);
            }

            // The set entry is consulted only in the epilogue shape and is added last. For
            // example, two epilogues plus a set give three items, with the set at index 2.
            VFJsonDictionary episodeSetJson = result.GetJsonDic(JsonKey.epilogue_set);
            if (episodeSetJson != null)
            {
                StoryShopEpisodeDetailDto storyShopEpisodeDetailDto = CreateStoryShopEpisodeDetailDto(episodeSetJson);
                storyShopEpisodeDetailDtoList.Add(storyShopEpisodeDetailDto);
            }


        }
        else//途中経過
        {
            VFJsonDictionary episodeJsons2 = result.GetJsonDic(JsonKey.episode_list);
            if (episodeJsons2 != null)
            {
                foreach (string key in episodeJsons2.Keys)
                {
                    VFJsonDictionary episodeJson = episodeJsons2.GetJsonDic(key);
                    if (episodeJson == null)
                    {
                        continue;
                    }
                    StoryShopEpisodeDetailDto storyShopEpisodeDetailDto = CreateStoryShopEpisodeDetailDto(episodeJson);
                    storyShopEpisodeDetailDtoList.Add(storyShopEpisodeDetailDto);
                }
            }
            else//KEYが存在しない場合
            {
                // Null is returned only when neither list key exists. Callers must tell this apart
                // from an empty list, which comes from a present but empty list.
                return null;
            }

        }

        return storyShopEpisodeDetailDtoList;
    }

    StoryShopEpisodeDetailDto CreateStoryShopEpisodeDetailDto(VFJsonDictionary json)
    {
        // All three rate-id fields are read for every entry, whichever list it came from.
        StoryShopEpisodeDetailDto dto = new StoryShopEpisodeDetailDto {
            EpisodeRateId = json.GetInt(JsonKey.m_episode_rate_id),
            EpilogueRateId = json.GetInt(JsonKey.m_epilogue_rate_id),
            EpilogueSetRateId = json.GetInt(JsonKey.m_epilogue_set_rate_id),
            CoinCount = json.GetInt(JsonKey.coin_count),
            Name = json.GetString(JsonKey.name, string.Empty),
            Caption = json.GetString(JsonKey.caption, string.Empty),
        };
        // A texture is created only for a non-empty icon name. Otherwise Icon is left unassigned.
        string iconImageFileName = json.GetString(JsonKey.icon_image_file_name, string.Empty);
        if (!string.IsNullOrEmpty(iconImageFileName))
        {
            dto.Icon = new DlTexture(iconImageFileName);
        }
        dto.IsPurchasedOrCleared = json.GetBool(JsonKey.is_purchased_or_cleared);
        return dto;
    }

    enum JsonKey
    {
        episode_list,
        epilogue_list,
        m_episode_rate_id,
        m_epilogue_rate_id,
        coin_count,
        name,
        caption,
        icon_image_file_name,
        is_purchased_or_cleared,
        epilogue_set,
        m_epilogue_set_rate_id,
    }
}
