/*
 * Turns the story-map response into a list of StoryMapDoubtDto. There is one entry per item of the
 * episode dictionary, in sorted key order, followed by one extra trailing entry. GetTabData is the
 * override that receives the parsed result, and it also stores the round-play warning message in
 * SessionManager.StoryMap as a side effect. CreateStoryMapDoubtDto reads each part's fields, picks
 * rank textures, formats scores through CreateScoreMessage and builds the nested end entries
 * through CreateMapDoubtEndDto.
 */
using LANNEZO.Core;
using System.Collections.Generic;

public class DoubtTwoStoryMapDoubtDao : AbstractStoryMapDao<IList<StoryMapDoubtDto>> {
	public DoubtTwoStoryMapDoubtDao(System.Action<StoryMapDto<IList<StoryMapDoubtDto>>> callback) : base(callback) { }

	protected override IVFCgi Cgi {
		get { return WebCgi.DoubtTwoStoryMapDoubt; }
	}

	enum JsonKey {
		doubt_part_clear_flag,
		round_play_warning_message,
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
		epilogue_set_rate_id,
		end_popup_header_file_name,
		end_set_regular_price,
		end_set_name,
		end_set_price,
		end_set_available_flag,
		end_set_purchased_flag,
		bad_end_story_id,
		has_unread_end_flag,
		epilogue,
		epilogue_rate_id,
		epilogue_type,
		epilogue_story_id,
		summary_file_name,
		available_flag,
		purchased_flag,
		price,
		end_name,
	}

	protected override IList<StoryMapDoubtDto> GetTabData(VFJsonDictionary result) {
		var dtoList = new List<StoryMapDoubtDto>();

		// 各パート情報
		var json = result.GetJsonDic(JsonKey.episode);
		// Stored in the session before the parts are parsed; it falls back to an empty string when
		// the key is absent.
		SessionManager.StoryMap.RoundPlayWarningMessage = result.GetString(JsonKey.round_play_warning_message, string.Empty);

		// SortedKeys fixes the display order of the parts independently of the order the server
		// sent them.
		foreach (string key in json.SortedKeys) {
			dtoList.Add(CreateStoryMapDoubtDto(json.GetJsonDic(key)));
		}

		// クリアアニメーションの場合はパート情報に入らない
		if (result.GetBool(JsonKey.doubt_part_clear_flag, false)) {
			// The trailing entry is always appended after the parts, so the list has one more
			// element than the episode dictionary. For example, three parts give four DTOs, and
			// the last has IsClearAnimation true or is a blank DTO.
			dtoList.Add(CreateClearAnimationDto());
		} else {
			dtoList.Add(CreateDoubtSelectDto());
		}

		return dtoList;
	}

