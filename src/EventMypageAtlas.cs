/*
 * Exposes sprites from the event my-page atlas as static fields, all fetched through one private
 * instance that supplies the atlas name and local directory to the base class.
 */
using LANNEZO.Core;

public class EventMypageAtlas : AbstractVFResourceAtlas
{
   // ----- ----- ----- ----- -----
    //    Atlas Name
    // ----- ----- ----- ----- -----
    private const string AtlasName = "EventMypageAtlas";
    protected override string Name { get { return AtlasName; } }

    // ----- ----- ----- ----- -----
    //    Singleton
    // ----- ----- ----- ----- -----
    private EventMypageAtlas() { }
    /// <summary>
    /// Must stay above the sprite fields: static initializers run in textual order, so the
    /// GetSprite calls below need this instance to exist already.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new EventMypageAtlas();

    // ----- ----- ----- ----- -----
    //    Sprite
    // ----- ----- ----- ----- -----
   //--通常マイページ
    public static readonly IVFSprite NormalMypage = ResourceAtlas.GetSprite("button_event_mypage_link_normal_000");
    //--「！」マーク
    public static readonly IVFSprite Attention = ResourceAtlas.GetSprite("object_event_mypage_attention");
    /// <summary>
    /// Badge and both fever icons come from the same atlas instance, so renaming a sprite in the
    /// atlas means updating the string here.
    /// </summary>
    public static readonly IVFSprite Badge = ResourceAtlas.GetSprite("object_mypage_attention_base");
    public static readonly IVFSprite FeverIcon1 = ResourceAtlas.GetSprite("object_appealtime_result_fever_01");
    public static readonly IVFSprite FeverIcon2 = ResourceAtlas.GetSprite("object_appealtime_result_fever_02");
   
    // ----- ----- ----- ----- -----
    //    Private Class
    // ----- ----- ----- ----- -----
	private class Sprite : VFSprite
	{
		/// <summary>
		/// Binds a sprite name to this atlas instance.
		/// </summary>
		public Sprite(string name) : base(ResourceAtlas, name) { }
	}
    
    protected override IVFLocalDirectory LocalDir 
	{
		get { return ResourceDirectory.EventMypageAtlas; } 
	}
}
