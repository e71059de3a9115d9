/*
 * Declares the sprites of the save slot atlas. Each sprite is made through the nested Sprite
 * class, which binds it to one shared atlas instance, and the overrides supply the atlas name and
 * its local resource directory.
 */
using LANNEZO.Core;
using UnityEngine;

public class SaveSlotAtlas : AbstractVFResourceAtlas {

	private const string AtlasName = "SaveSlotAtlas";
	/// <summary>
	/// Must be declared before the sprite fields, because static initializers run in textual order
	/// and each Sprite passes this instance to its base.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new SaveSlotAtlas ();

	public static readonly IVFSprite BackgroundCharm = new Sprite ("object_popup_charm_queen");
	public static readonly IVFSprite StartButton = new Sprite ("button_saveslot_start");
	public static readonly IVFSprite StoryMapButton = new Sprite ("button_saveslot_storymap");
	public static readonly IVFSprite MaskBackground = new Sprite ("bg_common_mask_slice");

	class Sprite : VFSprite {
		public Sprite (string name) : base (ResourceAtlas, name) {
		}
	}

	#region implemented abstract members of AbstractVFResourceAtlas
	protected override string Name {
		get {
			return AtlasName;
		}
	}

	protected override IVFLocalDirectory LocalDir {
		get {
			return ResourceDirectory.SaveSlotAtlas;
		}
	}
	#endregion
}
