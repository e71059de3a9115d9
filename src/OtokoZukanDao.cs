/*
 * Turns the server's collection-book response into one OtokoZukanDto; the callback is handed to
 * the base class, Cgi names the endpoint and GetResult does the conversion. An empty response
 * yields null. Otherwise GetResult fills the thumbnail list and the next-level item list from
 * nested dictionaries walked in sorted key order, then copies the scalar level, point and flag
 * fields. Each thumbnail entry comes from CreateFileThumbNailDto, which passes the same entry
 * dictionary to CreateOtokoFileDto, so one JSON entry supplies both the thumbnail fields and the
 * full file record. The collected-file count is derived from the built list, not read from the
 * server.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 男図鑑取得処理の外部から呼び出されるダオです。
/// </summary>
public class OtokoZukanDao : AbstractVFHttpConnectDicDao<OtokoZukanDto>
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバックメソッド</param>
    public OtokoZukanDao (System.Action<OtokoZukanDto> callback)
        : base (callback)
    {
    }

    /// <summary>
    /// 接続先CGIを表す列挙型を返します。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get
        {
            // The endpoint is fixed for this class, so every request made through this DAO goes to
            // WebCgi.OtokoZukan.
            return WebCgi.OtokoZukan;
        }
    }

    /// <summary>
    /// サーバから返却された内容のディクショナリを本クラスの返却内容にあわせて変換します。
    /// </summary>
    /// <param name="result">サーバから返却された内容</param>
    /// <returns>変換した結果</returns>
    protected override OtokoZukanDto GetResult (VFJsonDictionary result)
    {
        // An empty dictionary gives null rather than an empty DTO, so callers must check for null
        // before reading any field.
        if (result.Count == 0)
        {
            return null;
        }

        OtokoZukanDto otokoZukanDto = new OtokoZukanDto();

        // Both lists are created before the optional sections are read, so they are empty, not
        // null, when the server omits a section.
        otokoZukanDto.AllFileThumbNailDtoList = new List<OtokoZukanGainedFileThumbNailDto>();

        // Unlike the level and point reads further down, this read passes no explicit fallback
        // value.
        otokoZukanDto.RequireNextLevelFilePt = result.GetInt(JsonKey.require_next_level_file_pt);

        otokoZukanDto.NextLevelItemDtoList = new List<NextLevelItemDto>();

        // 取得男ファイル情報
        var otokoFileList = result.GetJsonDic(JsonKey.get_otoko_file_list);

        // The file list section is optional; when it is absent the list stays empty and the
        // collected count computed later comes out as 0.
        if (otokoFileList != null)
        {
            // Entries are visited through SortedKeys, so list order follows the sorted keys rather
            // than the order in the response; the keys themselves are not stored.
            foreach (string key in otokoFileList.SortedKeys)
            {
				// Each value is read as a nested dictionary holding one file's thumbnail fields
				// and detail fields side by side.
				otokoZukanDto.AllFileThumbNailDtoList.Add(CreateFileThumbNailDto(otokoFileList.GetJsonDic(key)));
            }
        }

        // 次レベルアイテム情報
        var nextLevelItemList = result.GetJsonDic(JsonKey.next_level_item_list);

        if (nextLevelItemList != null)
        {
            foreach (string key in nextLevelItemList.SortedKeys)
            {
                // Each item dictionary becomes one NextLevelItemDto, again in sorted key order; a
                // missing section leaves the list empty.
                otokoZukanDto.NextLevelItemDtoList.Add(CreateNextLevelItemDto(nextLevelItemList.GetJsonDic(key)));
            }
        }

        // 集めた男ファイル枚数
        otokoZukanDto.CollectedOtokoFileCount = otokoZukanDto.AllFileThumbNailDtoList.FindAll((elem) => elem.OtokoFileDto.IsGained).Count;

        // 男図鑑レベル
        otokoZukanDto.CurrentZukanLevel = result.GetInt(JsonKey.current_zukan_level, 0);

        // 現在のファイルポイント
        otokoZukanDto.CurrentFilePt = result.GetInt(JsonKey.current_file_pt, 0);

        // レベルアップ表示フラグ
        otokoZukanDto.IsLevelUpNew = result.GetBool (JsonKey.level_up_new_flag);

        // レア男ファイル名
        otokoZukanDto.RareBonusOtokoFileName = result.GetString (JsonKey.rare_bonus_otokofile_name);

        // Together with the name read just above, this describes the rare-bonus reward file; both
        // are copied from the top level of the response.
        otokoZukanDto.RareBonusOtokoFileRarity = result.GetInt(JsonKey.rare_bonus_otokofile_rarity);

        //次5の倍数レベル
        otokoZukanDto.NextFiveMultiLevel = result.GetInt(JsonKey.next_five_multi_level);

        //過去5の倍数レベル
        otokoZukanDto.PreviousFiveMultiLevel = result.GetInt(JsonKey.previous_five_multi_level);

        //男図鑑ボーナス解放フラグ
        otokoZukanDto.IsZukanBonusReleased = result.GetBool (JsonKey.zukan_bonus_release_flag);

        //男図鑑ランキング解放フラグ
        otokoZukanDto.IsZukanRankingReleased = result.GetBool(JsonKey.zukan_ranking_release_flag);


        // CollectedOtokoFileCount was computed after the file loop from the entries whose
        // OtokoFileDto.IsGained is true; for example, five entries of which two are gained give 2.
        // Computing it before the loop would always give 0.
        return otokoZukanDto;
    }

    /// <summary>
    /// サムネイル情報をDtoに変換します。
    /// </summary>
    /// <param name="ThumbNailInfoDictionary">サーバから返却されたサムネイル情報のJSONのディクショナリ</param>
    /// <returns>変換したDto</returns>
    private OtokoZukanGainedFileThumbNailDto CreateFileThumbNailDto (VFJsonDictionary ThumbNailInfoDictionary)
    {
        // Builds the per-entry wrapper; the same dictionary feeds both its own fields and the
        // nested OtokoFileDto.
        OtokoZukanGainedFileThumbNailDto otokoGainedFileThumbNail = new OtokoZukanGainedFileThumbNailDto ();
        
        otokoGainedFileThumbNail.isNew = ThumbNailInfoDictionary.GetBool (JsonKey.is_new_flag);
        
        string thumbnailFileName = ThumbNailInfoDictionary.GetString (JsonKey.thumbnail_file_name);

		// The thumbnail name is assigned only when it is non-empty, so a missing or empty value
		// leaves ThumbNailImageName at the DTO's own initial value.
		if (!string.IsNullOrEmpty(thumbnailFileName)) {
			otokoGainedFileThumbNail.ThumbNailImageName = thumbnailFileName;
		}

		// The whole entry dictionary is passed on, not a sub-dictionary, because fields such as
		// otoko_file_id sit at the same level as is_new_flag and thumbnail_file_name.
		otokoGainedFileThumbNail.OtokoFileDto = CreateOtokoFileDto (ThumbNailInfoDictionary);
               
        return otokoGainedFileThumbNail;
    }

    /// <summary>
    /// 次レベルアイテム情報をDtoに変換します。
    /// </summary>
    /// <param name="NextLevelItemDictionary">サーバから返却された次レベルアイテム情報のJSONのディクショナリ</param>
    /// <returns>変換したDto</returns>
    private NextLevelItemDto CreateNextLevelItemDto (VFJsonDictionary NextLevelItemDictionary)
    {
        NextLevelItemDto nextLevelItemDto = new NextLevelItemDto ();

        // The explanation is wrapped in a VFMessage for display, while the image name on the next
        // line is kept as a raw string.
        nextLevelItemDto.Explanation = new VFMessage (NextLevelItemDictionary.GetString (JsonKey.explanation));
		
		nextLevelItemDto.ImageName = NextLevelItemDictionary.GetString (JsonKey.image_file_name);

        return nextLevelItemDto;
    }

    /// <summary>
    /// 男ファイル情報をDtoに変換します。
    /// </summary>
    /// <param name="json">サーバから返却された男ファイル情報のJSONのディクショナリ</param>
    /// <returns>変換したDto</returns>
    private OtokoFileDto CreateOtokoFileDto (VFJsonDictionary json)
    {
		// Maps one file entry field by field. Display text is wrapped in VFMessage, the popup
		// background in DlTexture, and ids, names and flags are copied raw. LastUpdate is the only
		// value read as a long. IsGained, taken from get_flag, is what GetResult tallies for the
		// collected count.
		return new OtokoFileDto
		{
			OtokoFileId                 = json.GetInt   (JsonKey.otoko_file_id),
			OtokoFileImageName          = json.GetString(JsonKey.otoko_file_name),
			Rarity                      = json.GetInt   (JsonKey.rarity),
			FileTitle                   = new VFMessage (json.GetString (JsonKey.file_title)),
            FileNumber                  = json.GetInt   (JsonKey.file_number),
            StillFileName               = json.GetString(JsonKey.still_file_name),
			CharacterComment            = new VFMessage (json.GetString (JsonKey.character_comment)),
			GetConditionTitle           = new VFMessage (json.GetString (JsonKey.get_condition_title)),
			GetConditionCaption         = new VFMessage (json.GetString (JsonKey.get_condition_caption)),
			HeroineComment              = new VFMessage (json.GetString (JsonKey.heroine_comment)),
			HeroineCommentTextureName   = json.GetString(JsonKey.heroine_file_name),
			StoryId                     = json.GetInt   (JsonKey.remember_story_id),
            VoiceFileName               = json.GetString(JsonKey.voice_file_name),
            CharacterCommentImageName   = json.GetString(JsonKey.character_comment_frame_file_name),
			IsGained                    = json.GetBool  (JsonKey.get_flag),
            LastUpdate                  = json.GetLong  (JsonKey.last_update),
            PopupBase                   = new DlTexture (json.GetString(JsonKey.popup_base_file_name)),
            CharacterCommentNameText    = new VFMessage (json.GetString (JsonKey.character_comment_name_text)),
            DoubtOneMypageSettingMessage = json.GetString(JsonKey.doubt_one_mypage_setting_message),
            DoubtOneMypageResetMessage = json.GetString(JsonKey.doubt_one_mypage_reset_message),
            DoubtTwoMypageSettingMessage = json.GetString(JsonKey.doubt_two_mypage_setting_message),
            DoubtTwoMypageResetMessage = json.GetString(JsonKey.doubt_two_mypage_reset_message),
            DoubtThreeMypageSettingMessage = json.GetString(JsonKey.doubt_three_mypage_setting_message),
            DoubtThreeMypageResetMessage = json.GetString(JsonKey.doubt_three_mypage_reset_message)
		};
    }

    /// <summary>
    /// JSONキーを定義する列挙型です。
    /// </summary>
    private enum JsonKey
    {
        // 取得男ファイル情報
        get_otoko_file_list,

        // 新着フラグ
        is_new_flag,

        // 男ファイルID
        otoko_file_id,

        // ファイルサムネイルファイル名
        thumbnail_file_name,

        // 男ファイル画像名
        otoko_file_name,

        // レア度
        rarity,

        // ファイルタイトル
        file_title,

        // 番号
        file_number,

        // ストーリーの最初の静止画名
        still_file_name,

        // キャラクターのひとこと
        character_comment,

        // 取得条件タイトル
        get_condition_title,

        // 取得条件説明文
        get_condition_caption,

        // ヒロインのひとこと
        heroine_comment,

        // ヒロインのひとこと画像ファイル名
        heroine_file_name,

        // ストーリーID
        remember_story_id,

        // ボイスファイル名
        voice_file_name,

        // キャラコメント吹き出し枠ファイル名
        character_comment_frame_file_name,

        // キャラ名ラベル
        character_comment_label_file_name,

        // 取得フラグ
        get_flag,

        // 最終更新日時
        last_update,

        // 背景ファイル名
        popup_base_file_name,

        // キャラ名テキスト
        character_comment_name_text,

        // 現在の男図鑑レベル
        current_zukan_level,

        // 現在の男ファイルポイント
        current_file_pt,

        // 次のレベルに必要な男ファイルポイント
        require_next_level_file_pt,

        // 次レベルで入手できるアイテム一覧
        next_level_item_list,

        // アイテム説明
        explanation,

        // 画像ファイル名
        image_file_name,

        // レアボーナス報酬の男ファイル名
        rare_bonus_otokofile_name,

        // レアボーナス報酬の男ファイルレア度
        rare_bonus_otokofile_rarity,

        // 過去5の倍数男図鑑レベル
        previous_five_multi_level,

        // 次5の倍数男図鑑レベル
        next_five_multi_level,

        // レベルアップ表示フラグ
        level_up_new_flag,

        //男図鑑ボーナス解放フラグ
        zukan_bonus_release_flag,

        //男図鑑ランキング解放フラグ
        zukan_ranking_release_flag,

        // マイページ設定時1回目のメッセージ
        doubt_one_mypage_setting_message,

        // マイページ解除時 1回目のメッセージ
        doubt_one_mypage_reset_message,

        // マイページ設定時2回目のメッセージ
        doubt_two_mypage_setting_message,

        // マイページ解除時 2回目のメッセージ
        doubt_two_mypage_reset_message,
        
        // マイページ設定時3回目のメッセージ
        doubt_three_mypage_setting_message,

        // マイページ解除時 3回目のメッセージ
        doubt_three_mypage_reset_message
    }
}
