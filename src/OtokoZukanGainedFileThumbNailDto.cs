/// <summary>
/// 男図鑑の男ファイルサムネイル
/// </summary>
public class OtokoZukanGainedFileThumbNailDto
{
    /// <summary>
    /// 新着フラグ
    /// </summary>
    public bool isNew { get; set; }

    /// <summary>
    /// サムネイル画像名
    /// </summary>
    public string ThumbNailImageName { get; set; }

    /// <summary>
    /// 男ファイル情報
    /// </summary>
    public OtokoFileDto OtokoFileDto { get; set; }
}
