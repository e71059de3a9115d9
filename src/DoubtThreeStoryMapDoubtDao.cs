/*
 * Builds the list of episode entries that the story map tab shows from one server response, and
 * ends that list with a single marker entry. GetTabData walks the episode dictionary and turns
 * each entry into a StoryMapDoubtDto through CreateStoryMapDoubtDto. That method uses
 * CreateScoreMessage to build the score labels and CreateMapDoubtEndDto to build each epilogue.
 * Before returning, GetTabData also writes the warning message into SessionManager.StoryMap. The
 * last element is either a clear-animation DTO or an empty DTO, picked by the part-clear flag, so
 * the list holds one element even when no episodes come back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LANNEZO.Core;

/// <summary>
/// Doubt3,4ストーリーマップ情報を格納するDao
/// </summary>
public class DoubtThreeStoryMapDoubtDao : AbstractStoryMapDao<IList<StoryMapDoubtDto>> {
	public DoubtThreeStoryMapDoubtDao (Action<StoryMapDto<IList<StoryMapDoubtDto>>> callback)
		: base(callback)
	{
	}

	/// <summary>
	/// Names the endpoint for this DAO: WebCgi.DoubtThreeStoryMapDoubt, the only request target
	/// this class gives.
	/// </summary>
	protected override IVFCgi Cgi
	{
		get
		{
			return WebCgi.DoubtThreeStoryMapDoubt;
		}
	}

	/// <summary>
	/// Episodes are appended in SortedKeys order, not response order, and the marker DTO always
	/// comes last, so a consumer must treat the final element as the marker and not as an episode.
	/// </summary>
	protected override IList<StoryMapDoubtDto> GetTabData (VFJsonDictionary result)
	{
		IList<StoryMapDoubtDto> storyMapDoubtList = new List<StoryMapDoubtDto> ();
		// ストーリーマップ情報取得
		VFJsonDictionary episodes = result.GetJsonDic (JsonKey.episode);
		// ダメエピソード警告メッセージ取得
		SessionManager.StoryMap.RoundPlayWarningMessage = result.GetString (JsonKey.round_play_warning_message);
		foreach (string key in episodes.SortedKeys) {
			storyMapDoubtList.Add (CreateStoryMapDoubtDto (episodes.GetJsonDic (key)));
		}
		// With the part-clear flag true and three episodes, the result has four items and the
		// fourth has IsClearAnimation set; with the flag false, the fourth is a blank DTO.
		if (result.GetBool (JsonKey.doubt_part_clear_flag)) {
        	// 疑惑クリア演出用Dtoを追加
        	storyMapDoubtList.Add (CreateClearAnimationDto ());
		} else {
        	storyMapDoubtList.Add (CreateDoubtSelectDto ());
		}
		return storyMapDoubtList;
	}

	/// <summary>
	/// ストーリーマップ情報を生成
	/// </summary>
	/// <returns>生成したDto</returns>
	/// <param name="json">Json.</param>
	private StoryMapDoubtDto CreateStoryMapDoubtDto (VFJsonDictionary json)
	{
		StoryMapDoubtDto dto = new StoryMapDoubtDto ();
		// Missing ids fall back to 0 and missing names to an empty string; the chapter counts
		// further down pass no explicit default.
		dto.EpisodeId = json.GetInt (JsonKey.m_episode_id, 0);
		dto.EpisodeName = json.GetString (JsonKey.m_episode_name, string.Empty);
		dto.StoryId = json.GetInt (JsonKey.m_story_id, 0);
        // A DlTexture is created even when the file name is empty, so these fields are never null
        // after this method.
        dto.ChessPieceOn = new DlTexture (json.GetString (JsonKey.icon_file_name_on, string.Empty));
        dto.ChessPieceOff = new DlTexture (json.GetString (JsonKey.icon_file_name_off, string.Empty));
        dto.ReadDoubtButton = new DlTexture (json.GetString (JsonKey.read_doubt_button_file_name, string.Empty));
		dto.IsTrueEndRelease = json.GetBool (JsonKey.true_end_release_flag, false);
		dto.IsSecretEndRelease = json.GetBool (JsonKey.secret_end_release_flag, false);
		dto.IsLoveEndRelease = json.GetBool (JsonKey.love_end_release_flag, false);
		dto.IsDameoEndRelease = json.GetBool (JsonKey.dameo_end_release_flag, false);
		dto.ReadChapter = json.GetInt (JsonKey.read_chapter);
		dto.TotalChapter = json.GetInt (JsonKey.total_chapter);
		// Each enum value is compared with the achievement_rank integer; the matching member is
		// kept, and if none matches, Rank stays at whatever StoryMapDoubtDto gives it by default.
		foreach (AchievementRank rank in Enum.GetValues(typeof(AchievementRank))) {
			if (json.GetInt (JsonKey.achievement_rank) == (int)rank) {
				dto.Rank = rank;
			}
		}
		// Only MilumeScore and MotedoScore are built bold; the three bonus and doubt scores use
		// plain number formatting.
		dto.DoubtMilumeScore = CreateScoreMessage (json, JsonKey.doubt_milume_score, false);
		dto.EarlyClearBonus = CreateScoreMessage (json, JsonKey.early_clear_bonus, false);
		dto.AppliInsentiveBonus = CreateScoreMessage (json, JsonKey.appli_insentive_bonus, false);
		dto.MilumeScore = CreateScoreMessage (json, JsonKey.milume_score, true);
		dto.MotedoScore = CreateScoreMessage (json, JsonKey.motedo_score, true);
		dto.DoubtNumberImage = new DlTexture (json.GetString (JsonKey.doubt_number_file_name, string.Empty));
		// The default branch sets only the popup image, falling back to the C-rank popup, and
		// leaves RankImage unassigned.
		switch (dto.Rank) {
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
		dto.IsPlayable = json.GetBool (JsonKey.playable_flag, false);
		dto.IsPlaying = json.GetBool (JsonKey.playing_flag, false);
		dto.IsCleared = json.GetBool (JsonKey.cleared_flag, false);
		// クリアポップアップ用情報取得
        dto.EndPopupHeader = new DlTexture (json.GetString (JsonKey.end_popup_header_file_name, string.Empty));
		dto.EpilogueSetRateId = json.GetInt (JsonKey.epilogue_set_rate_id);
		dto.EndSetRegularPrice = json.GetInt (JsonKey.end_set_regular_price);
		dto.EndSetPrice = json.GetInt (JsonKey.end_set_price);
		dto.IsEndSetAvailable = json.GetBool (JsonKey.end_set_available_flag);
		dto.IsEndSetPurchased = json.GetBool (JsonKey.end_set_purchased_flag);
		// The label is built from the price read just above, so a price of 300 gives "END SET
		// 300コイン" in Japanese and "End Set 300 Coins" in English.
		dto.EndSetButtonLabel = new VFMessage ("END SET " + dto.EndSetPrice + "コイン", "End Set " + dto.EndSetPrice + " Coins");
		dto.EndSetName = json.GetString (JsonKey.end_set_name);
		// バッドエンド応答IDと未読エンド有無を取得
		dto.BadEndStoryId = json.GetInt (JsonKey.bad_end_story_id);
		dto.HasUnreadEnd = json.GetBool (JsonKey.has_unread_end_flag);
		// エピローグ情報
		List<StoryMapDoubtEndDto> endLists = new List<StoryMapDoubtEndDto> ();
		// 一部のストーリーマップは明示的にnull
		VFJsonDictionary endJsons = json.GetJsonDic (JsonKey.epilogue);
		// When the epilogue value is null, EndDtoList is still assigned, as an empty list, so
		// consumers get no null here.
		if (endJsons != null) {
			foreach (string key in endJsons.SortedKeys) {
				endLists.Add (CreateMapDoubtEndDto (endJsons.GetJsonDic (key)));
			}
		}
		dto.EndDtoList = endLists;

		return dto;
	}

	/// <summary>
	/// JsonからスコアメッセージのIVFMessageを作る
	/// </summary>
	/// <returns>IVFMessage</returns>
	/// <param name="json">Json</param>
	/// <param name="key">Json内でのキー</param>
	/// <param name="isBold">太字にするかどうか</param>
	private IVFMessage CreateScoreMessage (VFJsonDictionary json, JsonKey key, bool isBold)
	{
		// -1 serves as the marker for "not an integer", so a real score of -1 would also take the
		// string path and show the raw text.
		int score = json.GetInt(key, -1);
		// intとして値が取得できない場合は文字として返す
		if (score == -1) {
			// When the value comes back as text rather than a number, it is shown as is, and an
			// empty string is used if the key is absent.
			return new VFMessage(json.GetString(key, string.Empty));
		}
		// intとして取得できたのでフォーマットを当てて値を返す
		if (isBold) {
			return StringUtil.GetBoldAndFormatNumberMessage (score);
		} else {
			return StringUtil.GetFormatNumberMessage (score);
		}
	}

	/// <summary>
	/// ストーリーマップ情報からエピローグDtoを製造する
	/// </summary>
	/// <returns>生成したエピローグ情報Dto</returns>
	/// <param name="json">生成元となる1エピローグのJson</param>
	private StoryMapDoubtEndDto CreateMapDoubtEndDto (VFJsonDictionary json)
	{
		StoryMapDoubtEndDto dto = new StoryMapDoubtEndDto ();
		// エピローグ情報取得
		dto.EpilogueRateId = json.GetInt (JsonKey.epilogue_rate_id);
		// The integer is cast without a range check; a type with no case below leaves Button and
		// ButtonLabel unset.
		dto.EpilogueType = (EpilogueType)json.GetInt (JsonKey.epilogue_type);
		dto.StoryId = json.GetInt (JsonKey.epilogue_story_id);
        dto.Summary = new DlTexture (json.GetString (JsonKey.summary_file_name, string.Empty));
		dto.IsAvailable = json.GetBool (JsonKey.available_flag);
		dto.IsPurchased = json.GetBool (JsonKey.purchased_flag);
		dto.Price = json.GetInt (JsonKey.price);

		dto.EndName = json.GetString (JsonKey.end_name);

		// エンドの種類に応じてボタンの種類とボタン文言を定義
		switch (dto.EpilogueType) {
		case EpilogueType.TrueEnd:
			dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonTrueEnd;
			// The label depends on purchase state: purchased shows a read label, otherwise a price
			// label, for example a price of 500 gives "TRUE END 500コイン".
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
			dto.ButtonLabel = dto.IsPurchased ? new VFMessage("DAMEMBER ENDを読む", "Read the Scumbag End") : new VFMessage("DAMEMBER END " + dto.Price + "コイン", "Scumbag End " + dto.Price + " Coins");
			break;
		default:
			break;
		}
		return dto;
	}

	/// <summary>
	/// 疑惑クリア演出用Dtoを生成
	/// </summary>
	/// <returns>生成したDto</returns>
	private StoryMapDoubtDto CreateClearAnimationDto ()
	{
		// Only IsClearAnimation is set; every episode field keeps the DTO's defaults, which is
		// what marks this entry as the animation trigger.
		StoryMapDoubtDto dto = new StoryMapDoubtDto ();
		dto.IsClearAnimation = true;
		return dto;
	}

	/// <summary>
	/// 疑惑選択画面へ移行するためのDtoを生成
	/// </summary>
	/// <returns>生成したDto</returns>
	private StoryMapDoubtDto CreateDoubtSelectDto ()
	{
		// 何も入っていなければ疑惑選択当へ移行する
		StoryMapDoubtDto dto = new StoryMapDoubtDto ();
		return dto;
	}

	/// <summary>
	/// Json Keyを定義
	/// </summary>
	private enum JsonKey
	{
		/// <summary>
		/// Each member is passed to the VFJsonDictionary getters to pick a field; the Description
		/// text is only a label.
		/// </summary>
		[Description("疑惑クリア演出フラグ")]
		doubt_part_clear_flag,
		[Description("ダメエピソード警告メッセージ")]
		round_play_warning_message,
		[Description("エピソード情報")]
		episode,
		[Description("エピソードID")]
		m_episode_id,
		[Description("エピソード名")]
		m_episode_name,
		[Description("ストーリーID")]
		m_story_id,
		[Description("駒ON画像ファイル名")]
		icon_file_name_on,
		[Description("駒OFF画像ファイル名")]
		icon_file_name_off,
		[Description("疑惑を読むボタン画像ファイル名")]
		read_doubt_button_file_name,
		[Description("TRUE ENDリリースフラグ")]
		true_end_release_flag,
		[Description("SECRET ENDリリースフラグ")]
		secret_end_release_flag,
		[Description("LOVE ENDリリースフラグ")]
		love_end_release_flag,
		[Description("DAMEO ENDリリースフラグ")]
		dameo_end_release_flag,
		[Description("既読チャプター数")]
		read_chapter,
		[Description("合計チャプター数")]
		total_chapter,
		[Description("アチーブメントランク")]
		achievement_rank,
		[Description("疑惑ミルームスコア")]
		doubt_milume_score,
		[Description("早期クリアボーナス")]
		early_clear_bonus,
		[Description("アプリ連動ボナース")]
		appli_insentive_bonus,
		[Description("ミルームスコア")]
		milume_score,
		[Description("モテ度スコア")]
		motedo_score,
		[Description("疑惑数画像ファイル名")]
		doubt_number_file_name,
		[Description("プレイ可能フラグ")]
		playable_flag,
		[Description("プレイ中フラグ")]
		playing_flag,
		[Description("クリア済みフラグ")]
		cleared_flag,
		[Description("epilogue_set_rate_id")]
		epilogue_set_rate_id,
		[Description("エンドポップアップヘッダー画像ファイル名")]
		end_popup_header_file_name,
		[Description("エンドセット通常価格")]
		end_set_regular_price,
		[Description("end_set_name")]
		end_set_name,
		[Description("エンドセット価格")]
		end_set_price,
		[Description("エンドセット購入可能フラグ")]
		end_set_available_flag,
		[Description("エンドセット購入済みフラグ")]
		end_set_purchased_flag,
		[Description("バッドエンド応答ID")]
		bad_end_story_id,
		[Description("未読エンド有りフラグ")]
		has_unread_end_flag,
		[Description("エピローグ情報")]
		epilogue,
		[Description("エピローグレートID")]
		epilogue_rate_id,
		[Description("エピローグの種類")]
		epilogue_type,
		[Description("エピローグストーリーID")]
		epilogue_story_id,
		[Description("エピローグ概要画像ファイル名")]
		summary_file_name,
		[Description("購入可能フラグ")]
		available_flag,
		[Description("購入済みフラグ")]
		purchased_flag,
		[Description("価格")]
		price,
		[Description("エンドの名前")]
		end_name
    }
}
