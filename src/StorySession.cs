using System.Collections.Generic;
using ScriptEngine;
using LANNEZO.Core;

/// <summary>
/// Mutable per-story session data. Nothing here is validated. StoryScene reads
/// LoveMeterDisplayFlag, LoveScore and the forward flags, and the history viewer reads
/// StoryScenarioScriptFileName.
/// </summary>
public class StorySession
{
    /// <summary>
    /// Created once with the session and never replaced, because LovePartEndInfo has no setter.
    /// Callers change its contents.
    /// </summary>
    private IDictionary<int, IVFTexture> _LovePartEndInfo = new Dictionary<int, IVFTexture>();

    /*** プロパティ ***/
    /// <summary>
    /// シーズンID
    /// </summary>
    public SeasonId SeasonId { get; set; }
    /// <summary>
    /// エピソードタイプID
    /// </summary>
    public int EpisodeTypeId { get; set; }
    /// <summary>
    /// エピソードID
    /// </summary>
    public int EpisodeId { get; set; }
    /// <summary>
    /// エピソード名
    /// </summary>
    public string EpisodeName { get; set; }
    /// <summary>
    /// チャプターID
    /// </summary>
    public int ChapterId { get; set; }
    /// <summary>
    /// チャプター名
    /// </summary>
    public string ChapterName { get; set; }
    /// <summary>
    /// ストーリーID
    /// </summary>
    public int StoryId { get; set; }
    /// <summary>
    /// ストーリータイプID
    /// </summary>
    public int StoryTypeId { get; set; }
    /// <summary>
    /// ストーリータイプ名
    /// </summary>
    public string StoryTypeName { get; set; }
    /// <summary>
    /// シナリオスクリプトファイル名
    /// </summary>
    public string StoryScenarioScriptFileName { get; set; }
    /// <summary>
    /// SNSスクリプトファイル名
    /// </summary>
    public string StorySnsScriptFileName { get; set; }
    /// <summary>
    /// チャットスクリプトファイル名
    /// </summary>
    public string StoryChatScriptFileName { get; set; }
    /// <summary>
    /// グループチャットスクリプトファイル名
    /// </summary>
    public string GroupChatScriptFileName { get; set; }
    /// <summary>
    /// 共通グループチャットスクリプトファイル名
    /// </summary>
    public string CommonGroupChatScriptFileName { get; set; }
    /// <summary>
    /// 証拠品スクリプトファイル名
    /// </summary>
    public string StoryEvidenceScriptFileName { get; set; }
    /// <summary>
    /// メモスクリプトファイル名
    /// </summary>
    public string StoryMemoScriptFileName { get; set; }
    /// <summary>
    /// キャラ選択肢スクリプトファイル名
    /// </summary>
    public string StorySelectionCharaScriptFileName { get; set; }
    /// <summary>
    /// イベント用キャラ選択肢スクリプトファイル名
    /// </summary>
    public string EventStorySelectionCharaFileName { get; set; }
    //余韻怪文書シリーズで使用する
	/// <summary>
	/// オールルートクリア後ストーリー読了フラグ
	/// </summary>
    public bool IsEventAllRouteClearStoryRead { get; set; }
    /// <summary>
    /// ストーリー挿入機能フラグ
    /// </summary>
    public bool IsPromotionStoryRead { get; set; }
    public bool IsPromotionStoryEnd { get; set; }
    /// <summary>
    /// ＩＦ選択肢スクリプトファイル名
    /// </summary>
    public string StorySelectionScriptFileName { get; set; }
    /// <summary>
    /// エピソードクリアフラグ
    /// </summary>
    public bool EpisodeClearFlag { get; set; }
    /// <summary>
    /// エピローグクリアフラグ
    /// </summary>
    public bool EpilogueClearFlag { get; set; }
    /// <summary>
    /// プレイ可能フラグ
    /// </summary>
    public bool PlayableFlag { get; set; }
    /// <summary>
    /// チケット使用必須フラグ
    /// </summary>
    public bool TicketNeedFlag { get; set; }
    /// <summary>
    /// チケット使用済みフラグ
    /// </summary>
    public bool TicketUseFlag { get; set; }
    /// <summary>
    /// チケット使用ポップアップ表示文言
    /// </summary>
    public string TicketUsePopUpDisplayText { get; set; }
    /// <summary>
    /// 愛情度表示フラグ
    /// </summary>
    public bool LoveMeterDisplayFlag { get; set; }
    /// <summary>
    /// 愛情度
    /// </summary>
    public int LoveScore { get; set; }
    /// <summary>
    /// 余韻パート モテ度ゲージのスコア
    /// </summary>
    public int HurdleMotedoScore { get; set; }
    public int HurdleEventMotedoScore { get; set; }
    /// <summary>
    /// インジケーター表示フラグ
    /// </summary>
    public bool IsShowIndicator { get; set; }
    /// <summary>
    /// 初登場時フラグ
    /// </summary>
    public bool IsFirstChapter { get; set; }
    /// <summary>
    /// 初回プレイフラグ
    /// </summary>
    public bool IsFirstPlay { get; set; }
    /// <summary>
    /// エピローグ解放条件OKフラグ
    /// </summary>
    public EndInfoDto ReleaseEpilogueHurdle { get; set; }
    /// <summary>
    /// エンド情報閲覧可否フラグ
    /// </summary>
    public bool IsEndInfoEnabled { get; set;}
    /// <summary>
    /// 余韻パート ヒロインルート戻りエンド情報リスト
    /// </summary>
    public IDictionary<int, IVFTexture> LovePartEndInfo
    {
        // Always returns the same dictionary instance, so entries stay until someone removes them.
        get { return _LovePartEndInfo; }
    }
    /// <summary>
    /// 疑惑パート エピローグ解放党獲得モデル情報
    /// </summary>
    public DoubtPartMilumeInfoDto DoubtPartMilumeInfo { get; set; }
    /// <summary>
    /// 疑惑パート エピローグ解放党モテ度情報
    /// </summary>
    public EndInfoMotedoDto DoubtPartMotedoInfo { get; set; }
    /// <summary>
    /// 適用ID
    /// </summary>
    public int ItemUseCampaignId { get; set; }
    /// <summary>
    /// チケット使用ポップアップ背景画像ファイル名
    /// </summary>
    public string TicketUsePopupBgImageFileName { get; set; }
    /// <summary>
    /// チケット使用ポップアップアイコンファイル名
    /// </summary>
    public string TicketUsePopupIconFileName { get; set; }
    public List<IVFTexture> TextureList { get; set; }
    /// <summary>
    /// チケット使用ポップアップ文言
    /// </summary>
    public string TicketUsePopupCaption { get; set; }
    /// <summary>
    /// 特典獲得ポップアップモデルリストオブジェクト
    /// </summary>
    public IList<IBenefitGetPopup> BenefitGetPopupList { get; set; }
    /// <summary>
	/// イベント選択
	/// </summary>
	public IList<EventFileNameDto> EventFileList { get; set; }
    public EventStorySelectionCharaDto EventCharaSelectDto { get; set; }
    public IList<EventStorySelectionCharaInfoDto> EventCharaInfoList { get; set; }
    /// <summary>
    /// イベント入り切り替えフラグ
    /// </summary>
    public bool IsDisplayEventSelectionChoice { get; set; }

