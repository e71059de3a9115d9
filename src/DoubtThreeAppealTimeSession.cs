using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;

/// <summary>
/// This holds the state of one appeal-time round and is reached through
/// SessionManager.DoubtThreeAppealTime. The selection builder writes Balloon, Character and
/// ChoiceA–C and resets them on every Create and teardown. A button click writes Choice,
/// QuestionId, ChosenChoiceId and MaskValidFlag.
/// </summary>
public class DoubtThreeAppealTimeSession
{
    /// <summary>
    /// アニメーションを再生をしているかどうか
    /// </summary>
    public bool IsStartAnimation { get; set; }
    
    /// <summary>
    /// 訴え時間画面でのスタミナ値最大値
    /// </summary>
    public int MaxStamina { get { return 5; } }

    /// <summary>
    /// ユーザタップをできるかどうか
    /// </summary>
    public bool MaskValidFlag { get; set; }

    /// <summary>
    /// ミッション中かどうか
    /// </summary>
    public bool MissionFlag { get; set; }

    /// <summary>
    /// 守備力
    /// </summary>
    public int MotedoHurdle { get; set; }

    /// <summary>
    /// 1:通常, 2:モンスター
    /// </summary>
    public int QuestionType { get; set; }

    /// <summary>
    /// SWFファイル名
    /// </summary>
    /// <remarks>
    /// 1:通常, 2:モンスター ごとで違うファイルを参照するので
    /// デフォルト値は無し
    /// </remarks>
    public string SwfFileName { get; set; }

    /// <summary>
    /// 問題文
    /// </summary>
    public string Body { get; set; }

    /// <summary>
    /// 選択肢Aの情報
    /// </summary>
    public VFJsonDictionary ChoiceAInfo { get; set; }

    /// <summary>
    /// 選択肢Bの情報
    /// </summary>
    public VFJsonDictionary ChoiceBInfo { get; set; }

    /// <summary>
    /// 選択肢Cの情報
    /// </summary>
    public VFJsonDictionary ChoiceCInfo { get; set; }

    /// <summary>
    /// 問題ID
    /// </summary>
    public int QuestionId { get; set; }

    /// <summary>
    /// プレイヤが選択した選択肢ID
    /// </summary>
    public int ChosenChoiceId { get; set; }

    /// <summary>
    /// A,B,C
    /// </summary>
    public int Choice { get; set; }

    /// <summary>
    /// 問題文の吹き出し部
    /// </summary>
    public GameObject Balloon { get; set; }

    /// <summary>
    /// 訴え手(キャラクタ)
    /// </summary>
    public GameObject Character { get; set; }

    /// <summary>
    /// 選択肢A
    /// </summary>
    public GameObject ChoiceA { get; set; }

    /// <summary>
    /// 選択肢B
    /// </summary>
    public GameObject ChoiceB { get; set; }

    /// <summary>
    /// 選択肢C
    /// </summary>
    public GameObject ChoiceC { get; set; }

    /// <summary>
    /// 選択画面が削除されたかどうか
    /// </summary>
    public bool IsSelectionDestroy { get; set; }

    /// <summary>
    /// 失敗=1 / 成功=2 / 大成功=3
    /// </summary>
    public int SuccessType { get; set; }

    /// <summary>
    /// キャラ画像ファイル名
    /// </summary>
    public string CharaImageFileName { get; set; }

    /// <summary>
    /// コメントスワフファイル名
    /// </summary>
    public string CommentFileName { get; set; }

    /// <summary>
    /// もて土俵を取得する数
    /// </summary>
    public int ReceivedMotedo { get; set; }

    /// <summary>
    /// キャラアイコンファイル名
    /// </summary>
    public string IconFileName { get; set; }

    /// <summary>
    /// ランダムコメント文言
    /// </summary>
    public string RandomCommentBody { get; set; }

    /// <summary>
    /// ハードルをクリアしているかどうか
    /// </summary>
    public bool HurdleClearFlag { get; set; }

    /// <summary>
    /// 通常クエスチョンで大成功かどうか
    /// </summary>
    public bool IsNormalExcellent { get {
        // A monster question (QuestionType 2) never yields true here, whatever SuccessType holds.
        // Only the pair QuestionType 1 with SuccessType 2 does.
        if (this.QuestionType == 1 && this.SuccessType == 2) {
            return true;
        }
        else {
            return false;
        }
    } }

    /// <summary>
    /// もて土俵交換所によってもて土俵を増加された状態かどうか
    /// </summary>
    /// <remarks>
    /// 1=特殊交換済み
    /// </remarks>
    public int ExchangeStatus { get; set; }

    /// <summary>
    /// 守備力がフィーバー開始値になったかどうか
    /// </summary>
    public bool FeverStartFlag { get; set; }

    /// <summary>
    /// フィーバー中バナー上部のテキスト
    /// </summary>
    public string FeverText { get; set; }

    /// <summary>
    /// フィーバー終了予定日時
    /// </summary>
    public string FeverEndDate { get; set; }

    /// <summary>
    /// フィーバー中バナー領域の背景画像ファイル名
    /// </summary>
    public string FeverBackGroundFileName { get; set;}

    /// <summary>
    /// 共闘モードかどうか
    /// </summary>
    public bool MultiMode { get; set; }
}
