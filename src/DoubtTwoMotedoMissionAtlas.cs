/*
 * Exposes named sprite handles from one resource atlas, supplying its Name and LocalDir to the
 * AbstractVFResourceAtlas base.
 */
using LANNEZO.Core;

public class DoubtTwoMotedoMissionAtlas : AbstractVFResourceAtlas
{
	/// <summary>
	/// Lets each field give only a sprite name, because the atlas argument is always ResourceAtlas.
	/// </summary>
	private class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name)
		{}
	}

	private const string AtlasName = "DoubtTwoMotedoMissionAtlas";

	/// <summary>
	/// Static initializers run in textual order, so this field must stay above the sprite fields,
	/// or each Sprite would hand a null atlas to VFSprite.
	/// </summary>
	private static readonly IVFResourceAtlas ResourceAtlas = new DoubtTwoMotedoMissionAtlas();

	public static readonly IVFSprite BgClear = new Sprite("d2_bg_motedomission_clear");
	public static readonly IVFSprite BgUnClear = new Sprite("d2_bg_motedomission_notclear");
	public static readonly IVFSprite Challenge = new Sprite("d2_button_motedomission_challenge");
	public static readonly IVFSprite AppealTime = new Sprite("button_motedomission_apealtime");
	public static readonly IVFSprite MotedoShop = new Sprite("button_motedomission_shop");
	public static readonly IVFSprite PopupButton = new Sprite("button_popup_challenge_motedomission");

	protected override string Name
	{
		get { return AtlasName; }
	}

	protected override IVFLocalDirectory LocalDir
	{
		get { return ResourceDirectory.DoubtTwoMotedoMissionAtlas; }
	}
}
