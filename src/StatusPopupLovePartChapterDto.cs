/// <summary>
/// ＬＯＶＥ　ＰＡＲＴ　Ｃｈａｐｔｅｒ情報ＤＴＯ
/// </summary>
public class StatusPopupLovePartChapterDto
{
    /// <summary>
    /// The Love tab draws lamps only for 17 and 18.
    /// </summary>
    public int ChapterTypeId { get; set; }

    public bool ChapterClearFlag { get; set; }
}
