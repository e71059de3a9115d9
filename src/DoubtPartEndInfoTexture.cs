/*
 * Holds the two early-clear plate textures: one loaded as a downloaded texture, one from the
 * end-info resource directory.
 */
using LANNEZO.Core;

public class DoubtPartEndInfoTexture
{
    public static readonly IVFTexture EarlyClearBonusAcquiredPlate = new DlTexture("object_early_clear_bonus_acquired_plate.png");
    public static readonly IVFTexture EarlyClearBonusTermEndPlate = new VFTexture("object_early_clear_bonus_term_end_plate.png", ResourceDirectory.EndInfoTexture);
}
