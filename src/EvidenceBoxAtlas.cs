/*
 * Defines the evidence box sprite atlas and exposes each of its sprites as a static field. Each
 * sprite is an EvidenceBoxSprite, which passes the shared atlas instance and its sprite name to
 * VFSprite, so every sprite resolves against this atlas.
 */
using LANNEZO.Core;

public class EvidenceBoxAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// Static initializers run in textual order, so this instance must stay above the sprite
    /// fields. If it were moved below them, ResourceAtlas would still be null when each sprite is
    /// constructed.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new EvidenceBoxAtlas();

    private const string AtlasName = "EvidenceBoxAtlas";
    protected override string Name { get { return AtlasName; } }

    /// <summary>
    /// Name and LocalDir identify the atlas by the name EvidenceBoxAtlas and its local resource
    /// directory.
    /// </summary>
    protected override IVFLocalDirectory LocalDir { get { return ResourceDirectory.EvidenceBoxAtlas; } } 

    public static readonly IVFSprite BgEvidenceBox = new EvidenceBoxSprite("bg_evidence_common");
    public static readonly IVFSprite BgEvidenceDetail = new EvidenceBoxSprite("bg_evidence_detail_slice");
    public static readonly IVFSprite BgEvidenceList = new EvidenceBoxSprite("object_evidence_box_base_slice");
    public static readonly IVFSprite EvidenceInfoFrame = new EvidenceBoxSprite("object_evidence_frame");
    public static readonly IVFSprite DisableSelect = new EvidenceBoxSprite("object_evidence_disable_select");
    public static readonly IVFSprite LeftButton = new EvidenceBoxSprite("button_evidence_box_left");
    public static readonly IVFSprite RightButton = new EvidenceBoxSprite("button_evidence_box_right");
    public static readonly IVFSprite BgTitleBar = new EvidenceBoxSprite("bar_evidence_slice");
    public static readonly IVFSprite StoryBackButton = new EvidenceBoxSprite("button_evidence_storyback");
    public static readonly IVFSprite SelectButton = new EvidenceBoxSprite("button_evidence_select");
    public static readonly IVFSprite DoubtTwoSelectButton = new EvidenceBoxSprite("d2_button_evidence_select");
    public static readonly IVFSprite DetailButton = new EvidenceBoxSprite("button_evidence_detail");
    public static readonly IVFSprite CloseButton = new EvidenceBoxSprite("button_popup_close");
    public static readonly IVFSprite GuidePinch = new EvidenceBoxSprite("object_evidence_guide_pinch");
    public static readonly IVFSprite EvidenceSelectFrame = new EvidenceBoxSprite("object_evidence_selectframe");

    /// <summary>
    /// This class is private, so only this atlas creates sprites bound to itself.
    /// </summary>
    private class EvidenceBoxSprite : VFSprite
    {
        public EvidenceBoxSprite(string name)
            : base(ResourceAtlas, name)
        { }
    }
}
