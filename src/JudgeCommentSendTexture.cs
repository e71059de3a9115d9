using LANNEZO.Core;

public class JudgeCommentSendTexture
{
    /// <summary>
    /// 評論投稿画面背景
    /// </summary>
    public static readonly IVFTexture JudgeCommentSendBackground = new DlTexture("bg_judge_comment.png");

    /// <summary>
    /// プロフィール設定ボタンの文言「プロフィール設定」
    /// </summary>
    public static readonly IVFTexture JudgeDefineProfileButton = new DlTexture("button_judge_comment_profile_setting.png");

    /// <summary>
    /// プロフィール変更ボタン の文言「プロフィール変更」
    /// </summary>
    public static readonly IVFTexture JudgeChangeProfileButton = new DlTexture("button_judge_comment_profile_change.png");

    /// <summary>
    /// プロフィールを「設定」した後の背景
    /// </summary>
    public static readonly IVFTexture BackgroundJudgeDefineProfile = new DlTexture("object_judge_comment_profile_base.png");

    /// <summary>
    /// 評論投稿タブ on
    /// </summary>
    public static readonly IVFTexture JudgeCommentSendTabSelected = new DlTexture("button_judge_comment_tab_send_on.png");

    /// <summary>
    /// 評論投稿タブ off
    /// </summary>
    public static readonly IVFTexture JudgeCommentSendTabNotSelect = new DlTexture("button_judge_comment_tab_send_off.png");

    /// <summary>
    /// 評論確認タブ on
    /// </summary>
    public static readonly IVFTexture JudgeCommentConfirmTabSelected = new DlTexture("button_judge_comment_tab_confirm_on.png");

    /// <summary>
    /// 評論確認タブ off
    /// </summary>
    public static readonly IVFTexture JudgeCommentConfirmTabNotSelect = new DlTexture("button_judge_comment_tab_confirm_off.png");

    /// <summary>
    /// 評論投稿画面の土台
    /// </summary>
    public static readonly IVFTexture JudgeCommentSendBody = new DlTexture("object_judge_comment_send_body.png");

    /// <summary>
    /// 画面上部ロゴ
    /// </summary>
    public static readonly IVFTexture JudgeCommentLogo = new DlTexture("bar_judge_comment_send_popup.png");

    /// <summary>
    /// 評論投稿確認画面の土台
    /// </summary>
    public static readonly IVFTexture JudgeCommentConfirmBody = new DlTexture("object_judge_comment_confirm_body.png");

    /// <summary>
    /// まだ評論を投稿しておらず、その時表示する画像
    /// </summary>
    public static readonly IVFTexture JudgeCommentNotSendIcon = new DlTexture("object_judge_status_balloon_doubtyna.png");

    /// <summary>
    /// 投稿ボタン off
    /// </summary>
    public static readonly IVFTexture JudgeCommentSendButton = new DlTexture("button_judge_comment_send.png");

    /// <summary>
    /// 投稿ボタン 使用期限が終了している時のボタン
    /// </summary>
    public static readonly IVFTexture JudgeCommentSendButtonNotUse = new DlTexture("button_judge_comment_close.png");

    /// <summary>
    /// 評論確認画面のボタン on
    /// </summary>
    public static readonly IVFTexture JudgeCommentConfirmButtonOn = new DlTexture("button_judge_comment_confirm_on.png");

    /// <summary>
    /// 評論確認画面のボタン off
    /// </summary>
    public static readonly IVFTexture JudgeCommentConfirmButtonOff = new DlTexture("button_judge_comment_confirm_off.png");

    /// <summary>
    /// 評論書き換え画面遷移ボタン
    /// </summary>
    public static readonly IVFTexture JudgeCommentRewriteButton = new DlTexture("button_judge_comment_edit.png");

    /// <summary>
    /// 評論確認画面から遷移するポップアップ 背景
    /// </summary>
    public static readonly IVFTexture JudgeCommentConfirmPopUpBackground = new DlTexture("bg_judge_comment_confirm_popup.png");

    /// <summary>
    /// 評論投稿確認画面でのポップアップ 背景
    /// </summary>
    public static readonly IVFTexture JudgeCommentSendPopupBackground = new DlTexture("bg_judge_common_popup.png");

    /// <summary>
    /// 投稿確認画面でのポップアップ 土台
    /// </summary>
    public static readonly IVFTexture JudgeCommentSendPopUpBody = new DlTexture("object_judge_comment_send_popup_base.png");

