using System.Collections.Generic;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// イベントアピールタイム情報をセッションから取り回すクラス
/// </summary>
public class EventAppealTimeSession
{
    /// <summary>
    /// アピールアイテム情報
    /// </summary>
    public List<EventAppealTimeItemDto> EventItemInfo;

    /// <summary>
    /// イベント開始アニメーションフラグ
    /// </summary>
    public bool IsEventStartAnimation {get;set;}

    /// <summary>
    /// 最大スタミナ
    /// </summary>
    public int EventMaxStamina
    {
        get
        {
            // The maximum is a constant 5 and the property has no setter, so every caller sees the
            // same value.
            const int MAX_STAMINA = 5;

            return MAX_STAMINA;
        }
    }

    /// <summary>
    /// サーバー返信を待つ間時間経過させるためのマスクの表示フラグ
    /// </summary>
    public bool EventMaskValidFlag { get; set; }

    /// <summary>
    /// ミッション選択フラグ
    /// </summary>
    public bool EventMissionFlag { get; set; }

    /// <summary>
    /// チュートリアル選択フラグ
    /// </summary>
    public bool TutorialFlag { get; set; }

    /// <summary>
    /// チュートリアル時の結果画面フラグ
    /// </summary>
    public bool TutorialResultFlag { get; set; }

    /// <summary>
    /// チュートリアルで発生したモテ度の上昇値を記録するためのプロパティ
    /// </summary>
    public int EventMotedoHurdle { get; set; }

    /// <summary>
    /// イベントアピールタイム質問の種類。0:質問スキップ、1:通常イベント、2:別軸イベント
    /// </summary>
    public int EventQuestionType { get; set; }

    /// <summary>
    /// 選択対象のアニメーションに用いるswfファイル名
    /// </summary>
    public string EventSwfFileName { get; set; }

    /// <summary>
    /// 質問文
    /// </summary>
    public string EventBody { get; set; }

    /// <summary>
    /// 吹き出しの背景変更用落下構成ファイル名
    /// </summary>
    public string EventGenreFileName { get; set; }

    /// <summary>
    /// 選択肢A
    /// </summary>
    public VFJsonDictionary EventChoiceAInfo { get; set; }

    /// <summary>
    /// 選択肢B
    /// </summary>
    public VFJsonDictionary EventChoiceBInfo { get; set; }

    /// <summary>
    /// 選択肢C
    /// </summary>
    public VFJsonDictionary EventChoiceCInfo { get; set; }

    /// <summary>
    /// 選択肢D
    /// </summary>
    public VFJsonDictionary EventChoiceDInfo { get; set; }

    /// <summary>
    /// ログ取得API「cause種別ログ集計」呼び出し時に記録するための質問ID
    /// </summary>
    public int EventQuestionId { get; set; }

    /// <summary>
    /// ログ取得API「cause種別ログ集計」呼び出し時に記録するための選択肢ID
    /// </summary>
    public int EventChosenChoiceId { get; set; }

    /// <summary>
    /// 前回使用したアピールアイテムの情報を格納するリスト
    /// </summary>
    public List<int> EventUsedItemIdList {get; set;}

    /// <summary>
    /// ユーザー回答結果API呼び出し時に記録するための質問ID
    /// </summary>
    public int EventQuestionIdForDeleteQuestion {get; set;}

    /// <summary>
    /// ユーザー回答結果API呼び出し時に記録するための選択肢
    /// </summary>
    public int EventChoice { get; set; }

    /// <summary>
    /// 質問の文章の吹き出しを記録する
    /// </summary>
    public GameObject EventBalloon { get; set; }

    /// <summary>
    /// 選択対象の記録する
    /// </summary>
    public GameObject EventCharacter { get; set; }

    /// <summary>
    /// 選択肢AのGameObjectを記録する
    /// </summary>
    public GameObject EventChoiceA { get; set; }

    /// <summary>
    /// 選択肢BのGameObjectを記録する
    /// </summary>
    public GameObject EventChoiceB { get; set; }

