/*
 * Exposes one shared atlas named OtokoFileAtlas under ResourceDirectory.OtokoFileAtlas and looks
 * up each sprite the file screens use from it once, when the class is first touched. Callers read
 * the static fields; the popup helper takes its two save button sprites from here.
 */
using LANNEZO.Core;

public class OtokoFileAtlas : AbstractVFResourceAtlas
{
	private const string AtlasName = "OtokoFileAtlas";

	/// <summary>
	/// Private, so ResourceAtlas stays the only instance.
	/// </summary>
	private OtokoFileAtlas() {}

	/// <summary>
	/// Static fields initialize in textual order, so this must stay above the sprite fields: moving
	/// it below them would call GetSprite on a null reference during type initialization.
	/// </summary>
	public static readonly IVFResourceAtlas ResourceAtlas = new OtokoFileAtlas();

	public static readonly IVFSprite FileButton = ResourceAtlas.GetSprite("button_otokofile_file");
	public static readonly IVFSprite StillButton = ResourceAtlas.GetSprite("button_otokofile_still");
	public static readonly IVFSprite StoryButton = ResourceAtlas.GetSprite("button_otokofile_story");
	public static readonly IVFSprite VoiceButtonDefault = ResourceAtlas.GetSprite("button_otokofile_voice");
	public static readonly IVFSprite VoiceButton0 = ResourceAtlas.GetSprite("button_otokofile_voice_0");
	public static readonly IVFSprite VoiceButton1 = ResourceAtlas.GetSprite("button_otokofile_voice_1");
	public static readonly IVFSprite VoiceButton2 = ResourceAtlas.GetSprite("button_otokofile_voice_2");
	public static readonly IVFSprite VoiceButton3 = ResourceAtlas.GetSprite("button_otokofile_voice_3");
	public static readonly IVFSprite TitleLine = ResourceAtlas.GetSprite("object_otokofile_title_line_slice");
	public static readonly IVFSprite Rarity = ResourceAtlas.GetSprite("object_otokofile_rarity_slice");
	public static readonly IVFSprite FileNumber = ResourceAtlas.GetSprite("object_otokofile_number_slice");
	public static readonly IVFSprite GetCondition = ResourceAtlas.GetSprite("object_otokofile_get_hurdle_slice");
	public static readonly IVFSprite NoStoryIcon = ResourceAtlas.GetSprite("object_otokofile_no_story");
	public static readonly IVFSprite NoVoiceIcon = ResourceAtlas.GetSprite("object_otokofile_no_voice");
	public static readonly IVFSprite ButtonEventOtokofileSaveFile = ResourceAtlas.GetSprite("button_event_otokofile_save_file");
	public static readonly IVFSprite ButtonEventOtokofileSaveIllust = ResourceAtlas.GetSprite("button_event_otokofile_save_illust");
	public static readonly IVFSprite KisekaeButton = ResourceAtlas.GetSprite("button_otokofile_kisekae");
	public static readonly IVFSprite ResetButton = ResourceAtlas.GetSprite("button_otokofile_reset");




	protected override string Name {
		get {
			return AtlasName;
		}
	}
	protected override IVFLocalDirectory LocalDir {
		get {
			return ResourceDirectory.OtokoFileAtlas;
		}
	}
	/// <summary>
	/// Binds a VFSprite to the shared atlas, so only a sprite name is needed.
	/// </summary>
	class Sprite : VFSprite
	{
		public Sprite(string name) : base(ResourceAtlas, name) {}
	}
}
