/*
 * Holds the six downloadable textures used by the item-gain scene as shared static fields:
 * background, card frame, complete banner, heart stamp, next button and the not-obtained count
 * image.
 */
using LANNEZO.Core;

public class OtokoFileGainTexture
{
    public static readonly IVFTexture Background = new DlTexture("bg_event_common.png");
    public static readonly IVFTexture Frame = new DlTexture("bg_event_get_otokofile.png");
    public static readonly IVFTexture Complete = new DlTexture("object_event_get_otokofile_complete.png");
    public static readonly IVFTexture Get = new DlTexture("object_event_get_otokofile_heart.png");
    public static readonly IVFTexture NextButton = new DlTexture("button_event_get_otokofile_next.png");
    public static readonly IVFTexture Ungain = new DlTexture("object_get_otokofile_text.png");
}
