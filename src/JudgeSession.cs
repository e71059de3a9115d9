using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// Judge state shared between scenes through SessionManager.Judge. No property has an initializer,
/// so lists, textures and VoteCampaign stay null and numbers stay 0 until set. Most dates are held
/// as strings; only SendCommentEndDate is a DateTime. JudgeResultMypageScene sets
/// IsJudgeResultSceneDisplay in Init, shows JudgeCardCount and puts ResultJudgeId into the
/// result-check URL.
/// </summary>
public class JudgeSession
{
	/// <summary>
	/// ジャッジ開催中かどうか
	/// </summary>
	public bool IsJudgeOpen { get; set; }

	/// <summary>
	/// ジャッジ画面表示中かどうか
	/// </summary>
	public bool IsJudgeSceneDisplay { get; set; }

	/// <summary>
	/// ジャッジ結果発表画面中かどうか
	/// </summary>
	public bool IsJudgeResultSceneDisplay { get; set; }

	/// <summary>
	/// ジャッジ連番
	/// </summary>
	public int JudgeId { get; set; }

	/// <summary>
	/// システムマンガ「ジャッジ参加」で選択したジャッジの連番
	/// </summary>
	public int ConfirmJudgeId { get; set; }
	/// <summary>
	/// ジャッジ参加後の集計中かどうか
	/// </summary>
	public bool IsJudgeCalculating { get; set; }

	/// <summary>
	/// ハッピーアワーが開催中かどうか
	/// </summary>
	public bool IsHappyHour { get; set; }

	/// <summary>
	/// ハッピーアワー中のジャッジカード獲得倍率
	/// </summary>
	public int HappyHourGetRate { get; set; }

	/// <summary>
	/// 本日のジャッジカード獲得数
	/// </summary>
	public int JudgeCardCount { get; set; }

	/// <summary>
	/// 結果発表時のジャッジ連番
	/// </summary>
	public int ResultJudgeId { get; set; }

	/// <summary>
	/// 投票ランキングの最終更新日時
	/// </summary>
	public string VoteRankingLastUpdateDate { get; set; }

	/// <summary>
	/// 投票終了日
	/// </summary>
	public string VoteEndDate { get; set; }

	/// <summary>
	/// 投票インセン付与日時
	/// </summary>
	public string VoteRankingBonusGiveDate { get; set; }

	/// <summary>
	/// 予想終了日
	/// </summary>
	public string ForecastEndDate { get; set; }

	/// <summary>
	/// ジャッジ投票プランのリスト
	/// </summary>
	public List<JudgeVotePlanDto> JudgeVotePlanList { get; set; }

	/// <summary>
	/// ジャッジ終了日
	/// </summary>
	public string JudgeEndDate { get; set; }

	/// <summary>
	/// 集計が完了したジャッジの連番
	/// </summary>
	public int CloseJudgeId { get; set; }

	/// <summary>
	/// ジャッジエントリー状況
	/// </summary>
	public bool JudgeEntryStatus { get; set; }

	/// <summary>
	/// ジャッジエントリー実行フラグ
	/// </summary>
	public bool EntryExecuteFlag { get; set; }

	/// <summary>
	/// ボーナス画像配列
	/// </summary>
	public IList<IVFTexture> TextureList { get; set; }

	/// <summary>
	/// ジャッジアプローチ選択肢画像ファイル名
	/// </summary>
	public string JudgeApproachSelectionFileName { get; set; }

	/// <summary>
	/// ジャッジアプローチ選択時の選択肢 ID
	/// </summary>
	public int JudgeApproachSelectionChoiceId { get; set; }

	/// <summary>
	/// マイページから受け取ったジャッジ投票のタブ種別
	/// </summary>
	public int VoteTabType { get; set; }

	/// <summary>
	/// プラン ID
	/// </summary>
	public int PlanId { get; set; }

	/// <summary>
	/// 使用種別
	/// </summary>
	public int UseType { get; set; }

	/// <summary>
	/// 使用数
	/// </summary>
	public int UseAmount { get; set; }

	/// <summary>
	/// フィーバーを開催するかどうかのフラグ
	/// </summary>
	public bool FeverFlag { get; set; }

	/// <summary>
	/// 一次予選ボーナスおとこファイル選択画面データ一覧
	/// </summary>
	public List<OtokoFileDto> EarlyBonusCharaFilePopupList { get; set; }

	/// <summary>
	/// 一次予選ボーナスおとこファイルデータのインデックス
	/// </summary>
	public int EarlyBonusCharaFilePopupIndex { get; set; }

	/// <summary>
	/// 追い込みキャンペーン用DTO
	/// </summary>
	public JudgeVoteCampaignDto VoteCampaign { get; set; }

	/// <summary>
	/// コメント送信実施状況
	/// </summary>
	public bool IsCommentSendingDisplay { get; set; }

	/// <summary>
	/// コメント送信受付終了日時
	/// </summary>
	public DateTime SendCommentEndDate { get; set; }

	/// <summary>
	/// コメント送信受付状態
	/// </summary>
	public bool IsCommentTermEnd { get; set; }

	/// <summary>
	/// 予想使用種別
	/// </summary>
	public int ForecastUseType { get; set; }

	/// <summary>
	/// 予想配列
	/// </summary>
	public List<int> ForecastChoiceList { get; set; }

	/// <summary>
	/// ジャッジカード獲得ポップアップ土台
	/// </summary>
	public IVFTexture JudgeCardGetPopupBase { get; set; }
}