    //イベントセッションに移動する時、前のセッション情報をストアする

    /// <summary>
    /// hold TempScriptFileName
    /// </summary>
    public string TempScriptFileName { get; set; }
    /// <summary>
    /// hold ChoicePosition
    /// </summary>
    public int ChoicePosition { get; set; }
    /// <summary>
    /// 続編イベントID
    /// </summary>
    public int SequelEventId { get; set; }
    /// <summary>
    /// 続編読了状態
    /// </summary>
    public bool IsSequelEventAllRouteClearStoryRead { get; set; }
    /// <summary>
    /// 続編エントリーフラグ
    /// </summary>
    public bool SequelEventEntryFlag { get; set; }


    /// <summary>
    /// シートNo
    /// </summary>
    public int SheetNumber { get; set; }
    /// <summary>
    /// ラベル
    /// </summary>
    public string UnitLabel { get; set; }
    /// <summary>
    /// 選択肢No
    /// </summary>
    public int ChoiceNumber { get; set; }
    /// <summary>
    /// 早送り継続
    /// </summary>
    public bool FastForwardContinueFlag { get; set; }
    /// <summary>
    /// オート継続
    /// </summary>
    public bool AutoForwardContinueFlag { get; set; }
    /// <summary>
    /// オート時スビード
    /// </summary>
    public TextSpeed AutoForwardSpeed { get; set; }
    /// <summary>
    /// 愛情度画面のアニメーション
    /// </summary>
    public int LoveMeterStartAngle { get; set; }

    /// <summary>
    /// 事件簿
    /// </summary>
    public bool IsFromBetweenStory { get; set; }

    /// <summary>
    /// 疑惑パートの２期
    /// </summary>
    public bool IsDoubtTwoSeason
    {
        get
        {
            // True only for DoubtTwo. Use IsDoubtSeason to test for any doubt season.
            return SeasonId == SeasonId.DoubtTwo;
        }
    }

    /// <summary>
    /// Covers DoubtPart, DoubtTwo and DoubtThree.
    /// </summary>
    public bool IsDoubtSeason
    {
        get
        {
            // Any other SeasonId, including values not listed here, falls to default and returns
            // false.
            switch (SeasonId)
            {
                case SeasonId.DoubtPart:
                case SeasonId.DoubtTwo:
                case SeasonId.DoubtThree:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// 現在プレイしている(プレイしていた)シーズン
    /// </summary>
    public SeasonId PlayingSeason { get; set; }
    /// <summary>
    /// ユーザー変換用トークン
    /// </summary>
    public string ConversionToken { get; set; }
    /// <summary>
    /// イベントファイル削除判定用
    /// </summary>
    public string EventFileDelName { get; set; }
}
