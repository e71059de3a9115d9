/*
 * Declares the popup's back button texture from the end-info texture directory.
 */
using LANNEZO.Core;

// リソースはScript/EndInfoと同じ為流用

public class LovePartEndInfoTexture
{
    public static readonly IVFTexture BackButton = new VFTexture("button_endexplain_back_story.png", ResourceDirectory.EndInfoTexture);
}
