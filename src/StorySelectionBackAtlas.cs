/*
 * Declares a second atlas that holds the room background behind the choice bust-up, using the same
 * static-instance and nested-Sprite pattern as StorySelectionAtlas.
 */
using UnityEngine;
using LANNEZO.Core;

public class StorySelectionBackAtlas : AbstractVFResourceAtlas
{
	//==============================
	// プロパティ
	//==============================

	private const string AtlasName = "StorySelectionBackAtlas";
	private static readonly IVFResourceAtlas ResourceAtlas = new StorySelectionBackAtlas();

	protected override string Name {
		get {
			return AtlasName;
		}
	}

	protected override IVFLocalDirectory LocalDir {
		get {
			// Returns the same directory as StorySelectionAtlas, so both atlases are looked up in
			// one location and differ only by Name.
			return ResourceDirectory.StorySelectionAtlas;
		}
	}

	public static readonly IVFSprite ChoiceBustUpBackground = new Sprite("shizuo_room");

	//==============================
	// Sprite クラス
	//==============================

	private class Sprite : VFSprite
	{
		public Sprite (string name) : base (ResourceAtlas, name)
		{
		}
	}
}