	private StoryMapDoubtDto CreateStoryMapDoubtDto(VFJsonDictionary json) {
		var dto = new StoryMapDoubtDto();

		dto.EpisodeId = json.GetInt(JsonKey.m_episode_id, 0);
		dto.EpisodeName = json.GetString(JsonKey.m_episode_name, string.Empty);
		dto.StoryId = json.GetInt(JsonKey.m_story_id, 0);
		dto.ChessPieceOn = new DlTexture(json.GetString(JsonKey.icon_file_name_on, string.Empty));
		dto.ChessPieceOff = new DlTexture(json.GetString(JsonKey.icon_file_name_off, string.Empty));
		dto.ReadDoubtButton = new DlTexture(json.GetString(JsonKey.read_doubt_button_file_name, string.Empty));
		dto.IsTrueEndRelease = json.GetBool(JsonKey.true_end_release_flag, false);
		dto.IsSecretEndRelease = json.GetBool(JsonKey.secret_end_release_flag, false);
		dto.IsLoveEndRelease = json.GetBool(JsonKey.love_end_release_flag, false);
		dto.IsDameoEndRelease = json.GetBool(JsonKey.dameo_end_release_flag, false);
		dto.ReadChapter = json.GetInt(JsonKey.read_chapter, 0);
		dto.TotalChapter = json.GetInt(JsonKey.total_chapter, 0);
		// Walks every AchievementRank value and keeps the one whose integer equals
		// achievement_rank. If no member matches, Rank keeps the value the new DTO started with.
		foreach(AchievementRank rank in System.Enum.GetValues(typeof(AchievementRank))) {
			if(json.GetInt(JsonKey.achievement_rank, 0) == (int)rank) {
				dto.Rank = rank;
			}
		}

		// スコア表示はint型でなくなる場合があるので一旦文字列で受け取る
		dto.DoubtMilumeScore = CreateScoreMessage(json, JsonKey.doubt_milume_score, false);
		dto.EarlyClearBonus = CreateScoreMessage(json, JsonKey.early_clear_bonus, false);
		dto.AppliInsentiveBonus = CreateScoreMessage(json, JsonKey.appli_insentive_bonus, false);
		// Only MilumeScore and MotedoScore use the bold number format; the three bonus values use
		// the plain one.
		dto.MilumeScore = CreateScoreMessage(json, JsonKey.milume_score, true);
		dto.MotedoScore = CreateScoreMessage(json, JsonKey.motedo_score, true);

		dto.DoubtNumberImage = new DlTexture(json.GetString(JsonKey.doubt_number_file_name, string.Empty));
		// S, A, B and C each set both the map icon and the popup image. Any other rank leaves
		// RankImage unset and falls back to the C popup image.
		switch(dto.Rank) {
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

		dto.IsPlayable = json.GetBool(JsonKey.playable_flag, false);
		dto.IsPlaying = json.GetBool(JsonKey.playing_flag, false);
		dto.IsCleared = json.GetBool(JsonKey.cleared_flag, false);

		// EPIローグ
		dto.EndPopupHeader = new DlTexture(json.GetString(JsonKey.end_popup_header_file_name, string.Empty));
		dto.EpilogueSetRateId = json.GetInt(JsonKey.epilogue_set_rate_id, 0);
		dto.EndSetRegularPrice = json.GetInt(JsonKey.end_set_regular_price, 0);
		dto.EndSetPrice = json.GetInt(JsonKey.end_set_price, 0);
		dto.IsEndSetAvailable = json.GetBool(JsonKey.end_set_available_flag, false);
		dto.IsEndSetPurchased = json.GetBool(JsonKey.end_set_purchased_flag, false);
		// Uses EndSetPrice, which is read just above, so that read must stay first. A price of 300
		// gives "END SET 300コイン" and "End Set 300 Coins".
		dto.EndSetButtonLabel = new VFMessage("END SET " + dto.EndSetPrice + "コイン", "End Set " + dto.EndSetPrice + " Coins");
		dto.EndSetName = json.GetString(JsonKey.end_set_name, string.Empty);
		
		// BADEND
		dto.BadEndStoryId = json.GetInt(JsonKey.bad_end_story_id, 0);

		// 未読ENDがあるかどうか
		dto.HasUnreadEnd = json.GetBool(JsonKey.has_unread_end_flag, false);

		// リストの解放情報
		var epilogueList = new List<StoryMapDoubtEndDto>();
		var epilogueJson = json.GetJsonDic(JsonKey.epilogue);
		// When the epilogue dictionary is absent, EndDtoList becomes an empty list rather than
		// null.
		if (epilogueJson != null) {
			foreach (string key in epilogueJson.SortedKeys) {
				epilogueList.Add(CreateMapDoubtEndDto(epilogueJson.GetJsonDic(key)));
			}
		}
		dto.EndDtoList = epilogueList;

		return dto;
	}

	/// <summary>
	/// Reads the value as an int with -1 as the fallback, and treats -1 as "not an int" by
	/// returning the raw string instead. A score that really is -1 is therefore also shown as text.
	/// Otherwise StringUtil formats the number, using the bold variant when isBold is true.
	/// </summary>
	private IVFMessage CreateScoreMessage(VFJsonDictionary json, JsonKey key, bool isBold) {
		var score = json.GetInt(key, -1);
		// スコアがint型で表現できない場合は文字列として受け取る
		if(score == -1) {
			return new VFMessage(json.GetString(key, string.Empty));
		}
		if(isBold) {
			return StringUtil.GetBoldAndFormatNumberMessage(score);
		} else {
			return StringUtil.GetFormatNumberMessage(score);
		}
	}

	private StoryMapDoubtEndDto CreateMapDoubtEndDto(VFJsonDictionary json) {

		var dto = new StoryMapDoubtEndDto();

		dto.EpilogueRateId = json.GetInt(JsonKey.epilogue_rate_id, 0);
		// epilogue_type is cast straight to the enum. Values outside the four handled cases leave
		// Button and ButtonLabel unset.
		dto.EpilogueType = (EpilogueType)json.GetInt(JsonKey.epilogue_type, 0);
		dto.StoryId = json.GetInt(JsonKey.epilogue_story_id, 0);
		dto.Summary = new DlTexture(json.GetString(JsonKey.summary_file_name, string.Empty));

		dto.IsAvailable = json.GetBool(JsonKey.available_flag, false);
		dto.IsPurchased = json.GetBool(JsonKey.purchased_flag, false);
		dto.Price = json.GetInt(JsonKey.price, 0);
		dto.EndName = json.GetString(JsonKey.end_name, string.Empty);

		switch (dto.EpilogueType) {
			case EpilogueType.TrueEnd:
				dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonTrueEnd;
				// The label depends on IsPurchased and Price, both read above. A purchased end
				// gets a "read" label; an unpurchased one with price 500 gets "TRUE END 500コイン".
				dto.ButtonLabel = dto.IsPurchased ? new VFMessage("TRUE ENDを読む", "Read the True End") : new VFMessage("TRUE END " + dto.Price + "コイン", "True End " + dto.Price + " Coins");
				break;
			case EpilogueType.SecretEnd:
				dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonSecretEnd;
				dto.ButtonLabel = dto.IsPurchased ? new VFMessage("SECRET ENDを読む", "Read the Secret End" ) : new VFMessage("SECRET END " + dto.Price + "コイン", "Secret End " + dto.Price + " Coins");
				break;
			case EpilogueType.LoveEnd:
				dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonLoveEnd;
				dto.ButtonLabel = dto.IsPurchased ? new VFMessage("LOVE ENDを読む", "Read the Love End") : new VFMessage("LOVE END " + dto.Price + "コイン", "Love End " + dto.Price + " Coins");
				break;
			case EpilogueType.DameoEnd:
				dto.Button = StoryMapDoubtEndPurchaseAtlas.ButtonDameoEnd;
				dto.ButtonLabel = dto.IsPurchased ? new VFMessage("DAMEMBER ENDを読む", "Read the Dumbass End") : new VFMessage("DAMEMBER END " + dto.Price + "コイン", "Dumbass End " + dto.Price + " Coins");
				break;
			default:
				break;
		}

		return dto;
	}

	/// <summary>
	/// Sets only IsClearAnimation; every other field stays at its default.
	/// </summary>
	private StoryMapDoubtDto CreateClearAnimationDto() {

		var dto = new StoryMapDoubtDto();

		dto.IsClearAnimation = true;

		return dto;
	}

	/// <summary>
	/// Returns a DTO with all fields at their defaults. It is appended as the trailing entry when
	/// the clear flag is false.
	/// </summary>
	private StoryMapDoubtDto CreateDoubtSelectDto() {

		var dto = new StoryMapDoubtDto();

		return dto;
	}
}
