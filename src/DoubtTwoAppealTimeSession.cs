using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Doubt2アピールタイムセッションクラス
/// </summary>
public class DoubtTwoAppealTimeSession
{
    /// <summary>    スタミナの最大値    </summary>
    public int MaxStamina
    {
        // Fixed at 5 with no setter, so the stamina limit is the same for every session and cannot
        // be changed from outside.
        get { return 5; }
    }

    /// <summary>    演出開始フラグ    </summary>
    public bool IsStartAnimation { get; set; }

    /// <summary>    Canvas有効フラグ    </summary>
    public bool MaskValidFlag { get; set; }

    /// <summary>    スタンプミッションフラグ    </summary>
    public bool MissionFlag { get; set; }

    /// <summary>    Motedoゲージ    </summary>
    public int MotedoHurdle { get; set; }

    /// <summary>    質問の種類　0:再評価の権利の宝箱 1:通常    </summary>
    public int QuestionType { get; set; }

    /// <summary>Todayファイル用SWFファイル名 </summary>
    public string SwfFileName { get; set; }

    /// <summary>Todayファイル用SWF吹き出し </summary>
    public string Body { get; set; }

    /// <summary>選択肢A関連の情報を保持 </summary>
    public VFJsonDictionary ChoiceAInfo { get; set; }

    /// <summary>選択肢B関連の情報を保持 </summary>
    public VFJsonDictionary ChoiceBInfo { get; set; }

    /// <summary>選択肢C関連の情報を保持 </summary>
    public VFJsonDictionary ChoiceCInfo { get; set; }

    /// <summary>    現在の質問のID    </summary>
    public int QuestionId { get; set; }

    /// <summary>    選択した選択肢のID    </summary>
    public int ChosenChoiceId { get; set; }

    /// <summary>    選択した選択肢    </summary>
    public int Choice { get; set; }

    /// <summary>    質問ウィンドゥー    </summary>
    public GameObject Balloon { get; set; }

    /// <summary>    対象のキャラ    </summary>
    public GameObject Character { get; set; }

    /// <summary>    選択肢A    </summary>
    public GameObject ChoiceA { get; set; }

    /// <summary>    選択肢B    </summary>
    public GameObject ChoiceB { get; set; }

    /// <summary>    選択肢C    </summary>
    public GameObject ChoiceC { get; set; }

    /// <summary>    リザルトパネル削除フラグ    </summary>
    public bool IsSelectionDestroy { get; set; }

    /// <summary>    アピールタイム結果（2:成功,1:惜しい,0:失敗）    </summary>
    public int SuccessType { get; set; }

    /// <summary>    画像url    </summary>
    public string CharaImageFileName { get; set; }

    /// <summary>    コメントurl    </summary>
    public string CommentFileName { get; set; }

    /// <summary>    媚度スコア獲得量    </summary>
    public int ReceivedMotedo { get; set; }

    /// <summary>    ドゥビトゥナアイコンurl    </summary>
    public string IconFileName { get; set; }

    /// <summary>    ドゥビトゥナコメント    </summary>
    public string RandomCommentBody { get; set; }

    /// <summary>    ハードル越えたか    </summary>
    public bool HurdleClearFlag { get; set; }

    /// <summary>    Normalモードで成功    </summary>
    public bool IsNormalExcellent
    {
        // Only a normal question (type 1) that ends with SuccessType 2 counts as excellent. A type
        // 0 question always gives false, whatever SuccessType holds, and so does any other type
        // value.
        get { return QuestionType == 1 ? SuccessType == 2 : false; }
    }

    /// <summary>    スタンプ交換可否フラグ 0:不可 1:可能    </summary>
    public int ExchangeStatus { get; set; }

    /// <summary>    フィーバー開始フラグ 0:なし 1:あり　　    </summary>
    public bool FeverStartFlag { get; set; }

    /// <summary>    フィーバーサブテキスト    </summary>
    public string FeverText { get; set; }

    /// <summary>    フィーバー時間    </summary>
    public string FeverEndDate { get; set; }

    /// <summary>    フィーバー背景ファイル名    </summary>
    public string FeverBackGroundFileName { get; set; }

    public bool MultiMode { get; set; }
}
