using LANNEZO.Core;

/// <summary>
/// ストーリーチャットの投稿データモジュール
/// </summary>
public class StoryChatPostDto
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public StoryChatPostDto()
    {
    }

    /// <summary>通知まで待機する時間</summary>
    public float WaitTime { get; set; }

    /// <summary>友達の名前</summary>
    public string Friend { get; set; }

    /// <summary>友達アイコン</summary>
    public IVFTexture FriendIcon { get; set; }

    /// <summary>友達が送信したメッセージ</summary>
    public IVFMessage Text { get; set; }

    /// <summary>画像のサムネイル</summary>
    public IVFTexture Thumbnail { get; set; }

    /// <summary>メッセージ画像エフェクト</summary>
    public IVFTexture Stamp { get; set; }

    /// <summary>画像を見る時間</summary>
    public float ReadTime { get; set; }

    /// <summary>されたであろう日時</summary>
    public string PostDate { get; set; }

    /// <summary>されたであろう時間</summary>
    public string PostTime { get; set; }

    /// <summary>開始時この位置に表示される</summary>
    public VFPosition LocalPos { get; set; }

    /// <summary>行が占める必要な高さ</summary>
    public int Height { get; set; }

    /// <summary>scrollView.contentPivotに送信される座標</summary>
    public float StartPositionY { get; set; }

    /// <summary>投稿が既読かを判定</summary>
    public bool IsRead { get; set; }

    /// <summary>日付が表示されるか</summary>
    public bool IsDateDisplay { get; set; }

    /// <summary>画像エフェクトのID</summary>
    public int EffectSetId { get; set; }

    /// <summary>画像</summary>
    public IVFTexture Image { get; set; }
}
