/*
 * Declares the challenge screen's sprites by name, each bound to one shared instance of this
 * atlas. The atlas name and local directory come from the overrides at the end. Callers use the
 * static fields instead of writing sprite names.
 */
using LANNEZO.Core;

public class ChallengeAtlas : AbstractVFResourceAtlas {
    /// <summary>
    /// Must stay above the sprite fields: static initializers run in textual order, so any Sprite
    /// field declared before this one would pass null as its atlas.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new ChallengeAtlas();
    // ---atlas------------------------------------------
    private const string AtlasName = "ChallengeAtlas";

    public static readonly IVFSprite ReceivePopupTitle = new Sprite("object_challenge_congratulations");
    public static readonly IVFSprite ChallengeClear = new Sprite("object_challenge_clear");
    public static readonly IVFSprite ChallengeEmptyNotice = new Sprite("stamp_chara_sorry");
    public static readonly IVFSprite BadgeBaseIcon = new Sprite("object_menu_badge");
    public static readonly IVFSprite TextFrameGold = new Sprite("object_text_frame_gold_slice");
    public static readonly IVFSprite TextFrameGray = new Sprite("object_text_frame_gray_slice");
    public static readonly IVFSprite BgChallengeClearPopup = new Sprite("bg_challenge_achievement_popup");
    // Button---------------------------------------------
    public static readonly IVFSprite ButtonTabOff = new Sprite("button_common_tab_nonactive_slice");
    public static readonly IVFSprite ButtonTabOn = new Sprite("button_common_tab_active_slice");
    // Scroll---------------------------------------------
    public static readonly IVFSprite ScrollBase = new Sprite("bg_scroll_tab_base");
    // Button---------------------------------------------
    public static readonly IVFSprite ChallengeReceiveButton = new Sprite("button_challenge_receive");
    public static readonly IVFSprite ChallengeAllReceiveButton = new Sprite("button_mission_receive_all");
    public static readonly IVFSprite ChallengeDetailButton = new Sprite("button_challenge_detail");
    public static readonly IVFSprite ChallengeAchievementReceiveButton = new Sprite("button_challenge_achievement_receive");
    // Base --------------------------------------------
    public static readonly IVFSprite ChallengeBaseGold = new Sprite("object_challenge_base_gold");
    public static readonly IVFSprite ChallengeBaseRed = new Sprite("object_challenge_base_red");

    /// <summary>
    /// Binds a sprite name to the shared atlas instance, so each field only has to give the name.
    /// </summary>
    private class Sprite : VFSprite {
        public Sprite(string name) : base(ResourceAtlas, name) {
        }
    }

    protected override string Name {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir {
        get { return ResourceDirectory.ChallengeAtlas; }
    }

}
