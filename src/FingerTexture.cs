/*
 * Holds one attention-mark texture and eight arrow textures as public static fields. Each is a
 * VFTexture that names a file in the tutorial texture directory. FingerDirection's FingerImage
 * properties read the eight arrow fields at call time, so they return whatever each field holds at
 * that moment.
 */
using UnityEngine;

/// <summary>
/// 指のテクスチャ
/// </summary>
public class FingerTexture
{
	/// <summary>
	/// These fields are static but not readonly. Reassigning one changes what every direction and
	/// every caller reads from then on.
	/// </summary>
	public static LANNEZO.Core.IVFTexture FingerAttention
		= new LANNEZO.Core.VFTexture("object_tutorial_attention.png", ResourceDirectory.TutorialTexture);

	public static LANNEZO.Core.IVFTexture TopLeftFinger
		= new LANNEZO.Core.VFTexture("object_tutorial_arrow_upper_left.png", ResourceDirectory.TutorialTexture);

	public static LANNEZO.Core.IVFTexture TopFinger
		= new LANNEZO.Core.VFTexture("object_tutorial_arrow_up.png", ResourceDirectory.TutorialTexture);

	public static LANNEZO.Core.IVFTexture TopRightFinger
		= new LANNEZO.Core.VFTexture("object_tutorial_arrow_upper_right.png", ResourceDirectory.TutorialTexture);

	public static LANNEZO.Core.IVFTexture LeftFinger
		= new LANNEZO.Core.VFTexture("object_tutorial_arrow_left.png", ResourceDirectory.TutorialTexture);

	public static LANNEZO.Core.IVFTexture RightFinger
		= new LANNEZO.Core.VFTexture("object_tutorial_arrow_right.png", ResourceDirectory.TutorialTexture);

	public static LANNEZO.Core.IVFTexture BottomLeftFinger
		= new LANNEZO.Core.VFTexture("object_tutorial_arrow_lower_left.png", ResourceDirectory.TutorialTexture);

	public static LANNEZO.Core.IVFTexture BottomFinger
		= new LANNEZO.Core.VFTexture("object_tutorial_arrow_down.png", ResourceDirectory.TutorialTexture);

	public static LANNEZO.Core.IVFTexture BottomRightFinger
		= new LANNEZO.Core.VFTexture("object_tutorial_arrow_lower_right.png", ResourceDirectory.TutorialTexture);

	public FingerTexture ()
	{
	}
}
