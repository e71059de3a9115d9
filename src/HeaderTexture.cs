/*
 * Holds the header background as one shared static download texture.
 */
using LANNEZO.Core;

public class HeaderTexture
{
	public static readonly IVFTexture DoubtTwoHeaderBg = new DlTexture ("d2_bg_header_sliced.png");
}
