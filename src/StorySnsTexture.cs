/// <summary>
/// Holds the splash image texture that the SNS scene shows when it first opens.
/// </summary>
public static class StorySnsTexture
{
    public static readonly LANNEZO.Core.IVFTexture Splash = new DlTexture("bg_storysns_splash.png");
}
