/*
 * Defines the sprite handles for the help and settings screens, each bound to one shared atlas
 * instance of this class. Every public field is made through the private nested Sprite class,
 * which passes that shared instance and a sprite name to VFSprite. The overrides report
 * ResourceDirectory.HelpAndSettingAtlas and the constant name to the abstract base.
 */
using LANNEZO.Core;

public class HelpAndSettingAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// C# runs static field initializers in the order they appear, so this field must stay above
    /// every Sprite field; moved below them, the Sprite constructors would pass a null atlas to
    /// VFSprite.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new HelpAndSettingAtlas();
    private const string AtlasName = "HelpAndSettingAtlas";

    /// <summary>
    /// Help menu entry buttons; each string is the sprite's name inside this atlas.
    /// </summary>
    public static readonly IVFSprite HowToPlayButton = new Sprite("button_help_howtoplay");
    public static readonly IVFSprite InquiryButton = new Sprite("button_help_inquiry");
    public static readonly IVFSprite NameEditButton = new Sprite("button_help_nameedit");
    public static readonly IVFSprite FaqButton = new Sprite("button_help_faq");
    public static readonly IVFSprite BgmSeButton = new Sprite("button_help_bgmse");
    public static readonly IVFSprite TransferButton = new Sprite("button_help_transfer");
    public static readonly IVFSprite PushSettingButton = new Sprite("button_help_push");
    public static readonly IVFSprite FacebookButton = new Sprite("button_help_facebook");

    public static readonly IVFSprite Charm = new Sprite("object_popup_charm_knight_right");

    public static readonly IVFSprite NameEditOK = new Sprite("button_help_nameedit_ok");

    public static readonly IVFSprite SendMailButton = new Sprite("button_help_transfer_send_mail");
    public static readonly IVFSprite TransferDataButton = new Sprite("button_help_transfer_data");

    public static readonly IVFSprite InputTabOff = new Sprite("button_help_input_tab_off");
    public static readonly IVFSprite InputTabOn = new Sprite("button_help_input_tab_on");
    public static readonly IVFSprite RegisterTabOff = new Sprite("button_help_register_tab_off");
    public static readonly IVFSprite RegisterTabOn = new Sprite("button_help_register_tab_on");

    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.HelpAndSettingAtlas; } }
    protected override string Name { get { return AtlasName; } }

    /// <summary>
    /// The only way to build a sprite here; it fixes the atlas argument so callers give just a
    /// name.
    /// </summary>
    private class Sprite : VFSprite
    {
        public Sprite(string name) : base(ResourceAtlas, name) { }
    }

    /// <summary>
    /// HelpAndSettingBuildHelper picks one sprite from each pair for its sound on and off buttons,
    /// according to the current BGM or SE flag.
    /// </summary>
    public static readonly IVFSprite ValidOnButton = new Sprite("button_story_setting_valid_on");
    public static readonly IVFSprite InvalidOnButton = new Sprite("button_story_setting_valid_off");
    public static readonly IVFSprite ValidOffButton = new Sprite("button_story_setting_invalid_on");
    public static readonly IVFSprite InvalidOffButton = new Sprite("button_story_setting_invalid_off");
    public static readonly IVFSprite FbLoginButton = new Sprite("fb_login_button");
    public static readonly IVFSprite MailTransferButton = new Sprite("mail_transfer_button");
    public static readonly IVFSprite FbSpaceButton = new Sprite("fb_space_button");

}
