/*
 * Converts the event story map detail response into one EventStorymapDetailDto. GetResult reads
 * the scalar fields with defaults and parses the rank thresholds from a keyed sub-dictionary. It
 * then builds four lists of OtokoFileDto by running the same loop over four JSON keys, and each
 * loop hands every entry to CreateOtokoFileDto. A list property is assigned only when its key
 * resolves to a dictionary, so an absent key leaves that property at whatever the DTO itself
 * initialises.
 */
using LANNEZO.Core;
using System.Collections.Generic;
using System;

/// <summary>
/// Parses a dictionary-shaped response into EventStorymapDetailDto; the base class receives the
/// callback and the endpoint from the members below.
/// </summary>
public class EventStorymapDetailDao : AbstractVFHttpConnectDicDao<EventStorymapDetailDto>
{

    /// <summary>
    /// The callback is only stored by the base; this class adds no state of its own, so one
    /// instance is safe to construct per request.
    /// </summary>
    public EventStorymapDetailDao(Action<EventStorymapDetailDto> callback) : base(callback) { }
    /// <summary>
    /// Selects the story map detail endpoint; GetResult below must match the JSON layout that this
    /// endpoint returns.
    /// </summary>
    protected override IVFCgi Cgi { get { return WebCgi.EventStorymapDetail; } }

    #region ResultJsonKey
    /// <summary>
    /// イベントストーリーマップ詳細Json
    /// </summary>
    private enum JsonKey
    {
        /// <summary>
        /// イベントストーリーマップ詳細情報
        /// </summary>
        event_storymap_detail,
        /// <summary>
        /// 対象のイベント形式
        /// </summary>
        target_event_open_flag,
        /// <summary>
        /// 現在のストーリー
        /// </summary>
        current_story_name,
        /// <summary>
        /// 早期クリア日時文章(Ex. 2014/4/17 21:35早期クリア！）
        /// </summary>
        early_clear_date_text,
        /// <summary>
        /// 現在のストーリーID(Ex. 1-1-2は102)
        /// </summary>
        event_story_id,
        /// <summary>
        /// ランクアイコン画像ファイル名
        /// </summary>
        rank_icon_file_name,
        /// <summary>
        /// 獲得おとこファイルの数
        /// </summary>
        get_otoko_file_count,
        /// <summary>
        /// 獲得おとこファイルの情報
        /// </summary>
        get_otoko_file_list,
        /// <summary>
        /// おとこファイルID
        /// </summary>
        otoko_file_id,
        /// <summary>
        /// サムネイルファイル名
        /// </summary>
        thumbnail_file_name,
        /// <summary>
        /// おとこファイル名
        /// </summary>
        otoko_file_name,
        /// <summary>
        /// ランク0〜2の数を返す
        /// </summary>
        rarity,
        /// <summary>
        /// おとこファイルのタイトル名
        /// </summary>
        file_title,
        /// <summary>
        /// おとこファイルのNo
        /// </summary>
        file_number,
        /// <summary>
        /// スチルのファイル名
        /// </summary>
        still_file_name,
        /// <summary>
        /// キャラコメント
        /// </summary>
        character_comment,
        /// <summary>
        /// 取得条件のタイトル
        /// </summary>
        get_condition_title,
        /// <summary>
        /// 取得条件の本文
        /// </summary>
        get_condition_caption,
        /// <summary>
        /// 女の子コメント
        /// </summary>
        heroine_comment,
        /// <summary>
        /// 女の子の画像ファイル名
        /// </summary>
        heroine_file_name,
        /// <summary>
        /// キャラIDに対応した思い出IDを返す
        /// </summary>
        remember_story_id,
        /// <summary>
        /// ボイスファイル名
        /// </summary>
        voice_file_name,
        /// <summary>
        /// キャラコメント枠ファイル名
        /// </summary>
        character_comment_frame_file_name,
        /// <summary>
        /// キャラコメント名前ラベルファイル名
        /// </summary>
        character_comment_label_file_name,
        /// <summary>
        /// 取得済みフラグ
        /// </summary>
        get_flag,
        /// <summary>
        /// 最終更新(New)
        /// </summary>
        last_update,
        /// <summary>
        /// ポップアップ背景画像名
        /// </summary>
        popup_base_file_name,
        /// <summary>
        /// キャラコメント名前
        /// </summary>
        character_comment_name_text,
        /// <summary>
        /// 早期クリア報酬おとこファイル情報
        /// </summary>
        early_clear_reward_file_list,
        /// <summary>
        /// 全キャラクリア報酬おとこファイル情報
        /// </summary>
        all_chara_clear_reward_file_list,
        /// <summary>
        /// ランキング報酬おとこファイル情報
        /// </summary>
        ranking_reward_file_list,
        /// <summary>
        /// 称号しきい値
        /// </summary>
        event_rank_hurdle_list,
        /// <summary>
        /// 称号
        /// </summary>
        event_rank,
        /// <summary>
        /// イベントエントリーフラグ
        /// </summary>
        target_event_entry_flag,
    }
    #endregion

