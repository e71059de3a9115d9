/// <summary>
/// Holds one part's four ending-clear flags, one for each lamp in its row.
/// </summary>
public class StatusPopupDoubtPartStatusDto
{
    public StatusPopupDoubtPartStatusDto()
    {
    }

    public bool IsTrueEndClear { get; set; }
    public bool IsSecretEndClear { get; set; }
    public bool IsLoveEndClear { get; set; }
    public bool IsDameoEndClear { get; set; }
}
