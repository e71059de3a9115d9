using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 疑惑チャレンジ(タイムアタック)画面情報取得アピール用データ
/// </summary>
public class DoubtTwoGetAppealInfoDto
{
    /// <summary>
    /// ミッション実施かどうか
    /// </summary>
    public bool MissionFlagFromWeb { get; set; }

    /// <summary>
    /// ミッション合格ハードル
    /// </summary>
    public int MotedoHurdleFromWeb { get; set; }

    /// <summary>
    /// 出題問題タイプ
    /// </summary>
    /// <remarks>
    /// 1: 色 (Option = COLOR)
    /// 2: 形 (Option = SHAPE)
    /// 3: 個数 (Option = NUM)
    /// 4: パターン (Option = PATTERN)
    /// 5: サイズ (Option = SIZE)
    /// 6: 立体 (Option = SOLID)
    /// 7: 鏡像 (Option = MIRROR)
    /// 8: 回転 (Option = ROTATE)
    /// </remarks>
    public int QuestionTypeFromWeb { get; set; }
    
    /// <summary>
    /// 問題文用SWFファイル
    /// </summary>
    public string SwfFileNameFromWeb { get; set; }

    /// <summary>
    /// 問題文
    /// </summary>
    public string BodyFromWeb { get; set; }

    /// <summary>
    /// 選択肢情報
    /// </summary>
    /// <remarks>
    /// name と file は一緒
    /// </remarks>
    public VFJsonArray ChoicesInfoFromWeb { get; set; }
}
