/*
 * Exposes the sprites of one atlas as static handles: each Sprite pairs the shared ResourceAtlas
 * instance with a sprite name, and the atlas reports its name and local directory through the
 * overridden properties.
 */
using UnityEngine;
using LANNEZO.Core;

public class GetEvidenceAtlas : AbstractVFResourceAtlas {
    // アトラスの名前
    const string AtlasName = "GetEvidenceAtlas";

    // アトラスリソース
    static readonly IVFResourceAtlas ResourceAtlas = new GetEvidenceAtlas();


    /// <summary>
    /// Static initializers run in textual order, so ResourceAtlas is already assigned when these
    /// Sprite constructors pass it to the base; moving them above it would pass null.
    /// </summary>
    public static readonly IVFSprite Tape = new Sprite("object_evidence_getlabel");
    public static readonly IVFSprite CameraIcon = new Sprite("button_common_screenshot");
    public static readonly IVFSprite CameraIconPressed = new Sprite("button_common_screenshot_off");
    public static readonly IVFSprite ButtonStoryChatSave = new Sprite("button_storychat_save");
    public static readonly IVFSprite ButtonStoryChatSavePressed = new Sprite("button_storychat_save_pressed");
    public static readonly IVFSprite ButtonStorySnsSave = new Sprite("button_storysns_save");
    public static readonly IVFSprite ButtonStorySnsSavePressed = new Sprite("button_storysns_save_pressed");

    /// <summary>
    /// 画像が登録してあるアトラスの名前.
    /// </summary>
    protected override string Name {
        get {
            return AtlasName;
        }
    }

    /// <summary>
    /// アトラスの存在するローカルディレクトリ.
    /// </summary>
    protected override IVFLocalDirectory LocalDir {
        get {
            return ResourceDirectory.GetEvidenceAtlas;
        }
    }

    /// <summary>
    /// スプライトクラス.
    /// </summary>
    private class Sprite : VFSprite {
        public Sprite(string name) : base(ResourceAtlas, name) {
        }
    }
}
