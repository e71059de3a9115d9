/*
 * Exposes the single mask sprite of the side-mask atlas through one shared atlas instance.
 */
using UnityEngine;
using LANNEZO.Core;

public class SideMaskAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "SideMaskAtlas";

	protected override string Name { get { return AtlasName; } }

	protected override IVFLocalDirectory LocalDir
	{
		get { return ResourceDirectory.SideMaskAtlas; }
	}
	
	/// <summary>
	/// Must stay above the sprite field so that it is initialised before the Sprite constructor
	/// reads it.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new SideMaskAtlas();
	
	public static readonly IVFSprite Mask = new Sprite ("object_mask_43");
	
	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(SideMaskAtlas.ResourceAtlas, name)
		{
		}
	}
}
