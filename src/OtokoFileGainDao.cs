/*
 * Turns the otoko-file-gain response into one DTO per element of get_otoko_file_list, each
 * carrying thumbnail, rarity, title, condition and ungained count. Level-up fields are filled only
 * when the response's show flag is set.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 男性ファイル取得Daoです。
/// </summary>
public class OtokoFileGainDao : AbstractVFHttpConnectDicDao<IList<OtokoFileGainDto>> {

    /// <param name="callback">処理を終了した際に呼び出されるコールバックです。</param>
    public OtokoFileGainDao(Action<IList<OtokoFileGainDto>> callback) : base(callback) { }

    // CGIの取得
    protected override IVFCgi Cgi {
        get {
            return WebCgi.OtokoFileGain;
        }
    }

    // 通信結果の取得
    protected override IList<OtokoFileGainDto> GetResult(VFJsonDictionary result) {
        // An empty response dictionary yields null instead of an empty list.
        if (result.Count == 0) {
            return null;
        }

        var list = result.GetJsonArray(Key.get_otoko_file_list);
        var dtos = new List<OtokoFileGainDto>();
        // Elements are read by index in array order, so the DTO list keeps the server's ordering.
        for (int i = 0; i < list.Count; i++) {
            dtos.Add(CreateDto(list.GetJsonDic(i)));
        }
        return dtos;
    }

    // Dtoを作る
    private OtokoFileGainDto CreateDto(VFJsonDictionary dic) {
        var dto = new OtokoFileGainDto();
        dto.Thumbnail = new DlTexture(dic.GetString(Key.thumbnail_image_file_name));
        dto.Rarity = dic.GetInt(Key.rarity);
        dto.FileTitle = new VFMessage(dic.GetString(Key.title));
        dto.GetCondition = dic.GetString(Key.get_condition);
        dto.UnGainCount = dic.GetInt(Key.ungain_otoko_file_count);
        dto.ShowZukanLevelUpFlag = dic.GetBool(Key.show_zukan_level_up_flag);
        // When the flag is false, the background and both levels are left unset.
        if (dto.ShowZukanLevelUpFlag) {
            // is_otoko_file_get_level picks the special popup background when true and the normal
            // one otherwise. The cast gives both branches of the conditional a common IVFTexture
            // type.
            dto.ZukanLevelUpBackground = dic.GetBool(Key.is_otoko_file_get_level) ? (IVFTexture)MyPageTexture.ZukanLevelUpPopupBGSpecal : MyPageTexture.ZukanLevelUpPopupBGNormal;
            dto.CurrentLevel = dic.GetInt(Key.collection_level);
            dto.PreviousLevel = dic.GetInt(Key.previous_collection_level);
        }

        return dto;
    }

    #region Json用の定義一覧

    private enum Key {
        get_otoko_file_list,
        thumbnail_image_file_name,
        rarity,
        title,
        get_condition,
        ungain_otoko_file_count,
        show_zukan_level_up_flag,
        collection_level,
        previous_collection_level,
        is_otoko_file_get_level
    }

    #endregion

}