    /// <summary>
    /// 選択肢CのGameObjectを記録する
    /// </summary>
    public GameObject EventChoiceC { get; set; }

    /// <summary>
    /// 選択肢DのGameObjectを記録する
    /// </summary>
    public GameObject EventChoiceD { get; set; }

    /// <summary>
    /// 質問画面を削除するかどうかのフラグ
    /// </summary>
    public bool IsEventSelectionDestroy { get; set; }

    /// <summary>
    /// 目安箱取得結果成否種別
    /// </summary>
    public int EventSuccessType { get; set; }

    /// <summary>
    /// 目安箱取得結果キャラクター画像ファイル名
    /// </summary>
    public string EventCharaImageFileName { get; set; }

    /// <summary>
    /// 目安箱取得結果コメントセリフファイル名
    /// </summary>
    public string EventCommentFileName { get; set; }

    /// <summary>
    /// 目安箱取得結果もてどコイン
    /// </summary>
    public int EventReceivedMotedo { get; set; }

    /// <summary>
    /// 目安箱取得結果アイテムアイコン画像ファイル名
    /// </summary>
    public string EventIconFileName { get; set; }
    
    /// <summary>
    /// 目安箱取得結果コメント本文
    /// </summary>
    public string EventRandomCommentBody { get; set; }

    /// <summary>
    /// 目安箱取得結果ハードル達成フラグ
    /// </summary>
    public bool EventHurdleClearFlag { get; set; }

    /// <summary>
    /// 順位
    /// </summary>
    public int EventRanking { get; set; }

    /// <summary>
    /// 通常圏内・圏外どちらのケースかを判定するためのプロパティ
    /// </summary>
    public bool IsEventNormalExcellent
    {
        get
        {
            // True only for a normal question (type 1) whose success type is 2. Every other
            // pairing gives false, for example type 2 with success type 2, or type 1 with success
            // type 1.
            if (this.EventQuestionType == 1
                && this.EventSuccessType == 2)
            {
                return true;
            }

            return false;
        }

    }

	/// <summary>
    /// 目安箱トップ画面のFEVERによるもてどコイン増倍率を保持するプロパティ
	/// </summary>
    public EventAppealTimeHelper.EventFeverRate ItemFeverRateTop {get;set;}

	/// <summary>
    /// 目安箱result画面のFEVERによるもてどコイン増倍率を保持するプロパティ
	/// </summary>
    public EventAppealTimeHelper.EventFeverRate ItemFeverRateResult {get;set;}

    /// <summary>
    /// 目安箱トップ画面のFEVERによるもてどコイン増倍率の残り時間
    /// </summary>
    public int ItemFeverLeftTopTime{get;set;}

    /// <summary>
    /// 目安箱result画面のFEVERによるもてどコイン増倍率の残り時間
    /// </summary>
    public int ItemFeverLeftResultTime{get;set;}

    /// <summary>
    /// 目安箱の現在順位が表示される状態かどうか
    /// </summary>
    public bool IsDisplayEventRank{get;set;}

	/// <summary>
	/// 目安箱取得アイテム交換状態のAPIの返り値を保持するフィールド
	/// </summary>
    public int EventExchangeStatus{get;set;}
    
    /// <summary>
	/// FEVERタイムが開始されているかどうか
	/// </summary>
	public bool EventFeverStartFlag{get;set;}
    
    /// <summary>
	/// FEVERが開始されいてる場合のFEVER中テキスト
	/// </summary>
	public string EventFeverText{get;set;}
    
    /// <summary>
	/// FEVERの終了予定日時
	/// </summary>
	public string EventFeverEndDate{get;set;}
	
    /// <summary>
	/// FEVERの背景画像ファイル名
	/// </summary>
	public string EventFeverBackGroundFileName{get;set;}

	/// <summary>
    /// 目安箱からエントリーor大逆転のシーンに飛んだ際FEVERが開始されているかどうか
	/// </summary>
	public bool EventEntryFeverStartFlag{get;set;}
}
