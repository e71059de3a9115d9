/*
 * Holds the save slot popup's background texture, loaded by file name.
 */
using LANNEZO.Core;

public static class SaveSlotTexture {
    public static readonly IVFTexture Background = new DlTexture("bg_saveslot_ver2.png");
}