    #region Dao処理
    /// <summary>
    /// Builds a fresh DTO on every call, so nothing from a previous response leaks into the result.
    /// </summary>
    protected override EventStorymapDetailDto GetResult(VFJsonDictionary result)
    {
        EventStorymapDetailDto dto = new EventStorymapDetailDto();

        // イベント開催フラグ取得
        dto.IsTargetEventOpen = result.GetBool(JsonKey.target_event_open_flag, false);

        // 現在のストーリー名取得
        dto.CurrentStoryName = result.GetString(JsonKey.current_story_name);

        // 称号アイコン名取得
        dto.Rank = result.GetString(JsonKey.rank_icon_file_name);

        // 早期クリア文字列取得
        dto.EarlyClearDateText = result.GetString(JsonKey.early_clear_date_text);

        // Only an exactly empty string is replaced with "---"; a null returned by GetString does
        // not equal string.Empty and passes through unchanged.
        if (dto.EarlyClearDateText == string.Empty)
        {
            dto.EarlyClearDateText = "---";
        }

        // 現在のストーリーID取得
        dto.EventStoryId = result.GetInt(JsonKey.event_story_id, 0);

        // おとこファイル獲得数取得
        dto.OtokoFileCount = result.GetInt(JsonKey.get_otoko_file_count, 0);

        // 称号しきい値の取得
        VFJsonDictionary rankHurdle = result.GetJsonDic(JsonKey.event_rank_hurdle_list);
        // The dictionary is created before the null check, so callers always get a RankHurdle,
        // which is empty when event_rank_hurdle_list is absent.
        dto.RankHurdle = new Dictionary<AchievementRank, int>();
        // This brace-less if guards the whole foreach below, so an absent threshold object is
        // skipped rather than dereferenced.
        if (rankHurdle != null)
        foreach (string rankIndex in rankHurdle.SortedKeys)
        {
            // Each key must be a decimal integer, otherwise int.Parse throws; for example key "2"
            // with value 300 gives RankHurdle[(AchievementRank)2] = 300, and an absent value
            // becomes 0. Keys such as "2" and "02" would map to the same rank and make Add throw.
            dto.RankHurdle.Add((AchievementRank)int.Parse(rankIndex), rankHurdle.GetInt(rankIndex, 0));
        }

        // 称号の取得
        dto.EventRank = result.GetInt(JsonKey.event_rank);

        // イベントエントリーフラグ
        dto.IsTargetEventEntry = result.GetBool(JsonKey.target_event_entry_flag, false);

        // おとこファイルの処理
        List<OtokoFileDto> otokorFileInfoList = new List<OtokoFileDto>();
        // The file list arrives as a dictionary of index keys, not a JSON array, and it is walked
        // with Keys rather than SortedKeys, so the order of the resulting list follows the
        // dictionary's enumeration.
        VFJsonDictionary otokoFileList = result.GetJsonDic(JsonKey.get_otoko_file_list);
        if (otokoFileList != null)
        {
            foreach (string index in otokoFileList.Keys)
            {
                VFJsonDictionary otokoFileListJson = otokoFileList.GetJsonDic(index);
                // Entries that are not JSON objects are dropped, so the list count can be smaller
                // than the number of keys.
                if (otokoFileListJson == null)
                {
                    continue;
                }
                otokorFileInfoList.Add(CreateOtokoFileDto(otokoFileListJson));
            }
            // When the key is present but no entry is valid, this assigns an empty list rather
            // than leaving the property untouched.
            dto.OtokoFileDtolist = otokorFileInfoList;
        }

        // 早期クリア報酬　おとこファイル処理
        var earlyClearRewardOtokoFileList = new List<OtokoFileDto>();
        // Early clear rewards use the same index-keyed layout and the same skip rule as the
        // acquired file list above.
        VFJsonDictionary earlyClearOtokoFileList = result.GetJsonDic(JsonKey.early_clear_reward_file_list);
        if (earlyClearOtokoFileList != null)
        {
            foreach (var index in earlyClearOtokoFileList.Keys)
            {
                VFJsonDictionary otokoFileListJson = earlyClearOtokoFileList.GetJsonDic(index);
                if (otokoFileListJson == null)
                {
                    continue;
                }
                earlyClearRewardOtokoFileList.Add(CreateOtokoFileDto(otokoFileListJson));
            }
            dto.EarlyClearRewardOtokoFileList = earlyClearRewardOtokoFileList;
        }

        // 全キャラクリア報酬　おとこファイル処理
        var allOtokoFileList = new List<OtokoFileDto>();
        // Rewards for clearing every character follow the identical pattern, and
        // AllClearRewardOtokoFileList is set only when this key is present.
        VFJsonDictionary allCharaRewardOtokoFileList = result.GetJsonDic(JsonKey.all_chara_clear_reward_file_list);
        if (allCharaRewardOtokoFileList != null)
        {
            foreach (var index in allCharaRewardOtokoFileList.Keys)
            {
                VFJsonDictionary otokoFileListJson = allCharaRewardOtokoFileList.GetJsonDic(index);
                if (otokoFileListJson == null)
                {
                    continue;
                }
                allOtokoFileList.Add(CreateOtokoFileDto(otokoFileListJson));
            }
            dto.AllClearRewardOtokoFileList = allOtokoFileList;
        }

        // ランキング報酬　おとこファイル処理
        var rankRewardOtokoFileList = new List<OtokoFileDto>();
        // Ranking rewards follow the identical pattern; any change to the entry format belongs in
        // CreateOtokoFileDto, which all four lists share.
        VFJsonDictionary rankingRewardOtokoFileList = result.GetJsonDic(JsonKey.ranking_reward_file_list);
        if (rankingRewardOtokoFileList != null)
        {
            foreach (var index in rankingRewardOtokoFileList.Keys)
            {
                VFJsonDictionary otokoFileListJson = rankingRewardOtokoFileList.GetJsonDic(index);
                if (otokoFileListJson == null)
                {
                    continue;
                }
                rankRewardOtokoFileList.Add(CreateOtokoFileDto(otokoFileListJson));
            }
            dto.RankRewardOtokoFileList = rankRewardOtokoFileList;
        }
        // Properties whose keys were absent keep their defaults from GetBool, GetInt or the DTO
        // itself.
        return dto;
    }