    /// <summary>
    /// 評論投稿画面でのアクセスボタンA 押せます
    /// </summary>
    public static readonly IVFTexture ApproachButtonA = new DlTexture("button_judge_comment_send_approach_a_on.png");

    /// <summary>
    /// 評論投稿画面でのアクセスボタンB 押せます
    /// </summary>
    public static readonly IVFTexture ApproachButtonB = new DlTexture("button_judge_comment_send_approach_b_on.png");

    /// <summary>
    /// 評論投稿画面でのアクセスボタンC 押せます
    /// </summary>
    public static readonly IVFTexture ApproachButtonC = new DlTexture("button_judge_comment_send_approach_c_on.png");

    /// <summary>
    /// 評論投稿画面でのアクセスボタンD 押せます
    /// </summary>
    public static readonly IVFTexture ApproachButtonD = new DlTexture("button_judge_comment_send_approach_d_on.png");

    /// <summary>
    /// 評論投稿画面でのアクセスボタンA 押せません
    /// </summary>
    public static readonly IVFTexture NotApproachButtonA = new DlTexture("button_judge_comment_send_approach_a_off.png");

    /// <summary>
    /// 評論投稿画面でのアクセスボタンB 押せません
    /// </summary>
    public static readonly IVFTexture NotApproachButtonB = new DlTexture("button_judge_comment_send_approach_b_off.png");

    /// <summary>
    /// 評論投稿画面でのアクセスボタンC 押せません
    /// </summary>
    public static readonly IVFTexture NotApproachButtonC = new DlTexture("button_judge_comment_send_approach_c_off.png");

    /// <summary>
    /// 評論投稿画面でのアクセスボタンD 押せません
    /// </summary>
    public static readonly IVFTexture NotApproachButtonD = new DlTexture("button_judge_comment_send_approach_d_off.png");

    /// <summary>
    /// 評論入力欄
    /// </summary>
    public static readonly IVFTexture CommentInputArea = new DlTexture("bg_comment_input.jpg");

    /// <summary>
    /// 評論確認画面ポップアップ背景
    /// </summary>
    public static readonly IVFTexture CommentConfirmBackground = new DlTexture("bg_judge_comment_confirm_popup.png");

    /// <summary>
    /// 評論確認画面のnewバー
    /// </summary>
    public static readonly IVFTexture NewCommentBar = new DlTexture("bar_judge_comment_new.png");

    /// <summary>
    /// 評論確認画面のBeforeバー
    /// </summary>
    public static readonly IVFTexture BeforeCommentBar = new DlTexture("bar_judge_comment_before.png");

    /// <summary>
    /// profile設定のポップアップの「背景」
    /// </summary>
    public static readonly IVFTexture ProfilePopUpBackground = new DlTexture("bg_judge_profile_popup_setting.png");

    /// <summary>
    /// profile設定のポップアップの「profile確定画面の背景」
    /// </summary>
    public static readonly IVFTexture ProfileFinishPopUpBackground = new DlTexture("bg_judge_profile_popup_confirm.png");

    /// <summary>
    /// profile設定のポップアップの「決定ボタン」
    /// </summary>
    public static readonly IVFTexture SettingButtonOn = new DlTexture("button_judge_profile_set_on.png");

    /// <summary>
    /// profile設定のポップアップの「決定ボタンの押せない時の表示」
    /// </summary>
    public static readonly IVFTexture SettingButtonOff = new DlTexture("button_judge_profile_set_off.png");

    /// <summary>
    /// 土台
    /// </summary>
    public static readonly IVFTexture ScrollBackground = new DlTexture("object_judge_profile_value_base.png");

    /// <summary>
    /// 三角形
    /// </summary>
    public static readonly IVFTexture EditPullDown = new DlTexture("button_judge_profile_pulldown.png");

    /// <summary>
    /// ポップアップ未入力の時にでるテキスト
    /// </summary>
    public static readonly IVFTexture ProfilePopUpTextBlank = new DlTexture("object_judge_profile_popup_text_blank.png");

    /// <summary>
    /// ポップアップ変更しようした時にでるテキスト
    /// </summary>
    public static readonly IVFTexture ProfilePopUpTextChange = new DlTexture("object_judge_profile_popup_text_change.png");
}
