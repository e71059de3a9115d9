/*
 * Fetches the love-part status popup data over the StatusPopupLovePart CGI and turns the JSON
 * dictionary reply into a list of episode DTOs. GetResult first writes the title, summed score and
 * total from the reply into static properties of StatusPopupBuildHelper. Code that reads those
 * properties sees the values from the latest response. It then walks three nested levels: episode
 * love groups become episode DTOs, their episode types become type DTOs, and each type's chapters
 * become chapter DTOs. The callback given to the constructor goes to the base class, whose type
 * argument is the same list type GetResult returns.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class StatusPopupLovePartDao : AbstractVFHttpConnectDicDao<IList<StatusPopupLovePartEpisodeDto>>
{
    /// <summary>
    /// インジケーター制御対象CGIか
    /// </summary>
    protected override bool IsShowIndicator {
        // Fixed at false for this CGI, unlike StoryEndDao, which decides its indicator value at
        // construction.
        get {
            return false;
        }
    }

    /// <summary>
    /// インジケーター制御対象CGIか
    /// </summary>
    protected override bool IsHideIndicator {
        get {
            return false;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバック</param>
    public StatusPopupLovePartDao(
        Action<IList<StatusPopupLovePartEpisodeDto>> callback)
        : base(callback)
    {
    }

    /// <summary>
    /// 呼び出すCGI
    /// </summary>
    protected override IVFCgi Cgi {
        get {
            return WebCgi.StatusPopupLovePart;
        }
    }

    protected override IList<StatusPopupLovePartEpisodeDto> GetResult (VFJsonDictionary result)
    {

        IList<StatusPopupLovePartEpisodeDto> statusPopupLovePartEpisodeDtoList = new List<StatusPopupLovePartEpisodeDto>();

        // These are static assignments. They are made before the group list is examined, so they
        // are updated even when the reply has no episode_love_group_list.
        StatusPopupBuildHelper.Title = result.GetString(JsonKey.title);
        StatusPopupBuildHelper.MotedoScore = result.GetInt(JsonKey.sum_motedo);
        StatusPopupBuildHelper.TotalMilume = result.GetInt(JsonKey.total_milume);

        VFJsonDictionary episodeLoveGroupJson = result.GetJsonDic(JsonKey.episode_love_group_list);
        // If the group list key is absent, the result is an empty list rather than null.
        if (episodeLoveGroupJson != null) {

            // The order of the result follows the order in which the dictionary's Keys are
            // enumerated. No sorting is applied here.
            foreach (string key in episodeLoveGroupJson.Keys) {
                statusPopupLovePartEpisodeDtoList.Add(CreateStatusPopupLovePartEpisodeDto(episodeLoveGroupJson.GetJsonDic(key)));
            }
        }


        return statusPopupLovePartEpisodeDtoList;
    }

    StatusPopupLovePartEpisodeDto CreateStatusPopupLovePartEpisodeDto(VFJsonDictionary json){
        StatusPopupLovePartEpisodeDto dto = new StatusPopupLovePartEpisodeDto ();

        // An empty default means a missing icon name leaves IconImage unassigned instead of
        // creating a texture with an empty name.
        string iconImageFileName = json.GetString (JsonKey.icon_image_file_name, String.Empty);
        if (!string.IsNullOrEmpty (iconImageFileName)) {
            dto.IconImage = new DlTexture (iconImageFileName);
        }

        IList<StatusPopupLovePartEpisodeTypeDto> EpisodeTypeDtoList = new List<StatusPopupLovePartEpisodeTypeDto>();

        VFJsonDictionary episodeTypeGroupJson = json.GetJsonDic(JsonKey.episode_type_group_list);
        if (episodeTypeGroupJson != null) {

            foreach (string key in episodeTypeGroupJson.Keys) {

                VFJsonDictionary episodeTypeJson = episodeTypeGroupJson.GetJsonDic(key);
                // Entries that are not nested dictionaries are skipped.
                if (episodeTypeJson == null) {
                    continue;
                }

                // Each group holds its types under an episode_type sub-dictionary. A group without
                // one contributes nothing.
                VFJsonDictionary episodeType2Json = episodeTypeGroupJson.GetJsonDic(key).GetJsonDic(JsonKey.episode_type);
                if (episodeType2Json == null) {
                    continue;
                }

                // All groups' types are flattened into one list. For example, two groups holding 2
                // and 3 types give five type DTOs in order.
                foreach (string key2 in episodeType2Json.Keys) {
                    EpisodeTypeDtoList.Add(CreateStatusPopupLovePartEpisodeTypeDto(episodeType2Json.GetJsonDic(key2)));
                }
            }

            // The type list is assigned only when episode_type_group_list exists. Otherwise the
            // DTO keeps its default value.
            dto.EpisodeTypeDtoList = EpisodeTypeDtoList;
        }

        return dto;
    }

    StatusPopupLovePartEpisodeTypeDto CreateStatusPopupLovePartEpisodeTypeDto(VFJsonDictionary json){
        StatusPopupLovePartEpisodeTypeDto dto = new StatusPopupLovePartEpisodeTypeDto();

        // Release state comes from episode_type_release_flag.
        dto.CharacterReleaseFlag = json.GetBool (JsonKey.episode_type_release_flag);

        string smallCharaIconFileName = json.GetString (JsonKey.small_chara_icon_file_name, String.Empty);
        if (!string.IsNullOrEmpty (smallCharaIconFileName)) {
            dto.CharaIcon = new DlTexture (smallCharaIconFileName);
        }

        IList<StatusPopupLovePartChapterDto> ChapterDtoList = new List<StatusPopupLovePartChapterDto>();
        // Chapters sit two levels down, under episode and then chapter_list. If either level is
        // missing, ChapterDtoList is left unassigned.
        VFJsonDictionary episodeJson = json.GetJsonDic (JsonKey.episode);
        if (episodeJson != null) {
            VFJsonDictionary chapterJson = episodeJson.GetJsonDic(JsonKey.chapter_list);
            if (chapterJson != null) {

                foreach (string key in chapterJson.Keys) {
                    ChapterDtoList.Add(CreateStatusPopupLovePartChapterDto(chapterJson.GetJsonDic(key)));
                }

                dto.ChapterDtoList = ChapterDtoList;
            }         
        }

        return dto;
    }

    StatusPopupLovePartChapterDto CreateStatusPopupLovePartChapterDto(VFJsonDictionary json){
        // Each chapter carries only its type id and clear flag.
        return new StatusPopupLovePartChapterDto {
            ChapterTypeId = json.GetInt(JsonKey.m_chapter_type_id), 
            ChapterClearFlag = json.GetBool(JsonKey.chapter_clear_flag),
        };
    }

    /// <summary>
    /// Members are the keys passed to the VFJsonDictionary getters in this class.
    /// </summary>
    enum JsonKey {
        title,
        sum_motedo,
        total_milume,
        episode_love_group_list,
        icon_image_file_name,
        episode_type_group_list,
        episode_type,
        small_chara_icon_file_name,
        episode_type_release_flag,
        episode,
        chapter_list,
        m_chapter_type_id,
        chapter_clear_flag,
    }
}
