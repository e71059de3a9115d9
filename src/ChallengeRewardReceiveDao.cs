/*
 * Sends the challenge reward receive request and reads the reply's reward popups into a
 * ChallengeListDto; every other field of that dto is left unset. Each object under
 * challenge_result_popup becomes a CharaFileGainPopup holding an OtokoFileDto with thumbnail, file
 * number, rarity and the get condition title and caption.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// チャレンジ報酬受取ＡＰＩ。Only challenge_result_popup is read from the reply.
/// </summary>
public class ChallengeRewardReceiveDao : AbstractVFHttpConnectDicDao<ChallengeListDto>
{
    public ChallengeRewardReceiveDao(Action<ChallengeListDto> callback)
        : base(callback)
    { }

    protected override IVFCgi Cgi
    {
        get { return WebCgi.ChallengeRewardReceiveCgi; }
    }

    /// <summary>
    /// Each popup entry is the chara file the reward gave. Without the key the list stays null,
    /// and the caller shows its generic receive popup.
    /// </summary>
    protected override ChallengeListDto GetResult(VFJsonDictionary result)
    {
        var dto = new ChallengeListDto();
        VFJsonDictionary popups = result.GetJsonDic(JsonKey.challenge_result_popup);
        if (popups == null)
        {
            return dto;
        }
        // The list is made only once the key exists, so a present but empty challenge_result_popup
        // gives an empty list, not null.
        dto.challenge_result_popup = new List<IMyPagePopup>();
        foreach (string key in popups.SortedKeys)
        {
            VFJsonDictionary json = popups.GetJsonDic(key);
            // Entries that are not objects are skipped.
            if (json == null)
            {
                continue;
            }
            // The thumbnail name is read twice: once wrapped as a DlTexture and once kept as plain
            // text.
            dto.challenge_result_popup.Add(new CharaFileGainPopup
            {
                Dto = new OtokoFileDto
                {
                    OtokoFileThumbnail = new DlTexture(json.GetString(JsonKey.thumbnail_image_file_name, string.Empty)),
                    OtokoFileThumbnailName = json.GetString(JsonKey.thumbnail_image_file_name, string.Empty),
                    FileNumber = json.GetInt(JsonKey.file_number, 0),
                    Rarity = json.GetInt(JsonKey.rarity, 0),
                    GetConditionTitle = new VFMessage(json.GetString(JsonKey.get_condition_title, string.Empty)),
                    GetConditionCaption = new VFMessage(json.GetString(JsonKey.get_condition_caption, string.Empty))
                }
            });
        }
        return dto;
    }

    /// <summary>
    /// When a key is missing, the file number and rarity default to 0 and the texts to empty
    /// strings.
    /// </summary>
    enum JsonKey
    {
        challenge_result_popup,
        thumbnail_image_file_name,
        file_number,
        rarity,
        get_condition_title,
        get_condition_caption,
    }
}
