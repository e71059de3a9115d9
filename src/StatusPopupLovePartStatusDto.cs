/// <summary>
/// ＬＯＶＥ　ＰＡＲＴ　Ｓｔａｔｕｓ情報ＤＴＯ
/// </summary>
public class StatusPopupLovePartStatusDto
{
    /// <summary>
    /// Icons here are file name strings, while the episode-type DTO read by the love-part builder
    /// holds textures.
    /// </summary>
    public string SeazonIconFileName { get; set; }

    public string CharaNameIconFileName { get; set; }

    public bool CharacterReleaseFlag { get; set; }

    public bool IsGoodEndClear { get; set; }

    public bool IsHappyEndClear { get; set; }
}
