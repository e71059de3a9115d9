using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 結果
/// </summary>
public class JudgeResultCharaRankingDto
{
    /// <summary>
    /// キャラID
    /// </summary>
    public int CharaId { get; set; }

    /// <summary>
    /// 順位
    /// </summary>
    public int Rank { get; set; }

    /// <summary>
    /// 実質値／予告値
    /// </summary>
    public PlanType Plan { get; set; }

    /// <summary>
    /// 得票数
    /// </summary>
    public int VoteCount { get; set; }

    /// <summary>
    /// キャラコメント
    /// </summary>
    public string CharaComment { get; set; }

    /// <summary>
    /// 実質値／予告値
    /// </summary>
    public IVFTexture PlanPlateImage { get; set; }

    /// <summary>
    /// キャラ画像
    /// </summary>
    public IVFTexture CharaImage { get; set; }

    /// <summary>
    /// キャラ名画像
    /// </summary>
    public IVFTexture CharaNameImage { get; set; }

    /// <summary>
    /// 取組タイトル
    /// </summary>
    public IVFTexture ApproachTitle { get; set; }
}

/// <summary>
/// 結果演出DTO
/// </summary>
public class JudgeResultEffectDto
{
    /// <summary>
    /// キャラごとのランキング演出
    /// </summary>
    public IList<JudgeResultCharaRankingDto> CharaRanking { get; set; }

    /// <summary>
    /// 指名結果 ユーザー予想
    /// </summary>
    public IList<JudgeResultForecastDto> UserForecast { get; set; }

    /// <summary>
    /// 指名結果 決勝前ランキング
    /// </summary>
    public IList<JudgeResultForecastDto> ResultRanking { get; set; }

    /// <summary>
    /// 指名結果 予想結果
    /// true:成功（報酬あり）
    /// false:失敗（報酬なし）
    /// </summary>
    public bool IsForecastSuccess { get; set; }

    /// <summary>
    /// 報酬アイテムのサムネ
    /// </summary>
    public IVFTexture RewardThumbnail { get; set; }
    /// <summary>
    /// 報酬アイテムのレアリティ
    /// </summary>
    public int RewardRarity { get; set; }
}
