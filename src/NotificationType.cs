/// <summary>
/// Notification kinds numbered 0 to 4, with Nothing as the zero default.
/// </summary>
public enum NotificationType
{
    Nothing = 0,
    Evidence = 1,
    ScreenShot = 2,
    Memo = 3,
    Feeling = 4
}
