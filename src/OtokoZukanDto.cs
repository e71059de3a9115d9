using System.Collections.Generic;

/// <summary>
/// 男図鑑データ
/// </summary>
public class OtokoZukanDto
{
    /// <summary>
    /// 全男ファイルのサムネイル一覧
    /// </summary>
    public List<OtokoZukanGainedFileThumbNailDto> AllFileThumbNailDtoList { get; set; }

    /// <summary>
    /// 取得済み男ファイルのサムネイル一覧（画面側で作る）
    /// </summary>
    public List<OtokoZukanGainedFileThumbNailDto> GainedFileThumbNailDtoList { get; set; }

    /// <summary>
    /// 次レベルで入手できるアイテム一覧
    /// </summary>
    public List<NextLevelItemDto> NextLevelItemDtoList { get; set; }

    /// <summary>
    /// 集めた男ファイル枚数
    /// </summary>
    public int CollectedOtokoFileCount { get; set; }

    /// <summary>
    /// 男図鑑レベル
    /// </summary>
    public int CurrentZukanLevel { get; set; }

    /// <summary>
    /// 現在の男ファイルポイント
    /// </summary>
    public int CurrentFilePt { get; set; }

    /// <summary>
    /// 次のレベルに必要な男ファイルポイント
    /// </summary>
    public int RequireNextLevelFilePt { get; set; }

    /// <summary>
    /// レベルアップ表示フラグ
    /// </summary>
    public bool IsLevelUpNew { get; set; }

    /// <summary>
    /// レアボーナス報酬の男ファイル名
    /// </summary>
    public string RareBonusOtokoFileName { get; set; }

    /// <summary>
    /// レアボーナス報酬の男ファイルレア度
    /// </summary>
    public int RareBonusOtokoFileRarity { get; set; }

    /// <summary>
    /// 次5の倍数レベル
    /// </summary>
    public int NextFiveMultiLevel { get; set; }

    /// <summary>
    /// 過去5の倍数レベル
    /// </summary>
    public int PreviousFiveMultiLevel { get; set; }

    /// <summary>
    /// 男図鑑ボーナス解放フラグ
    /// </summary>
    public bool IsZukanBonusReleased { get; set; }

    /// <summary>
    /// 男図鑑ランキング解放フラグ
    /// </summary>
    public bool IsZukanRankingReleased { get; set; }
}
