/*
 * Carries forecast data: a status code, whether the forecast term is over, the card and coin cost,
 * the target character's thumbnail and rarity, and the limit date and time as messages. It also
 * holds two candidate lists of JudgeForecastCharaDto, one for character selection and one for the
 * detail popup, plus the result-date text and an info-page URL. It is plain settable properties
 * only and has no logic.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 予想のDTO
/// </summary>
public class JudgeForecastDto
{
    /// <summary>
    /// Only two codes are defined: 0 for success and 99 for failure.
    /// </summary>
    public enum StatusCode
    {
        SUCCEED = 0,//成功
        FAILED = 99,//失敗
    }

    //予想選択可否：予想期間が外れていたらtrue
    public bool ForecastTermEndFlag { get; set; }

    /// <summary>予想券枚数更新区分</summary>
    public int UseType { get; set; }

    //予想に必要なカード数
    public int NeedJudgeCardAmount { get; set; }

    //予想に必要なコイン数
    public int NeedCoinAmount { get; set; }

    //対象キャラのサムネ
    public IVFTexture ForecastPerfectCharaFileThumbnail { get; set; }

    //対象キャラのレア度
    public int ForecastPerfectCharaFileRarity { get; set; }

    //予想変更可能な日
    public IVFMessage ForecastLimitDate { get; set; }

    //予想変更可能な時間
    public IVFMessage ForecastLimitTime { get; set; }

    //キャラ選択画面の候補受け取り
    public List<JudgeForecastCharaDto> ForecastList { get; set; }

    //予想選択詳細ポップアップの候補受け取り
    public List<JudgeForecastCharaDto> PopupChoiceList { get; set; }

    //予想結果発表日（赤文字の箇所）
    public string ResultAnnouncementDateText { get; set; }

    //予想券の情報画面のURL
    public string JudgeForecastInfoUrl { get; set; }
}

/// <summary>
/// Describes one forecast candidate: its id and the image file names used on the plan-selection and
/// character-selection screens.
/// </summary>
public class JudgeForecastCharaDto
{
    //キャラ画像_プラン選択用
    public string PlanPlateFileName { get; set; }

    //キャラID
    public int CharaId { get; set; }

    //キャラ画像_プレート（キャラ選択用）
    public string CharaNameplateFileName { get; set; }
}
