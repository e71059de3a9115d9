/// <summary>
/// プロフィール更新のDto
/// </summary>
public class UpdateProfileDto
{
    /// <summary>
    /// Here the birth date parts are integers, while SettingProfileDto holds them as strings.
    /// </summary>
    public int BirthYear { get; set; }
    public int BirthMonth { get; set; }
    public int BirthDay { get; set; }
}
