/// <summary>
/// Two orientations: Portrait as the zero default and LandScape as one.
/// </summary>
public enum UniWebViewOrientation
{
    Portrait = 0,
    LandScape = 1
}
