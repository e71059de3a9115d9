/*
 * Shared sound-effect handles; five use the one-argument constructor, while AchievementAppear and
 * GetEvidence also pass a directory.
 */
using LANNEZO.Core;

public static class ResourceSE
{
    public static readonly IVFResourceSE SE_01 = new VFSE("se_01.mp3");
    public static readonly IVFResourceSE SE_02 = new VFSE("se_02.mp3");
    public static readonly IVFResourceSE SE_03 = new VFSE("se_03.mp3");
    public static readonly IVFResourceSE SE_04 = new VFSE("se_04.mp3");
    /// <summary>
    /// SE_05 loads shine.mp3, breaking the se_0N file naming of the fields above.
    /// </summary>
    public static readonly IVFResourceSE SE_05 = new VFSE("shine.mp3");
    public static readonly IVFResourceSE AchievementAppear = new VFSE("appear.mp3", ResourceDirectory.AchievementSE);
    public static readonly IVFResourceSE GetEvidence = new VFSE("se_e20.mp3", VFDownloadDirectory.Persistent);
}
