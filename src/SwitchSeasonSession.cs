/// <summary>
/// タイトルからのシーズン切り替え用
/// </summary>
public class SwitchSeasonSession
{
    /// <summary>
    /// When true, SelectDoubtScene's movie callback routes the download to the story start.
    /// </summary>
    public bool NewEntryFlag { get; set; }

    /// <summary>
    /// Reset to 0 when SelectDoubtScene's background panel is destroyed.
    /// </summary>
    public int SeasonIdForCharacterProfile { get; set; }
}
