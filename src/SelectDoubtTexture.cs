/// <summary>
/// File names of the season selection textures loaded through DlTexture: the background, the left
/// and right arrows, the start button, the on and off page dots, the character profile, storyline
/// and movie buttons, and the now-playing marker, all shared as static readonly fields.
/// </summary>
public static class SelectDoubtTexture
{
    public static readonly string BackgroundName = "bg_selectdoubt.png";
    public static readonly string LeftArrowButtonName = "button_selectdoubt_left_arrow.png";
    public static readonly string RightArrowButtonName = "button_selectdoubt_right_arrow.png";
    public static readonly string StartButtonName = "button_selectdoubt_start.png";
    public static readonly string GuideOnName = "button_selectdoubt_guide_on.png";
    public static readonly string GuideOffName = "button_selectdoubt_guide_off.png";
    public static readonly string CharacterProfileButtonName = "button_selectdoubt_character_profile.png";
    public static readonly string StoryLineButtonName = "button_selectdoubt_story_line.png";
    public static readonly string MovieButtonName = "button_selectdoubt_movie.png";
    public static readonly string NowPlayingName = "object_selectdoubt_now_playing.png";
}
