using System.Collections.Generic;

using LANNEZO.Core;

/**
 * GetEventAppealInfoWebApiのレスポンスDtoクラスです。
 */
 public class GetEventAppealInfoDto 
{
    /**
     * $スワイプFlG
     */ 
    public bool EventMissionFlagFromWeb { get; set; }

    /**
     *$足切り温度
     */
    public int EventMotedoHurdleFromWeb { get; set; }

    /**
     * $問題パターン
     */ 
    public int EventQuestionTypeFromWeb { get; set; }

    /**
     * $SWFファイル名
     */ 
    public string EventSwfFileNameFromWeb { get; set; }

    /**
     * ＄イベント本文
     */ 
    public string EventBodyFromWeb { get; set; }

    /**
     * ＄正解したら出る選択肢情報
     */ 
    public VFJsonArray EventChoicesInfoFromWeb { get; set; }
    
    /**
     * $ジャンルファイル名
     */ 
    public string EventGenreFileNameFromWeb { get; set; }

    /**
     * $チュートリアルが出るか
     */ 
    public bool TutorialFlagFromWeb { get; set; }

    /**
     * $パンフレットリスト
     */ 
    public List<EventAppealTimeItemDto> EventItemsInfoFromWeb { get; set; }

    /**
     * $フィーバー状態
     */ 
    public EventAppealTimeHelper.EventFeverRate ItemFeverRate { get; set; }
    /**
     * $フィーバー残り時間(sec) 
     */
    public int ItemFeverLeftTime { get; set; }
    /**
     * $フィーバー倍率
     */
    public string EventEntryFeverRate { get; set; }
    /**
     * $応援数上限コメント
     */
    public string EventEntryFeverLimitComment { get; set; }
    /**
     * $フィーバー可能
     */
    public bool IsEventEntryFever { get; set; }
}
