/*
 * Defines standalone names as shared static messages: one per character, plus the heroine's name
 * taken from the session. The class itself also derives from AbstractVFMessage and, like its
 * siblings, returns a single wrapped string for both languages. The character entries pass a
 * Japanese literal and a different English literal to VFMessage.
 */
using LANNEZO.Core;

public class StorySeekMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    public StorySeekMessage(string japanese)
        : this(japanese, japanese)
    { }

    private StorySeekMessage(string japanese, string english)
    {
        _Japanese = japanese;

        _English = english;
    }
        protected override string Japanese
        {
            get { return _Japanese; }
        }

        protected override string English
        {
            get { return _English; }
        }


    #region -- 名前単体  --
    /// <summary>
    /// Uses VFMessage's one-argument form with SessionManager.UserStatus.UserFirstName. The
    /// property is read once, when this class's static fields initialize, so VFMessage receives the
    /// string held at that moment. Later changes to the property do not reach this field.
    /// </summary>
    public static readonly IVFMessage Heroine    = new VFMessage(SessionManager.UserStatus.UserFirstName); 
    public static readonly IVFMessage Shiga      = new VFMessage("志賀"  ,"Sotaro"); 
    public static readonly IVFMessage Mamiya     = new VFMessage("間宮"  ,"Haruichi");
    public static readonly IVFMessage Kurono     = new VFMessage("玄野"  ,"Azusa"); 
    public static readonly IVFMessage Yuikawa    = new VFMessage("唯川"  ,"Itaru");
    public static readonly IVFMessage Kagami     = new VFMessage("加賀美",  "Kazumi");
    public static readonly IVFMessage Matsuki    = new VFMessage("松木"  ,"Shuto");
    public static readonly IVFMessage Katagiri   = new VFMessage("片桐"  ,"Keima");
    public static readonly IVFMessage Yazawa     = new VFMessage("矢澤"  , "Joe");
    public static readonly IVFMessage Muroi      = new VFMessage("室井"  ,"Kunio");
    public static readonly IVFMessage Kashi      = new VFMessage("樫"    , "Toya");
    public static readonly IVFMessage Shizuo     = new VFMessage("静雄"  , "Shizuo");
    #endregion
}
