using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 外部MenuScene_DoubtTexture.dlから取得したテクスチャを保持しているクラスです。
/// </summary>
public class DoubtTwoAppealTimeTexture
{
    /// <summary>アピールタイムパネル上部背景 </summary>
    public static readonly IVFTexture TopBackground = new DlTexture("d2_bg_appealtime_top.png");

    /// <summary>アピールタイムリザルト施行成功 </summary>
    public static readonly IVFTexture ResultExcellentBackground = new DlTexture("d2_bg_appealtime_result_excellent.png");

    /// <summary>アピールタイムリザルト施行通常 </summary>
    public static readonly IVFTexture ResultGoodBackground = new DlTexture("d2_bg_appealtime_result_normal.png");

    /// <summary>アピールタイムリザルト取得説明 </summary>
    public static readonly IVFTexture ExplanationBackground = new DlTexture("d2_bg_appealtime_popup_explain.png");

    /// <summary>アピールタイムフィーバーパネル上部背景 </summary>
    public static readonly IVFTexture FeverBannerAreaTop = new DlTexture("object_appealtime_fever_banner_area_top.png");

    /// <summary>アピールタイムフィーバーパネル成功背景 </summary>
    public static readonly IVFTexture FeverBannerAreaSuccess = new DlTexture("object_appealtime_fever_banner_area_success.png");

    /// <summary>アピールタイムフィーバーパネルスゴい成功背景 </summary>
    public static readonly IVFTexture FeverBannerAreaExcellent = new DlTexture("object_appealtime_fever_banner_area_excellent.png");

    /// <summary>アピールスタートボタン </summary>
    public static readonly IVFTexture StartButton = new DlTexture("d2_button_appealtime_start.png");

    /// <summary>アピールタイムリザルト施行再挑戦 </summary>
    public static readonly IVFTexture AppealAgainButton = new DlTexture("d2_button_appealtime_start_again.png");

    /// <summary>アピールタイムリザルト施行取得説明 </summary>
    public static readonly IVFTexture ExplanationButton = new DlTexture("d2_button_appealtime_explain.png");

    /// <summary>アピールタイムリザルト施行コインショップ </summary>
    public static readonly IVFTexture CoinShopButton = new DlTexture("d2_button_appealtime_shop.png");

    /// <summary>アピールタイムパネル上部Top </summary>
    public static readonly IVFTexture TopButton = new DlTexture("d2_button_appealtime_top.png");

    /// <summary>アピールタイムパネル上部現在媚度スコアフレーム(右) </summary>
    public static readonly IVFTexture TopCurrentMotedoScoreFrame = new DlTexture("d2_object_appealtime_motedo_score_base.png");

    /// <summary>アピールタイムパネル上部ゴールまでの媚度スコアフレーム(左) </summary>
    public static readonly IVFTexture GapToGoalmotedoScoreFrame = new DlTexture("d2_object_appealtime_motedo_base.png");

    /// <summary>アピールスタート施行前の矢印背景 </summary>
    public static readonly IVFTexture StartButtonBase = new DlTexture("d2_object_appealtime_start_base.png");

    /// <summary>スタミナ(オフ) </summary>
    public static readonly IVFTexture StaminaOffIcon = new DlTexture("d2_object_appealtime_heart_gage_off.png");

    /// <summary>スタミナ(オン) </summary>
    public static readonly IVFTexture StaminaOnIcon = new DlTexture("d2_object_appealtime_heart_gage_on.png");

    /// <summary>アピールタイム施行前のスタミナ数値の背景 </summary>
    public static readonly IVFTexture StaminaCountBase = new DlTexture("d2_object_appealtime_stamina_other_base.png");

    /// <summary>Doubtynaアイコン </summary>
    public static readonly IVFTexture DoubtynaIcon = new DlTexture("d2_object_appealtime_doubtyna.png");

    /// <summary>Doubtynaコメント背景 </summary>
    public static readonly IVFTexture DoubtynaComment = new DlTexture("d2_object_appealtime_doubtyna_comment.png");

    /// <summary>アピールタイムリザルト施行スゴい成功 </summary>
    public static readonly IVFTexture ResultExcellentIcon = new DlTexture("d2_object_appealtime_result_great_success.png");

    /// <summary>アピールタイムリザルト施行成功 </summary>
    public static readonly IVFTexture ResultGoodIcon = new DlTexture("d2_object_appealtime_result_success.png");

    /// <summary>アピールタイムリザルト施行媚度スコア獲得量背景フレーム </summary>
    public static readonly IVFTexture GotMotedoScoreFrame = new DlTexture("d2_object_appealtime_motedo_score_get_base.png");

    /// <summary>アピールタイムリザルト施行現在の媚度スコアフレーム(右) </summary>
    public static readonly IVFTexture ResultCurrentMotedoScoreFrame = new DlTexture("d2_object_appealtime_result_motedo_score_base.png");

    /// <summary>アピールタイムリザルト施行ドゥビトゥナ飛びだす吹き出しbase </summary>
    public static readonly IVFTexture RandomCommentBase = new DlTexture("d2_object_appealtime_comment_base.png");

    /// <summary>アピールタイム選択肢A </summary>
    public static readonly IVFTexture ChoiceAButton = new DlTexture("d2_button_appealtime_choice_a.png");

    /// <summary>アピールタイム選択肢B </summary>
    public static readonly IVFTexture ChoiceBButton = new DlTexture("d2_button_appealtime_choice_b.png");

    /// <summary>アピールタイム選択肢C </summary>
    public static readonly IVFTexture ChoiceCButton = new DlTexture("d2_button_appealtime_choice_c.png");

    /// <summary>リザルト施行タップ画面のボタン </summary>
    public static readonly IVFTexture TapButton = new DlTexture("d2_button_appealtime_result_tap.png");
}
