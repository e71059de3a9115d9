using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ストーリーマップでの汎用情報管理セッションクラス。
/// ストーリーマップの情報を扱う時はこのセッションを使用して下さい。
/// </summary>
public class StoryMapSession
{
    /// <summary>
    /// 選択された画面
    /// </summary>
    public StoryMapTab Tab { get; set; }
    
    /// <summary>
    /// 一時的な Tab状態
    /// </summary>
    public SeasonId? SeasonId { get; set; }
    
    /// <summary>
    /// Nullable, so "no episode" stays distinct from id 0.
    /// </summary>
    public int? EpisodeId { get; set; }
    
    /// <summary>
    /// 共通情報DTO
    /// </summary>
    public StoryMapCommonDto CommonDto { get; set; }

    /// <summary>
    /// 恋パート解放ポップアップ表示したかどうか
    /// </summary>
    public bool IsDisplayLovePartReleasePopup { get; set; }

    /// <summary>
    /// 本心							（タブにぶら下がる情報）
    /// </summary>
    public IList<StoryMapDoubtDto> DoubtDtoList { get; set; }
    
    public int PurchaseEpilogueSetRateId { get; set; }
    
    /// <summary>
    /// エンドポップアップを表示したか
    /// </summary>
    public bool IsDisplayEndPopup { get; set; }
    
    /// <summary>
    /// クリアアニメを実行したか
    /// </summary>
    public bool IsClearAnimationPlayed { get; set; }
    
    /// <summary>
    /// 周回プレイ警告メッセージ
    /// </summary>
    public string RoundPlayWarningMessage { get; set; }


    #region 恋パート(タブにぶら下がる情報)

    /// <summary>
    /// 恋パート							（タブにぶら下がる情報）
    /// </summary>
    public IList<StoryMapLoveEpisodeTypeDto> LoveEpisodeTypeDtoList { get; set; }

    /// <summary>
    /// 恋パート							（タブにぶら下がる情報）
    /// </summary>
    public IList<StoryMapLoveEpisodeDto> LoveEpisodeDtoData { get; set; }

    public int LoveSummaryEpisodeIndex { get; set; }
    #endregion

    /// <summary>
    /// 「イベントエピソードタイプID」
    /// </summary>
    public int EpisodeTypeId{ get; set; }


    /// <summary>
    /// アルバムのエピソードID
    /// </summary>
    public int AlbumEpisodeId { get; set; }


    /// <summary>
    /// StorymapNowPlace
    /// </summary>
    public StorymapNowPlace NowPlace { get; set; }


    /// <summary>
    /// FreePlayEnd
    /// </summary>
    public bool FreePlayEnd { get; set; }

    #region イベント(タブにぶら下がる情報)

    /// <summary>
    /// イベント							（タブにぶら下がる情報）
    /// </summary>
    public StoryMapEventTabDto EventTab { get; set; }

    #endregion

    #region SequelPart
    // シーケルパート情報
    /// <summary>
    /// シークエルパート
    /// </summary>
    public IList<StoryMapSequelDto> SequelDtoList { get; set; }

    /// <summary>
    /// シークエルの現在のエピソード
    /// </summary>
    public int CurrentSequelEventId { get; set; }

    /// <summary>
    /// イベント導線ポップアップを表示したフラグ
    /// </summary>
    public bool EventEntryStatus { get; set; }

    /// <summary>
    /// 導線イベント遷移したフラグ
    /// </summary>
    public bool EntryExecuteFlag { get; set; }


    /// <summary>
    /// アセットバンドル情報
    /// </summary>
    public List<IVFTexture> TextureList { get; set; }

    public IList<IncentiveCampaignDto> PopularDtoList { get; set; }

    #endregion

    //イベント挟み
    /// <summary>
    /// IsFromDoubtTwoEntryPopup
    /// </summary>
    public bool IsFromDoubtTwoEntryPopup { get; set; }

    //本心パートクリアアニメーションのフラグ
    public bool DoubtPartClearAnimationFlag
    {
        get;
        set;
    }
}
