using System.Collections.Generic;
 
/// <summary>
/// Session state of this screen.
/// </summary>
public class DoubtThreeStoryMapSession
{
    /// <summary>
    /// 読み込み時のタブ
    /// </summary>
    public StoryMapTab Tab { get; set; }

    /// <summary>
    /// メニューから戻る時用のシーズンID
    /// </summary>
    public SeasonId? SeasonId { get; set; }

    /// <summary>
    /// リザルトへ飛ぶ時用のEpisodeID
    /// </summary>
    public int? EpisodeId { get; set; }

    /// <summary>
    /// 共通の結果
    /// </summary>
    public StoryMapCommonDto CommonDto { get; set; }

    /// <summary>
    /// 上映会の結果
    /// </summary>
    public IList<StoryMapDoubtDto> DoubtDtoList { get; set; }

    /// <summary>
    /// 購入可能なエピローグセットID
    /// </summary>
    public int PurchaseEpilogueSetRateId { get; set; }

    /// <summary>
    /// エンドポップアップ表示フラグ
    /// </summary>
    public bool IsDisplayEndPopup { get; set; }

    /// <summary>
    /// クリアアニメーション再生済みフラグ
    /// </summary>
    public bool IsClearAnimationPlayed { get; set; }

    /// <summary>
    /// 周回警告表示
    /// </summary>
    public string RoundPlayWarningMessage { get; set; }

    /// <summary>
    /// エピソードタイプID
    /// </summary>
    public int EpisodeTypeId { get; set; }
    /// <summary>
    /// ストーリーマップイベントタブ用Dto
    /// </summary>
    public StoryMapEventTabDto EventTab { get; set; }
}
