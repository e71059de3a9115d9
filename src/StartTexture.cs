/*
 * Holds the start screen's texture handles as shared static fields, all loaded from the
 * StartTexture resource directory.
 */
using LANNEZO.Core;

public static class StartTexture
{
    public static readonly IVFTexture CommonBackground = new VFTexture("bg_common_start.png", ResourceDirectory.StartTexture);
    public static readonly IVFTexture DoubtTwoReleaseBackground = new VFTexture("bg_common_start.png", ResourceDirectory.StartTexture);
    public static readonly IVFTexture Start = new VFTexture("button_start_tap.png", ResourceDirectory.StartTexture);
    public static readonly IVFTexture Transfer = new VFTexture("button_start_transfer.png", ResourceDirectory.StartTexture);
    public static readonly IVFTexture Contactus = new VFTexture("button_start_contactus.png", ResourceDirectory.StartTexture);
}
