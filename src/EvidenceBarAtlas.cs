/*
 * Defines the sprite atlas for the evidence bar screen. A single shared atlas instance supplies
 * the atlas name and its local resource directory. The nested Sprite class binds each named sprite
 * to that instance, and the public static fields expose those sprites to callers.
 */
using LANNEZO.Core;


/// <summary>
/// 証拠品バー画面用UVアトラス
/// </summary>
public class EvidenceBarAtlas : AbstractVFResourceAtlas
{
	/// <summary>アトラス識別用名</summary>
	private const string AtlasName = "EvidenceBarAtlas";

	/// <summary>
	/// This field must stay above the sprite fields, because C# runs static initializers in textual
	/// order and each Sprite constructor passes this instance to its base.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new EvidenceBarAtlas();
	protected override string Name
	{
		get { return AtlasName; }
	}

	protected override IVFLocalDirectory LocalDir
	{
		get
		{
			return ResourceDirectory.EvidenceBarAtlas;
		}
	}

	/// <summary>
	/// Binds a sprite name to the shared atlas instance, so callers only supply the name.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name)
			: base(ResourceAtlas, name)
		{
		}
	}

	/// <summary>証拠品バー画面背景</summary>
	public static readonly IVFSprite Background = new Sprite("bg_evidencebar_tiled");
    /// <summary>黒背景</summary>
    public static readonly IVFSprite HintBackground = new Sprite("bg_black_base_slice");
	/// <summary>dmailSNS画面閉じるボタン</summary>
	public static readonly IVFSprite SnsCloseButton = new Sprite("button_storysns_close");
	/// <summary>ヒント探し画面閉じるボタン</summary>
	public static readonly IVFSprite SeekCloseButton = new Sprite("button_seek_close");
    /// <summary>ヒント探し画面閉じるボタン</summary>
    public static readonly IVFSprite DoubtTwoSeekCloseButton = new Sprite("d2_button_seek_close");
	/// <summary>未取得証拠品アイコン</summary>
	public static readonly IVFSprite UngetIcon = new Sprite("object_evidencebar_unget_icon");
	/// <summary>仕切り線</summary>
	public static readonly IVFSprite Line = new Sprite("object_evidencebar_line_slice");
}
