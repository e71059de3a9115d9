/*
 * Exposes the three sprites of the short-loading atlas. Each is bound through the nested Sprite
 * class to one shared atlas instance.
 */
using UnityEngine;
using LANNEZO.Core;

public class ShortLoadingAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "ShortLoading";

	protected override string Name { get { return AtlasName; } }

	protected override IVFLocalDirectory LocalDir
	{
		get { return ResourceDirectory.ShortLoadingAtlas; }
	}
	
	/// <summary>
	/// Declared before the sprite fields because static fields initialise in textual order. The
	/// Sprite constructors read this field and would otherwise get null.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new ShortLoadingAtlas();
	
	public static readonly IVFSprite Mask = new Sprite ("bg_short_loading_slice");

	public static readonly IVFSprite Icon = new Sprite ("object_short_loading_knight");

	public static readonly IVFSprite Text = new Sprite ("object_short_loading_text");
	
	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ShortLoadingAtlas.ResourceAtlas, name)
		{
		}
	}
}
