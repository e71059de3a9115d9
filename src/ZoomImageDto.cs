/*
 * Carries the image, start position, title and zoom-down callback into ZoomImageBuildHelper.
 */
using System;
using LANNEZO.Core;

public class ZoomImageDto
{
    public ZoomImageDto() {}

    public VFPosition StartPosition { get; set; }

    public IVFTexture Image { get; set; }

    public Action Callback { get; set; }

    public string Title { get; set; }
}
