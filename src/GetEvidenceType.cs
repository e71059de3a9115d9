/// <summary>
/// Ways evidence is obtained, numbered 0 to 2, with Nothing as the default.
/// </summary>
public enum GetEvidenceType
{
    Nothing = 0,
    ScreenShot = 1,
    SaveImage = 2
}
