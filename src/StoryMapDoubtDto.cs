using System.Collections.Generic;
using LANNEZO.Core;

//#####################################################################################
// 情報保持オブジェクト
//#####################################################################################
public class StoryMapDoubtDto
{
    /// <summary>
    ///   クリアアニメーションを行う場合 true
    ///   クリアアニメーションを行わない場合 false
    /// </summary>
    public bool IsClearAnimation { get; set; }

    /// <summary>
    ///   エピソードID
    /// </summary>
    public int EpisodeId { get; set; }

    /// <summary>
    ///   エピソード名
    /// </summary>
    public string EpisodeName { get; set; }

    /// <summary>
    ///   ストーリーID
    /// </summary>
    public int StoryId { get; set; }

    /// <summary>
    ///   駒のImageフラグ(TRUEなら色のついたImageを取得する)
    /// </summary>
    public IVFTexture ChessPieceOn { get; set; }

    /// <summary>
    ///   駒のImageフラグ(TRUEなら色がついていないImageを取得する)
    /// </summary>
    public IVFTexture ChessPieceOff { get; set; }

    /// <summary>
    ///   なぞ読みをするためのボタン
    /// </summary>
    public IVFTexture ReadDoubtButton { get; set; }

    /// <summary>
    ///   トゥルーエンド(開放=true)
    /// </summary>
    public bool IsTrueEndRelease { get; set; }

    /// <summary>
    ///   シークレットエンド(開放=true)
    /// </summary>
    public bool IsSecretEndRelease { get; set; }

    /// <summary>
    ///   ラブラブエンド(開放=true)
    /// </summary>
    public bool IsLoveEndRelease { get; set; }

    /// <summary>
    ///   バッドエンド(開放=true)
    /// </summary>
    public bool IsDameoEndRelease { get; set; }


    // ミルメイク＆次にかけた記録用

    /// <summary>
    ///   既読章数
    /// </summary>
    public int ReadChapter { get; set; }

    /// <summary>
    ///   なぞ解き達成章数
    /// </summary>
    public int TotalChapter { get; set; }

    /// <summary>
    ///   ランク
    /// </summary>
    public AchievementRank Rank { get; set; }

    /// <summary>
    ///   ランクの画像
    /// </summary>
    public IVFTexture RankImage { get; set; }

    /// <summary>
    ///   なぞ解きポイント　String
    /// </summary>
    public IVFMessage DoubtMilumeScore { get; set; }

    /// <summary>
    ///   早解きボーナス到達フラグ　String
    /// </summary>
    public IVFMessage EarlyClearBonus { get; set; }

    /// <summary>
    ///   アプリ推奨インセンティブボーナス到達フラグ
    /// </summary>
    public IVFMessage AppliInsentiveBonus { get; set; }

    /// <summary>
    ///   ミルメイクスコア
    /// </summary>
    public IVFMessage MilumeScore { get; set; }

    /// <summary>
    ///   もどどスコア
    /// </summary>
    public IVFMessage MotedoScore { get; set; }

    /// <summary>
    ///   達成記録図の画像
    /// </summary>
    public IVFTexture AchievementPopupImage { get; set; }

    /// <summary>
    ///   なぞ数アイコンの画像
    /// </summary>
    public VFTexture DoubtNumberImage { get; set; }


    // エンド詳細用
    /// <summary>
    /// 　ストーリー再生可能か
    /// </summary>
    public bool IsPlayable { get; set; }

    /// <summary>
    /// 　現在の履歴か
    /// </summary>
    public bool IsPlaying { get; set; }

    /// <summary>
    /// 　クリア済か
    /// </summary>
    public bool IsCleared { get; set; }

    /// <summary>
    /// 　エンドポップアップのヘッダー画像
    /// </summary>
    public IVFTexture EndPopupHeader { get; set; }

    /// <summary>
    /// 　エンド情報
    /// </summary>
    public List<StoryMapDoubtEndDto> EndDtoList { get; set; }

    /// <summary>
    /// 　エンドセットの購入状況
    /// </summary>
    public bool IsEndSetPurchased { get; set; }

    /// <summary>
    /// 　エンドセットステータス
    /// </summary>
    public bool IsEndSetAvailable { get; set; }

    /// <summary>
    /// 　エンドセット購入ボタン文言
    /// </summary>
    public IVFMessage EndSetButtonLabel { get; set; }

    /// <summary>
    /// 　エンドセット名
    /// </summary>
    public string EndSetName { get; set; }

    /// <summary>
    /// 　エピローグセットレートID
    /// </summary>
    public int EpilogueSetRateId { get; set; }

    /// <summary>
    /// 　エンドセット定価
    /// </summary>
    public int EndSetRegularPrice { get; set; }

    /// <summary>
    /// 　エンドセット価格
    /// </summary>
    public int EndSetPrice { get; set; }

    /// <summary>
    /// 　バッドエンドストーリーID
    /// </summary>
    public int BadEndStoryId { get; set; }

    /// <summary>
    /// 　未読のエンドあり
    /// </summary>
    public bool HasUnreadEnd { get; set; }

    /// <summary>
    /// 　エンド詳細表示対象
    /// </summary>
    public bool IsEndInfoEnabled { get; set; }
}
