/// <summary>
/// Defines thirteen named constants numbered 0 through 12, each spelled in the snake case of a JSON
/// field name.
/// </summary>
public enum ChallengeContentJsonKey
{
	m_challenge_status_id = 0,
	current_point = 1,
	clear_point = 2,
	webview_popup_size = 3,
	sort_number = 4,
	title = 5,
	information_url = 6,
	item_name = 7,
	icon_image_file_name = 8,
	bg_image_file_name = 9,
	time_limit = 10,
	is_clear = 11,
	m_chara_file_id = 12,
}
