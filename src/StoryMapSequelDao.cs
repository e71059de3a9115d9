/*
 * Parses the sequel event story map. GetTabData stores the currently played sequel event ID and
 * the round-play warning in SessionManager, then builds one StoryMapSequelDto per entry of episode
 * in SortedKeys order. CreateStoryMapSequelDto copies names, IDs and flags, maps achievement_rank
 * to an AchievementRank with its two images, formats the early clear bonuses through
 * CreateScoreMessage, and appends five textures per entry to SessionManager.StoryMap.TextureList.
 * GetTabData replaces that shared list with a fresh one before the loop, so after each call it
 * holds only the current reply's textures.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// StoryMap続編
/// </summary>
public class StoryMapSequelDao : AbstractStoryMapDao<IList<StoryMapSequelDto>> {

	/// <summary>
	/// Server directory for every texture queued in CreateStoryMapSequelDto.
	/// </summary>
	private IVFServerDirectory dir = SrcServer.EventInfo;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public StoryMapSequelDao(Action<StoryMapDto<IList<StoryMapSequelDto>>> callback)
		: base(callback) { }

	/// <summary>CGI</summary>
	protected override IVFCgi Cgi { get { return WebCgi.StoryMapSequel; } }

	/// <summary>
	/// result取得
	/// </summary>
	protected override IList<StoryMapSequelDto> GetTabData(VFJsonDictionary result) {

		//----------SequelのDTO作成-----------------------------------------
		IList<StoryMapSequelDto> sequelList = new List<StoryMapSequelDto>();

		VFJsonDictionary jsonDic_episode = result.GetJsonDic(JsonKey.episode);

		// This must run before the loop, because CreateStoryMapSequelDto appends to this list. It
		// also drops the textures of any earlier reply.
		SessionManager.StoryMap.TextureList = new List<IVFTexture>();
		// The ID goes to SessionManager.Story, not SessionManager.StoryMap.
		SessionManager.Story.SequelEventId = result.GetInt(JsonKey.now_play_m_sequel_event_id);

		SessionManager.StoryMap.RoundPlayWarningMessage = result.GetString(JsonKey.warning_message);

		// episode is read without a null check, so the reply must carry it.
		foreach (string key in jsonDic_episode.SortedKeys) {
			sequelList.Add(CreateStoryMapSequelDto(jsonDic_episode.GetJsonDic(key)));
		}

		return sequelList;
	}

	/// <summary>
	/// StoryMap続編データ作成
	/// </summary>
	private StoryMapSequelDto CreateStoryMapSequelDto(VFJsonDictionary json) {
		StoryMapSequelDto sequelDto = new StoryMapSequelDto();
		sequelDto.EpisodeName		= json.GetString(JsonKey.m_episode_name);			//サブタイトル名
		sequelDto.StoryId			= json.GetInt(JsonKey.m_story_id);					//ストーリーID
		sequelDto.FirstStoryId		= json.GetInt(JsonKey.first_m_sequel_event_story_id);//一番最初のストーリーID
		sequelDto.ChessPieceOn		= json.GetString(JsonKey.icon_file_name_on);		//ON状態のファイル名
		sequelDto.ChessPieceOff		= json.GetString(JsonKey.icon_file_name_off);		//OFF状態のファイル名
		sequelDto.ReadStoryButton	= json.GetString(JsonKey.read_doubt_button_file_name);//ストーリーを読むボタンファイル名
		sequelDto.StoryInfoButton	= json.GetString(JsonKey.story_info_button_file_name);//ストーリー概要ボタンファイル名
		sequelDto.JumpCharaRootButton=json.GetString(JsonKey.jump_chara_select_button_file_name);//キャラ選択画面へ戻るボタンファイル名
		// The explain and start template names are kept only as strings on the DTO and are not
		// queued as textures.
		sequelDto.CharaRootSelectStoryId = json.GetInt(JsonKey.chara_root_select_m_sequel_event_story_id);
		sequelDto.ExplainTemplateFileName = json.GetString(JsonKey.explain_template_file_name);
		sequelDto.StartTemplateFileName = json.GetString(JsonKey.start_template_file_name);

		//ランクを取得
		foreach (AchievementRank rank in Enum.GetValues(typeof(AchievementRank))) {
			// Every enum value is compared and the last match wins. If the number matches none,
			// Rank is left as the DTO sets it.
			if (json.GetInt(JsonKey.achievement_rank) == (int)rank) {
				sequelDto.Rank = rank;
			}
		}

		//各報酬メッセージを作成
		sequelDto.FirstEarlyClearBonus	= CreateScoreMessage(json, JsonKey.first_early_clear_bonus, false);
		// The second bonus is optional: without its key, SecondEarlyClearBonus stays unset, while
		// the first bonus is always built.
		if (json.ContainsKey(JsonKey.second_early_clear_bonus)) {
			sequelDto.SecondEarlyClearBonus	= CreateScoreMessage(json, JsonKey.second_early_clear_bonus, false);
		}

		//ランクごとの画像作成
		switch (sequelDto.Rank) {
		case AchievementRank.S:
			sequelDto.RankImage = StoryMapDoubtPartTexture.RankS;
			sequelDto.AchievementPopupImage = AchievementDetailTexture.SRank;
			break;
		case AchievementRank.A:
			sequelDto.RankImage = StoryMapDoubtPartTexture.RankA;
			sequelDto.AchievementPopupImage = AchievementDetailTexture.ARank;
			break;
		case AchievementRank.B:
			sequelDto.RankImage = StoryMapDoubtPartTexture.RankB;
			sequelDto.AchievementPopupImage = AchievementDetailTexture.BRank;
			break;
		case AchievementRank.C:
			sequelDto.RankImage = StoryMapDoubtPartTexture.RankC;
			sequelDto.AchievementPopupImage = AchievementDetailTexture.CRank;
			break;
		// A rank outside S to C gets no RankImage but still shows the C popup image.
		default:
			sequelDto.AchievementPopupImage = AchievementDetailTexture.CRank;
			break;

		}

		sequelDto.IsPlayable		= json.GetBool(JsonKey.playable_flag);				//プレイ可能フラグ
		sequelDto.IsPlaying			= json.GetBool(JsonKey.playing_flag);				//プレイ中フラグ
		sequelDto.IsCleared			= json.GetBool(JsonKey.cleared_flag);				//クリア済みフラグ
		sequelDto.SequelEventId		= json.GetInt(JsonKey.m_sequel_event_id);			//続編イベントID
		sequelDto.IsEntry			= json.GetBool(JsonKey.entry_execute_flag);			//エントリーフラグ
		sequelDto.IsRootRelease		= json.GetBool(JsonKey.root_release_flag);			//ルートリリースフラグ

		// Each entry queues five textures in a fixed order: ON piece, OFF piece, read button, info
		// button, character select button.
		SessionManager.StoryMap.TextureList.Add(new VFTexture(json.GetString(JsonKey.icon_file_name_on), VFDownloadDirectory.Persistent, dir));
		SessionManager.StoryMap.TextureList.Add(new VFTexture(json.GetString(JsonKey.icon_file_name_off), VFDownloadDirectory.Persistent, dir));
		SessionManager.StoryMap.TextureList.Add(new VFTexture(json.GetString(JsonKey.read_doubt_button_file_name), VFDownloadDirectory.Persistent, dir));
		SessionManager.StoryMap.TextureList.Add(new VFTexture(json.GetString(JsonKey.story_info_button_file_name), VFDownloadDirectory.Persistent, dir));
		SessionManager.StoryMap.TextureList.Add(new VFTexture(json.GetString(JsonKey.jump_chara_select_button_file_name), VFDownloadDirectory.Persistent, dir));

		return sequelDto;
	}

	/// <summary>
	/// スコアメッセージを作成(ボールドでカンマ区切り・カンマ無しはこの下に)
	/// </summary>
	/// <param name="json">json辞書</param>
	/// <param name="key">キー</param>
	private IVFMessage CreateScoreMessage(VFJsonDictionary json, JsonKey key, bool isBold) {
		// -1 is the fallback passed to GetInt. When -1 comes back, the raw string value is wrapped
		// as is. Otherwise a number such as 1500 becomes a formatted number message, bold only
		// when isBold is true, which no call here passes.
		int scoreInteger = json.GetInt(key, -1);
		if (scoreInteger == -1) {
			return new VFMessage(json.GetString(key));
		} else if (isBold) {
			return (IVFMessage)StringUtil.GetBoldAndFormatNumberMessage(scoreInteger);
		} else {
			return (IVFMessage)StringUtil.GetFormatNumberMessage(scoreInteger);
		}
	}

	/// <summary>P_STORY_MAP_SEQUEL_LISTレスポンス</summary>
	private enum JsonKey {
		// =========================シーケル=========================
		episode,									// エピソードタイトルの辞書
		warning_message,							// 警告メッセージ
		m_episode_name,								// エピソードタイトル名
		m_story_id,									// ストーリーID
		first_m_sequel_event_story_id,				// 続編イベントストーリの最初のストーリID
		icon_file_name_on,							// 駒アイコンのONファイル名(たどりついた)
		icon_file_name_off,							// 駒アイコンのOFFファイル名(クリアしていない)
		read_doubt_button_file_name,				// ストーリーを読むボタンファイル名
		chara_root_select_m_sequel_event_story_id,	// ヒロインルート選択画面のストーリID
		story_info_button_file_name,				// ストーリー概要を見るボタンファイル名
		jump_chara_select_button_file_name,			// キャラ選択画面へ戻るボタンファイル名
		explain_template_file_name,					// ストーリー概要テンプレートファイル名
		start_template_file_name,					// ストーリー開始テンプレートファイル名
		achievement_rank,							// 達成ランク
		first_early_clear_bonus,					// 初回スピードクリア報酬
		second_early_clear_bonus,					// 2回目以降スピードクリア報酬
		cleared_flag,								// クリア済みフラグ
		playing_flag,								// プレイ中フラグ
		playable_flag,								// プレイ可能フラグ
		m_sequel_event_id,							// 続編イベントID
		entry_execute_flag,							// エントリーフラグ
		root_release_flag,							// ルートリリースフラグ
		now_play_m_sequel_event_id,					// 現在プレイ中の続編イベントID
	}
}
