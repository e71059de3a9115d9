using System.Collections.Generic;

/// <summary>
/// Sequel story-map detail. OtokoFileCount is stored apart from OtokoFileDtolist, and nothing here
/// keeps the two in step.
/// </summary>
public class SequelEventStorymapDetailDto {
    public SequelEventStorymapDetailDto() {
    }

    // 続編名
    public string CurrentStoryName { get; set; }

    //グローバル管理イベントのEventId
    public int CurrentEventId{ get; set; }

    //背景画像
    public string BgMapImageFileName { get; set; }
    
    /// <summary>
    /// おとこ読みファイル数
    /// </summary>
    public int OtokoFileCount { get; set; }

    /// <summary>
    /// 続編ストーリーId
    /// </summary>
    public int EventStoryId { get; set; }

    /// <summary>
    /// おとこ読みファイルリスト
    /// </summary>
    public IList<OtokoFileDto> OtokoFileDtolist { get; set; }

    public string Rank;

    /// <summary>
    /// 早期クリア時報酬のおとこ読みファイルリスト
    /// </summary>
    public List<OtokoFileDto> EarlyClearRewardOtokoFileList { get; set; }

    /// <summary>
    /// 全クリア時報酬のおとこ読みファイルリスト
    /// </summary>
    public List<OtokoFileDto> AllClearRewardOtokoFileList { get; set; }

    /// <summary>
    /// ランクのハードル
    /// </summary>
    public IDictionary<AchievementRank, int> RankHurdle { get; set; }
}
