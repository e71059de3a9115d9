/*
 * Declares the start button texture from the motedo end-info directory.
 */
using LANNEZO.Core;

public class EndInfoMotedoTexture
{
    public static readonly IVFTexture StartButton = new VFTexture("button_endinfo_start_story", ResourceDirectory.EndInfoMotedoTexture);
}
