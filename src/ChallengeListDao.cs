/*
 * Requests the challenge list and builds a ChallengeListDto from it: the clear counts of normal
 * and limited challenges, then one ChallengeContentDto per object under challenge_list. GetResult
 * reads the top level and hands each entry to CreateChallengeContentDto, which gives every field a
 * default when its key is absent.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// チャレンジ一覧ＡＰＩ。The dto members carry the reply's own key names.
/// </summary>
public class ChallengeListDao : AbstractVFHttpConnectDicDao<ChallengeListDto>
{
    public ChallengeListDao(Action<ChallengeListDto> callback)
        : base(callback)
    { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.ChallengeListCgi; }
    }

    protected override ChallengeListDto GetResult(VFJsonDictionary result)
    {
        var dto = new ChallengeListDto();
        // Both counts default to 0 when their keys are missing.
        dto.normal_challenge_clear_count = result.GetInt(JsonKey.normal_challenge_clear_count, 0);
        dto.limited_challenge_clear_count = result.GetInt(JsonKey.limited_challenge_clear_count, 0);
        // The list exists before challenge_list is read, so the callback never sees it null.
        dto.challenge_list = new List<ChallengeContentDto>();

        // Items are added in sorted key order. A missing list gives an empty one.
        VFJsonDictionary list = result.GetJsonDic(JsonKey.challenge_list);
        if (list != null)
        {
            foreach (string key in list.SortedKeys)
            {
                VFJsonDictionary json = list.GetJsonDic(key);
                // An entry that is not an object is skipped, so items can be fewer than the keys
                // of challenge_list.
                if (json == null)
                {
                    continue;
                }
                dto.challenge_list.Add(CreateChallengeContentDto(json));
            }
        }
        return dto;
    }

    private ChallengeContentDto CreateChallengeContentDto(VFJsonDictionary json)
    {
        // With the defaults 0, empty string and false, an entry with only some keys still becomes
        // an item instead of being dropped.
        return new ChallengeContentDto
        {
            m_challenge_status_id = json.GetInt(JsonKey.m_challenge_status_id, 0),
            current_point = json.GetInt(JsonKey.current_point, 0),
            clear_point = json.GetInt(JsonKey.clear_point, 0),
            webview_popup_size = json.GetInt(JsonKey.webview_popup_size, 0),
            sort_number = json.GetInt(JsonKey.sort_number, 0),
            title = json.GetString(JsonKey.title, string.Empty),
            information_url = json.GetString(JsonKey.information_url, string.Empty),
            item_name = json.GetString(JsonKey.item_name, string.Empty),
            icon_image_file_name = json.GetString(JsonKey.icon_image_file_name, string.Empty),
            bg_image_file_name = json.GetString(JsonKey.bg_image_file_name, string.Empty),
            time_limit = json.GetString(JsonKey.time_limit, string.Empty),
            is_clear = json.GetBool(JsonKey.is_clear, false),
            m_chara_file_id = json.GetInt(JsonKey.m_chara_file_id, 0),
        };
    }

    /// <summary>
    /// Each member bears the name of the dto field it fills, so a new field needs a member of that
    /// name here and a read in CreateChallengeContentDto.
    /// </summary>
    enum JsonKey
    {
        normal_challenge_clear_count,
        limited_challenge_clear_count,
        challenge_list,
        m_challenge_status_id,
        current_point,
        clear_point,
        webview_popup_size,
        sort_number,
        title,
        information_url,
        item_name,
        icon_image_file_name,
        bg_image_file_name,
        time_limit,
        is_clear,
        m_chara_file_id,
    }
}
