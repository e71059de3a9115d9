using System;

using LANNEZO.Core;

/**
 * GetResultOfEventAppealInfoWebApiのレスポンスDtoクラスです。
 */
public class GetResultOfEventAppealDto 
{
    /**
     * $スワイプFlG
     */
    public bool EventMissionFlagFromWeb { get; set; }

    /**
     * $結果表示タイプ
     */ 
    public int EventSuccessTypeFromWeb { get; set; }

    /**
     * $結果表示立ち絵
     */ 
    public String EventCharaImageFileNameFromWeb { get; set; }

    /**
     * $結果表示コメント
     */ 
    public String EventCommentFileNameFromWeb { get; set; }

    /**
     * $温度結果
     */ 
    public int EventReceivedMotedoFromWeb { get; set; }

    /**
     * $名称選択肢情報SWFファイル名
     */ 
    public String EventIconFileNameFromWeb { get; set; }

    /**
     * $結果ランダムコメントファイル名
     */ 
    public String EventRandomCommentBodyFromWeb { get; set; }

    /**
     * $足切りを超えたか
     */ 
    public bool EventHurdleClearFlagFromWeb { get; set; }

    /**
     * $順位
     */ 
    public int EventRankingFromWeb { get; set; }

    /**
     * $イベントランキングを表示するフラグ
     */
    public bool IsDisplayEventRank { get; set; }

    /**
     * $フィーバー状態
     */
    public EventAppealTimeHelper.EventFeverRate ItemFeverRate { get; set; }
    /**
     * $フィーバー残り時間(sec) 
     */
    public int ItemFeverLeftTime { get; set; }
}
