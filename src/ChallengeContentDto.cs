/// <summary>
/// Carries one challenge's data as snake_case properties: status id, current and clear points,
/// popup size, sort order, texts, image file names, time limit, clear flag and m_chara_file_id.
/// </summary>
public class ChallengeContentDto
{
    public ChallengeContentDto() { }

    public int m_challenge_status_id { get; set; }

    public int current_point { get; set; }

    public int clear_point { get; set; }

    public int webview_popup_size { get; set; }

    public int sort_number { get; set; }

    public string title { get; set; }

    public string information_url { get; set; }

    public string item_name { get; set; }

    public string icon_image_file_name { get; set; }

    public string bg_image_file_name { get; set; }

    public string time_limit { get; set; }

    public bool is_clear { get; set; }

    public int m_chara_file_id { get; set; }

}
