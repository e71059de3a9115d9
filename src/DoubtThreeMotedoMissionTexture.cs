/*
 * Holds the two incentive-off textures shown by the mission screen's bargain corner button, each
 * built from a file name under ResourceDirectory.MotedoMissionTexture.
 */
using LANNEZO.Core;
public static class DoubtThreeMotedoMissionTexture {
    public static readonly IVFTexture ClearIncentiveOff = CreateTexture("object_motedomission_clear_incentive_off.png");
    public static readonly IVFTexture UnclearIncentiveOff = CreateTexture("object_motedomission_unclear_incentive_off.png");
    private static IVFTexture CreateTexture(string name) {
        return new VFTexture(name, ResourceDirectory.MotedoMissionTexture);
    }
}
