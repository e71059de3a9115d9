using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// イベントアピールタイム用テクスチャ管理クラス
/// </summary>
public class EventAppealTimeTexture
{
    /// <summary>
    /// イベント背景：上画面
    /// </summary>
    public static readonly IVFTexture EventTopBackground = new DlTexture("bg_event_appealtime_top.png");

    /// <summary>
    /// イベント背景：結果画面(圏内)
    /// </summary>
    public static readonly IVFTexture EventResultExcellentBackground = new DlTexture("bg_event_appealtime_result_excellent.png");

    /// <summary>
    /// イベント背景：結果画面(圏外)
    /// </summary>
    public static readonly IVFTexture EventResultGoodBackground = new DlTexture("bg_event_appealtime_result_normal.png");

    /// <summary>
    /// イベント背景：イベント説明テキスト：上下画面
    /// </summary>
    public static readonly IVFTexture EventExplanationContent = new DlTexture("bg_event_appealtime_whats_event_appeal.png");

    /// <summary>
    /// アピールタイムスタートボタン：ベース(High/Low)
    /// </summary>
    public static readonly IVFTexture EventAppealTimeStartBase = new DlTexture("object_event_appealtime_start_base_slice.png");

    /// <summary>
    /// アピールタイムスタートボタン：スタートボタン
    /// </summary>
    public static readonly IVFTexture EventAppealTimeStart = new DlTexture("button_event_appealtime_start.png");

    /// <summary>
    /// アピールタイムスタートボタン：もう一回ボタン
    /// </summary>
    public static readonly IVFTexture EventAppealTimeStartAgain = new DlTexture("button_event_appealtime_start_again.png");

    /// <summary>
    /// スタミナハートアイコン：点灯アイコン：5*2(高低)
    /// </summary>
    public static readonly IVFTexture StaminaOnIcon = new DlTexture("object_event_appealtime_heart_gage_on.png");

    /// <summary>
    /// スタミナハートアイコン：消灯アイコン：5*2(高低)
    /// </summary>
    public static readonly IVFTexture StaminaOffIcon = new DlTexture("object_event_appealtime_heart_gage_off.png");

    /// <summary>
    /// 質問画面：選択肢A
    /// </summary>
    public static readonly IVFTexture ChoiceA = new DlTexture("button_event_appealtime_choice_a.png");

    /// <summary>
    /// 質問画面：選択肢B
    /// </summary>
    public static readonly IVFTexture ChoiceB = new DlTexture("button_event_appealtime_choice_b.png");

    /// <summary>
    /// 質問画面：選択肢C
    /// </summary>
    public static readonly IVFTexture ChoiceC = new DlTexture("button_event_appealtime_choice_c.png");

    /// <summary>
    /// 質問画面：選択肢D
    /// </summary>
    public static readonly IVFTexture ChoiceD = new DlTexture("button_event_appealtime_choice_d.png");

    /// <summary>
    /// 目安箱トップ画面：FEVER文字
    /// </summary>
    public static readonly IVFTexture FeverCheckLetter = new DlTexture("object_event_appealtime_text_fever.png");

    /// <summary>
    /// 目安箱トップ画面：アイテムカウント背景
    /// </summary>
    public static readonly IVFTexture ItemCountBase = new DlTexture("object_event_appealtime_item_count_base.png");

    /// <summary>
    /// トップ画面＆結果画面ストック順位背景
    /// </summary>
    public static readonly IVFTexture CurrentRankingBase = new DlTexture("object_event_appealtime_result_motedo_ranking_base.png");

    /// <summary>
    /// 目安箱トップ画面：FEVER3倍ヘッダー
    /// </summary>
    public static readonly IVFTexture FeverThreeTimesHeaderTop = new DlTexture("bar_event_appealtime_top_fever_3.png");

    /// <summary>
    /// 目安箱result画面：FEVER3倍ヘッダー
    /// </summary>
    public static readonly IVFTexture FeverThreeTimesHeaderResult = new DlTexture("bar_event_appealtime_result_fever_3.png");

    /// <summary>
    /// 目安箱トップ画面：FEVER5倍ヘッダー
    /// </summary>
    public static readonly IVFTexture FeverFiveTimesHeaderTop = new DlTexture("bar_event_appealtime_top_fever_5.png");

    /// <summary>
    /// 目安箱result画面：FEVER5倍ヘッダー
    /// </summary>
    public static readonly IVFTexture FeverFiveTimesHeaderResult = new DlTexture("bar_event_appealtime_result_fever_5.png");

    /// <summary>
    /// 目安箱result画面：待機時間ベース
    /// </summary>
    public static readonly IVFTexture FeverThreeLeftTimeBase = new DlTexture("object_event_appealtime_fever_remain_time_base_x3.png");

