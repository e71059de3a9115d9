using UnityEngine;

/// <summary>
/// チュートリアルマスクのDto
/// </summary>
public class TutorialMaskDto
{

	/// <summary>
	/// MaskTexture may be null. The mask helper then sets only position, width and height.
	/// </summary>
	public TutorialMaskDto ()
	{
	}

	/// <summary>
	/// マスクの位置
	/// </summary>
	public LANNEZO.Core.VFPosition MaskPosition { get; set; }
	/// <summary>
	/// マスクの横幅
	/// </summary>
	public int MaskWidth { get; set; }

	/// <summary>
	/// マスクの縦幅
	/// </summary>
	public int MaskHeight { get; set; }

	/// <summary>
	/// マスクのテクスチャ
	/// </summary>
	public LANNEZO.Core.IVFTexture MaskTexture { get; set; }

}
