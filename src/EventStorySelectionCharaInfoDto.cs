///
/// キャラ情報 DTO.
///
public class EventStorySelectionCharaInfoDto 
{
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public EventStorySelectionCharaInfoDto() 
    {
    }

    /// <summary>
    /// キャラクターのマスター ID.
    /// </summary>
    public int EventCharaInfoId { get; set; }

    /// <summary>
    /// キャラクターのアイコン画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture CharaIconFile { get; set; }

    /// <summary>
    /// キャラクターの立ち絵画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture CharaStandingPoseFile { get; set; }

    /// <summary>
    /// キャラクターの説明画像 1.
    /// </summary>
    public LANNEZO.Core.IVFTexture CharaInfoFile1 { get; set; }

    /// <summary>
    /// キャラクターの説明画像 2.
    /// </summary>
    public LANNEZO.Core.IVFTexture CharaInfoFile2 { get; set; }

    /// <summary>
    /// キャラクターの説明画像 3.
    /// </summary>
    public LANNEZO.Core.IVFTexture CharaInfoFile3 { get; set; }

    /// <summary>
    /// キャラクターの説明画像 4.
    /// </summary>
    public LANNEZO.Core.IVFTexture CharaInfoFile4 { get; set; }

    /// <summary>
    /// ストーリー&報酬画像.
    /// </summary>
    public LANNEZO.Core.IVFTexture StoryAndRewardFile { get; set; }

    /// <summary>
    /// カミングスーンフラグ.
    /// </summary>
    public bool ComingSoonFlag { get; set; }

    /// <summary>
    /// カミングスーンタイトル.
    /// </summary>
    public string ComingSoonTitle { get; set; }

    /// <summary>
    /// カミングスーン本文.
    /// </summary>
    public string ComingSoonBody { get; set; }

    /// <summary>
    /// 並び順.
    /// </summary>
    public int SortNumber { get; set; }
}