    /// <summary>
    /// 目安箱result画面：待機時間ベース
    /// </summary>
    public static readonly IVFTexture FeverFiveLeftTimeBase = new DlTexture("object_event_appealtime_fever_remain_time_base_x5.png");

    /// <summary>
    /// 目安箱result画面：まだ使われていないFEVER3のアイテム表示
    /// </summary>
    public static readonly IVFTexture ItemThreeTimesFeverOff = new DlTexture("button_event_appealtime_item_fever_3_off.png");

    /// <summary>
    /// 目安箱result画面：使用済みFEVER3のアイテム表示
    /// </summary>
    public static readonly IVFTexture ItemThreeTimesFeverOn = new DlTexture("button_event_appealtime_item_fever_3_on.png");

    /// <summary>
    /// チュートリアル：アピールアイテム説明
    /// </summary>
    public static readonly IVFTexture TutorialItemExplanation = new DlTexture("object_event_appealtime_tutorial_appealitem.png");

    /// <summary>
    /// チュートリアル：アピールアイテム説明ハイライトマスク
    /// </summary>
    public static readonly IVFTexture TutorialItemExplanationMask = new DlTexture("object_event_appealtime_tutorial_appealitem_mask.png");

    /// <summary>
    /// チュートリアル：制限時間
    /// </summary>
    public static readonly IVFTexture TutorialClockMask = new DlTexture("object_event_appealtime_tutorial_attention_clock_slice.png");

    /// <summary>
    /// チュートリアル：制限時間
    /// </summary>
    public static readonly IVFTexture TutorialClockAttention = new DlTexture("object_event_appealtime_tutorial_attention_clock.png");

    /// <summary>
    /// チュートリアル：アピールアイテム説明注目
    /// </summary>
    public static readonly IVFTexture TutorialItemAttention = new DlTexture("object_event_appealtime_tutorial_attention_use_item.png");

    /// <summary>
    /// チュートリアル：アピールアイテム説明注目ハイライトマスク
    /// </summary>
    public static readonly IVFTexture TutorialItemMask = new DlTexture("object_event_appealtime_tutorial_use_item_mask.png");

    /// <summary>
    /// 質問演出：演出開始箱：上
    /// </summary>
    public static readonly IVFTexture BoxTop = new DlTexture("object_event_appealtime_effect_start_box_top_slice.png");

    /// <summary>
    /// 質問演出：演出開始箱：下
    /// </summary>
    public static readonly IVFTexture BoxBottom = new DlTexture("object_event_appealtime_effect_start_box_bottom_slice.png");

    /// <summary>
    /// 質問演出：演出開始箱：開いた手紙
    /// </summary>
    public static readonly IVFTexture LetterOpen = new DlTexture("object_event_appealtime_effect_letter_open.png");

    /// <summary>
    /// 質問演出：演出終了箱：閉じた手紙
    /// </summary>
    public static readonly IVFTexture LetterClose = new DlTexture("object_event_appealtime_effect_letter_close.png");

    /// <summary>
    /// 解答演出：niceハート
    /// </summary>
    public static readonly IVFTexture LetterHeartNormal = new DlTexture("object_event_appealtime_effect_letter_heart.png");

    /// <summary>
    /// 解答演出：specialハート
    /// </summary>
    public static readonly IVFTexture LetterHeartSpecial = new DlTexture("object_event_appealtime_effect_letter_heart_sp.png");

    /// <summary>
    /// 解答演出：ヘッダー
    /// </summary>
    public static readonly IVFTexture EffectHeader = new DlTexture("bar_event_appealtime_choice_top.png");

    /// <summary>
    /// 解答演出：フッダー
    /// </summary>
    public static readonly IVFTexture EffectFooter = new DlTexture("bar_event_appealtime_choice_bottom.png");

    /// <summary>
    /// 解答演出：背景(白)
    /// </summary>
    public static readonly IVFTexture EffectBackgroundgNormal = new DlTexture("bg_event_appealtime_effect_normal.png");

    /// <summary>
    /// 解答演出：背景(赤)
    /// </summary>
    public static readonly IVFTexture EffectBackgroundSpecial = new DlTexture("bg_event_appealtime_effect_special.png");

    /// <summary>
    /// 解答演出：FEVER開始バーの背景
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaTop = new DlTexture("object_event_appealtime_fever_banner_area_top.png");

    /// <summary>
    /// 解答演出：FEVER開始バーの背景
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaSuccess = new DlTexture("object_event_appealtime_fever_banner_area_success.png");

    /// <summary>
    /// 解答演出：FEVER開始バーの背景
    /// </summary>
    public static readonly IVFTexture FeverBannerAreaExcellent = new DlTexture("object_event_appealtime_fever_banner_area_excellent.png");
}