    /// <summary>
    /// おとこファイルJsonからおとこファイルdtoを作成するメソッド
    /// </summary>
    /// <param name="json">おとこファイルJson</param>
    /// <returns>おとこファイルDto</returns>
    private OtokoFileDto CreateOtokoFileDto(VFJsonDictionary json)
    {
        // Produces one of two shapes: a fully populated entry for an obtained file, or a locked
        // entry that holds only enough data to show how to obtain it.
        OtokoFileDto result = new OtokoFileDto();
        // An absent get_flag counts as false, so the entry is treated as locked.
        if (json.GetBool(JsonKey.get_flag, false))
        {
            // おとこファイルのID
            result.OtokoFileId = json.GetInt(JsonKey.otoko_file_id, 0);

            // おとこファイルサムネイル名
            string thumbnailName = json.GetString(JsonKey.thumbnail_file_name);
            // Only a non-empty name creates a DlTexture; otherwise OtokoFileThumbnail keeps the
            // DTO's default value.
            if (!string.IsNullOrEmpty(thumbnailName))
            {
                result.OtokoFileThumbnail = new DlTexture(thumbnailName);
            }

            // おとこファイル名前
            result.OtokoFileImageName = json.GetString(JsonKey.otoko_file_name);

            // おとこファイルのランク
            result.Rarity = json.GetInt(JsonKey.rarity, 0);

            // おとこファイルのタイトル名
            result.FileTitle = new VFMessage(json.GetString(JsonKey.file_title));

            // おとこファイルのファイル番号
            result.FileNumber = json.GetInt(JsonKey.file_number);

            // スチルのファイル名
            result.StillFileName = json.GetString(JsonKey.still_file_name);

            // 思い出コメントテキスト
            result.CharacterComment = new VFMessage(json.GetString(JsonKey.character_comment));

            // 取得条件タイトル
            result.GetConditionTitle = new VFMessage(json.GetString(JsonKey.get_condition_title));

            // 取得条件本文
            result.GetConditionCaption = new VFMessage(json.GetString(JsonKey.get_condition_caption));

            // 女の子のコメント
            result.HeroineComment = new VFMessage(json.GetString(JsonKey.heroine_comment));

            // 女の子コメント画像名　※名前はHeroineCommentになっているが実際は女の子の絵の画像名
            result.HeroineCommentTextureName = json.GetString(JsonKey.heroine_file_name);

            // ストーリーID
            result.StoryId = json.GetInt(JsonKey.remember_story_id, 0);

            // ボイスファイル名
            result.VoiceFileName = json.GetString(JsonKey.voice_file_name);

            // 思い出選択ポップアップに表示させる吹き出し画名
            result.CharacterCommentImageName = json.GetString(JsonKey.character_comment_frame_file_name);

            // 取得済みフラグ
            result.IsGained = json.GetBool(JsonKey.get_flag);

            // A timestamp may exceed the int range, so it is read as a long, with 0 when absent.
            result.LastUpdate = json.GetLong(JsonKey.last_update, 0);

            // おとこファイルポップアップの表示素材
            result.PopupBase = new DlTexture(json.GetString(JsonKey.popup_base_file_name, string.Empty));

            // 思い出選択ポップアップに表示させる女の子の名前
            result.CharacterCommentNameText = new VFMessage(json.GetString(JsonKey.character_comment_name_text));
        }
        else
        {
            // Locked entries carry only the file number, rarity, a placeholder thumbnail and the
            // condition text; every other field, including IsGained, stays at its default.
            result.FileNumber = json.GetInt(JsonKey.file_number);
            result.Rarity = json.GetInt(JsonKey.rarity, 0);
            // Uses a shared question-mark texture instead of downloading a thumbnail, because the
            // locked branch never reads thumbnail_file_name.
            result.OtokoFileThumbnail = OtokoZukanTexture.OtokofileQuestion;
            result.GetConditionTitle = new VFMessage(json.GetString(JsonKey.get_condition_title));
            result.GetConditionCaption = new VFMessage(json.GetString(JsonKey.get_condition_caption));
        }
        return result;
    }
    #endregion
}
