/*
 * Declares one sprite atlas named MotedoMissionAtlas, loaded from ResourceDirectory.MotedoMission,
 * and exposes its sprites as static fields. A single static atlas instance is created, and the
 * nested Sprite class binds each sprite name to that instance through the VFSprite base
 * constructor, so callers use the sprites without handling the atlas. Name and LocalDir give the
 * base class the atlas name and directory.
 */
using LANNEZO.Core;

public class DoubtThreeMotedoMissionAtlas : AbstractVFResourceAtlas
{
    private const string AtlasName = "MotedoMissionAtlas";

    /// <summary>
    /// This field is declared before the sprite fields so it is set first: static fields initialize
    /// in textual order, and each Sprite constructor passes this instance to its base.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new DoubtThreeMotedoMissionAtlas();

    /// <summary>
    /// 背景画像_クリア
    /// </summary>
    public static readonly IVFSprite BgClear = new Sprite("bg_motedomission_clear");

    /// <summary>
    /// 背景画像_未クリア
    /// </summary>
    public static readonly IVFSprite BgUnClear = new Sprite("bg_motedomission_notclear");

    /// <summary>
    /// ボタン画像_成果発表
    /// </summary>
    public static readonly IVFSprite AppealTime = new Sprite("button_motedomission_apealtime");

    /// <summary>
    /// ボタン画像_文堂ショップ
    /// </summary>
    public static readonly IVFSprite MotedoShop = new Sprite("button_motedomission_shop");

    /// <summary>
    /// ボタン画像_チャレンジ
    /// </summary>
    public static readonly IVFSprite Challenge = new Sprite("button_motedomission_challenge");

    /// <summary>
    /// ボタン画像_チャーム
    /// </summary>
    public static readonly IVFSprite Charm = new Sprite("object_button_charm_king");

    /// <summary>
    /// ボタン画像_ポップアップのチャレンジボタン
    /// </summary>
    public static readonly IVFSprite PopupButton = new Sprite("button_popup_challenge_motedomission");

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.MotedoMission; }
    }

    private class Sprite : VFSprite
    {
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }
}
