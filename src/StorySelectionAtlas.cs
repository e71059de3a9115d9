/*
 * Declares the resource atlas for the story selection screen and the sprites it exposes. The two
 * overridden properties give the atlas its name and local directory. Every public sprite is built
 * through the nested Sprite class, which passes the shared ResourceAtlas instance and a sprite
 * name to VFSprite, so all of them belong to this one atlas object.
 */
using UnityEngine;
using LANNEZO.Core;

public class StorySelectionAtlas : AbstractVFResourceAtlas
{
	//==============================
	// プロパティ
	//==============================

	private const string AtlasName = "StorySelectionAtlas";
	/// <summary>
	/// Static field initializers run in textual order, so this field must stay above the sprite
	/// fields; if it were declared below them, the Sprite constructors would receive null.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new StorySelectionAtlas();

	protected override string Name {
		get {
			return AtlasName;
		}
	}

	protected override IVFLocalDirectory LocalDir {
		get {
			return ResourceDirectory.StorySelectionAtlas;
		}
	}

	//==============================
	// スプライト
	//==============================

	public static readonly IVFSprite Background = new Sprite ("bg_examine");

	public static readonly IVFSprite PinkSelectButton = new Sprite ("button_examine_select");
	public static readonly IVFSprite SmallHiliteSelectIcon = new Sprite ("object_examine_selectflame_small");
	public static readonly IVFSprite LargeHiliteSelectIcon = new Sprite ("object_examine_selectflame_large");

	public static readonly IVFSprite WhoIsDoubtAnimeText = new Sprite ("object_examine_text_heroin");

	public static readonly IVFSprite ChoicePanelBackground = new Sprite("bg_doubt_choice");
	public static readonly IVFSprite ChoicePanelQuestionBackground = new Sprite("bar_doubt_choice_slice");
	public static readonly IVFSprite ChoicePanelOKButton = new Sprite("button_doubt_choice");
	public static readonly IVFSprite EventChoicePanelOKButton = new Sprite("button_doubt_choice_event");
	public static readonly IVFSprite ChoicePanelBase = new Sprite("object_doubt_choice_base_slice");

	//==============================
	// Sprite クラス
	//==============================

	private class Sprite : VFSprite
	{
		/// <summary>
		/// Sprites cannot name another atlas, because this constructor always supplies
		/// ResourceAtlas.
		/// </summary>
		public Sprite (string name) : base (ResourceAtlas, name)
		{
		}
	}
}
