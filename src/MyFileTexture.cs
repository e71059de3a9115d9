/*
 * Exposes one static downloadable texture for the no-setting my-file base.
 */
using UnityEngine;
using LANNEZO.Core;

public class MyFileTexture
{
    public MyFileTexture() { }
    public static readonly IVFTexture CurrentMyFileNoSetState = new DlTexture("d2_object_myfile_no_settings_base.png");
}
