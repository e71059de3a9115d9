/*
 * Builds the doubt-part story-map tab data from the StoryMapDoubt reply. GetTabData writes three
 * values into SessionManager.StoryMap as side effects: the love-part popup flag, a warning message
 * and the clear-animation flag. It then builds one DTO per episode in sorted key order. When
 * doubt_part_clear_flag is set, it appends a marker DTO for the confetti effect. Each episode DTO
 * combines rank images, formatted score messages, end-set pricing and a nested list of end DTOs
 * built by CreateMapDoubtEndDto.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

public class StoryMapDoubtDao : AbstractStoryMapDao<IList<StoryMapDoubtDto>>
{
    public StoryMapDoubtDao(Action<StoryMapDto<IList<StoryMapDoubtDto>>> callback) : base(callback)
    {
    }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.StoryMapDoubt; }
    }

    protected override IList<StoryMapDoubtDto> GetTabData(VFJsonDictionary result)
    {
        // ラブ部分リリース飛ばすフラグ
        SessionManager.StoryMap.IsDisplayLovePartReleasePopup = result.GetBool(JsonKey.love_part_new_flag);

        IList<StoryMapDoubtDto> storyMapDoubtDtoList = new List<StoryMapDoubtDto>();

        VFJsonDictionary episodeJson = result.GetJsonDic(JsonKey.episode);

        // Written before the episodes are read. The clear-animation flag, by contrast, is written
        // only after the list is complete.
        SessionManager.StoryMap.RoundPlayWarningMessage = result.GetString(JsonKey.round_play_warning_message);
        // SortedKeys fixes the display order by key. The episode_list order from the reply is not
        // used.
        foreach (var key in episodeJson.SortedKeys)
        {
            storyMapDoubtDtoList.Add(CreateStoryMapDoubtDto(episodeJson.GetJsonDic(key)));
        }

        // 全部クリアすると表示される紙吹雪演出
        if (result.GetBool(JsonKey.doubt_part_clear_flag))
        {
            storyMapDoubtDtoList.Add(this.CreateClearAnimationDto());
        }

        //全部クリアアニメーションフラグ
        SessionManager.StoryMap.DoubtPartClearAnimationFlag = result.GetBool(JsonKey.doubt_part_clear_animation_flag);

        return storyMapDoubtDtoList;
    }

    private StoryMapDoubtDto CreateStoryMapDoubtDto(VFJsonDictionary json)
    {
        var dto = new StoryMapDoubtDto();
        dto.EpisodeId = json.GetInt(JsonKey.m_episode_id);
        dto.EpisodeName = json.GetString(JsonKey.m_episode_name);
        dto.StoryId = json.GetInt(JsonKey.m_story_id);

        dto.ChessPieceOn = new DlTexture(json.GetString(JsonKey.icon_file_name_on));
        dto.ChessPieceOff = new DlTexture(json.GetString(JsonKey.icon_file_name_off));
        dto.ReadDoubtButton = new DlTexture(json.GetString(JsonKey.read_doubt_button_file_name));
        dto.IsTrueEndRelease = json.GetBool(JsonKey.true_end_release_flag);
        dto.IsSecretEndRelease = json.GetBool(JsonKey.secret_end_release_flag);
        dto.IsLoveEndRelease = json.GetBool(JsonKey.love_end_release_flag);
        dto.IsDameoEndRelease = json.GetBool(JsonKey.dameo_end_release_flag);

        dto.ReadChapter = json.GetInt(JsonKey.read_chapter);
        dto.TotalChapter = json.GetInt(JsonKey.total_chapter);
        // Rank is set to the enum member whose integer value equals achievement_rank. If no member
        // matches, Rank keeps its default. For example, a value of 2 selects the member declared
        // with value 2.
        foreach (AchievementRank achievementRank in Enum.GetValues(typeof (AchievementRank)))
        {
            if (json.GetInt(JsonKey.achievement_rank) == (int) achievementRank)
            {
                dto.Rank = achievementRank;
            }
        }

        // String もしくは int が飛んでくるので可変対応
        dto.DoubtMilumeScore = CreateScoreMessage(json, JsonKey.doubt_milume_score, false);
        dto.EarlyClearBonus = CreateScoreMessage(json, JsonKey.early_clear_bonus, false);
        dto.AppliInsentiveBonus = CreateScoreMessage(json, JsonKey.appli_insentive_bonus, false);
        dto.MilumeScore = CreateScoreMessage(json, JsonKey.milume_score, true);
        dto.MotedoScore = CreateScoreMessage(json, JsonKey.motedo_score, true);

        dto.DoubtNumberImage = new DlTexture(json.GetString(JsonKey.doubt_number_file_name));

        // An unrecognised rank leaves RankImage unassigned but still uses the C-rank popup image.
        switch (dto.Rank)
        {
            case AchievementRank.S:
                dto.RankImage = StoryMapDoubtPartTexture.RankS;
                dto.AchievementPopupImage = AchievementDetailTexture.SRank;
                break;
            case AchievementRank.A:
                dto.RankImage = StoryMapDoubtPartTexture.RankA;
                dto.AchievementPopupImage = AchievementDetailTexture.ARank;
                break;
            case AchievementRank.B:
                dto.RankImage = StoryMapDoubtPartTexture.RankB;
                dto.AchievementPopupImage = AchievementDetailTexture.BRank;
                break;
            case AchievementRank.C:
                dto.RankImage = StoryMapDoubtPartTexture.RankC;
                dto.AchievementPopupImage = AchievementDetailTexture.CRank;
                break;
            default:
                dto.AchievementPopupImage = AchievementDetailTexture.CRank;
                break;
        }

        dto.IsPlayable = json.GetBool(JsonKey.playable_flag);
        dto.IsPlaying = json.GetBool(JsonKey.playing_flag);
        dto.IsCleared = json.GetBool(JsonKey.cleared_flag);

        dto.EndPopupHeader = new DlTexture(json.GetString(JsonKey.end_popup_header_file_name));

        // EndSet
        dto.EpilogueSetRateId = json.GetInt(JsonKey.epilogue_set_rate_id);
        dto.EndSetRegularPrice = json.GetInt(JsonKey.end_set_regular_price);
        dto.EndSetPrice = json.GetInt(JsonKey.end_set_price);
        dto.IsEndSetAvailable = json.GetBool(JsonKey.end_set_available_flag);
        dto.IsEndSetPurchased = json.GetBool(JsonKey.end_set_purchased_flag);
        // The label is built from the parsed price. For example, EndSetPrice 300 gives "END SET
        // 300コイン" and "End Set 300 Coins".
        dto.EndSetButtonLabel = new VFMessage("END SET " + dto.EndSetPrice + "コイン", "End Set " + dto.EndSetPrice + " Coins");
        dto.EndSetName = json.GetString(JsonKey.end_set_name);
        dto.BadEndStoryId = json.GetInt(JsonKey.bad_end_story_id);
        dto.HasUnreadEnd = json.GetBool(JsonKey.has_unread_end_flag);
        dto.IsEndInfoEnabled = json.GetBool(JsonKey.end_info_enable_flag);


        var endList = new List<StoryMapDoubtEndDto>();
        // Ends are read from the epilogue sub-dictionary in sorted key order, matching the episode
        // ordering above.
        VFJsonDictionary endJson = json.GetJsonDic(JsonKey.epilogue);
        foreach (string key in endJson.SortedKeys)
        {
            endList.Add(CreateMapDoubtEndDto(endJson.GetJsonDic(key)));
        }
        dto.EndDtoList = endList;

        return dto;
    }

    private IVFMessage CreateScoreMessage(VFJsonDictionary json, JsonKey key, bool isBold)
    {
        // -1 is the sentinel for a value that is not an int, and the raw string is shown instead.
        // A genuine score of -1 also takes the string path.
        int score = json.GetInt(key, -1);
        if (score == -1)
        {
            return new VFMessage(json.GetString(key));
        }

        // Numeric scores are handed to StringUtil, and isBold chooses between the bold and plain
        // formatter.
        if (isBold)
        {
            return StringUtil.GetBoldAndFormatNumberMessage(score);
        }
        return StringUtil.GetFormatNumberMessage(score);
    }

    private StoryMapDoubtEndDto CreateMapDoubtEndDto(VFJsonDictionary json)
    {
        var dto = new StoryMapDoubtEndDto();
        dto.EpilogueRateId = json.GetInt(JsonKey.epilogue_rate_id);
        // The integer is cast directly. Epilogue types not covered by the switch below leave
        // Button and ButtonLabel unassigned.
        dto.EpilogueType = (EpilogueType)json.GetInt(JsonKey.epilogue_type);
        dto.StoryId = json.GetInt(JsonKey.epilogue_story_id);
        dto.Summary = new DlTexture(json.GetString(JsonKey.summary_file_name));
        dto.IsAvailable = json.GetBool(JsonKey.available_flag);
        dto.IsPurchased = json.GetBool(JsonKey.purchased_flag);
        dto.Price = json.GetInt(JsonKey.price);
        dto.EndName = json.GetString(JsonKey.end_name);

        switch (dto.EpilogueType)
        {
            case EpilogueType.TrueEnd:
                dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonTrueEnd;
                // A purchased end shows a read label. Otherwise the label shows the price; for
                // example, Price 500 gives "TRUE END 500コイン" and "True End 500 Coins".
                dto.ButtonLabel = dto.IsPurchased ? new VFMessage("TRUE ENDを読む", "Read the True End") : new VFMessage("TRUE END " + dto.Price + "コイン", "True End " + dto.Price + " Coins");
                break;
            case EpilogueType.SecretEnd:
                dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonSecretEnd;
                dto.ButtonLabel = dto.IsPurchased ? new VFMessage("SECRET ENDを読む", "Read the Secret End") : new VFMessage("SECRET END " + dto.Price + "コイン", "Secret End " + dto.Price + " Coins");
                break;
            case EpilogueType.LoveEnd:
                dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonLoveEnd;
                dto.ButtonLabel = dto.IsPurchased ? new VFMessage("LOVE ENDを読む", "Read the Love End") : new VFMessage("LOVE END " + dto.Price + "コイン", "Love End " + dto.Price + " Coins");
                break;
            case EpilogueType.DameoEnd:
                dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonDameoEnd;
                dto.ButtonLabel = dto.IsPurchased ? new VFMessage("DAMEO ENDを読む", "Read the Scumbag End") : new VFMessage("DAMEO END " + dto.Price + "コイン", "Scumbag End " + dto.Price + " Coins");
                break;
        }
        return dto;
    }

    private StoryMapDoubtDto CreateClearAnimationDto()
    {
        // The marker has only IsClearAnimation set. Every other field keeps its default.
        return new StoryMapDoubtDto { IsClearAnimation = true };
    }

    /// <summary>
    /// Members are the keys passed to the VFJsonDictionary getters. The first four are read from
    /// the top-level reply and the rest from episode or epilogue entries.
    /// </summary>
    enum JsonKey
    {
        doubt_part_clear_animation_flag,
        doubt_part_clear_flag,
        round_play_warning_message,
        love_part_new_flag,

        episode,
        m_episode_id,
        m_episode_name,
        m_story_id,
        icon_file_name_on,
        icon_file_name_off,
        read_doubt_button_file_name,
        true_end_release_flag,
        secret_end_release_flag,
        love_end_release_flag,
        dameo_end_release_flag,
        read_chapter,
        total_chapter,
        achievement_rank,
        doubt_milume_score,
        early_clear_bonus,
        appli_insentive_bonus,
        milume_score,
        motedo_score,
        doubt_number_file_name,
        playable_flag,
        playing_flag,
        cleared_flag,

        // Summary
        epilogue_set_rate_id,
        end_popup_header_file_name ,
        end_set_regular_price,
        end_set_name,
        end_set_price,
        end_set_available_flag,
        end_set_purchased_flag,
        bad_end_story_id,
        has_unread_end_flag,
        end_info_enable_flag,

        epilogue,
        epilogue_rate_id,
        epilogue_type,
        epilogue_story_id,
        summary_file_name,
        available_flag,
        purchased_flag,
        price,
        end_name
    }
}
