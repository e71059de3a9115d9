/*
 * Holds the background and start-button textures used by EventDoubtPartInfoScene, each created
 * once as a static readonly field.
 */
using LANNEZO.Core;

public class EventDoubtPartInfoTexture
{
    public static readonly IVFTexture BackGround = 
        new DlTexture("bg_event_doubt_part_info.png");
    public static readonly IVFTexture DoubtPartStartButton = 
        new VFTexture("button_milumeinfo_doubt_start.png", ResourceDirectory.DoubtPartMilumeInfoTexture);
}
