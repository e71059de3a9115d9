/*
 * Gives the thoughts shown when examining objects in one character's room, each a static VFMessage
 * pairing Japanese and English text. The fields are grouped in one region and form single remarks,
 * apart from one two-step pair. As an AbstractVFMessage, the class also wraps one string that its
 * Japanese and English overrides both return.
 */
using LANNEZO.Core;

public class StorySeekShizuoRoomMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// Reuses the one argument for both languages, so English returns the Japanese string
    /// unchanged.
    /// </summary>
    public StorySeekShizuoRoomMessage(string japanese) 
        : this(japanese, japanese) { }

    private StorySeekShizuoRoomMessage(string japanese, string english)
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
    #region -- 静雄の部屋での行動用  --
    /// <summary>
    /// Every field in this region is a parenthesised inner thought in both languages; none is
    /// spoken aloud.
    /// </summary>
    public static readonly IVFMessage Shirt
                = new VFMessage("（いつもの静雄のシャツだ。でもこの匂いって女物の香水…？）",
                 "(This is Shizuo's usual shirt. Wait, does this smell like perfume...?)");
    public static readonly IVFMessage Door
                = new VFMessage("（静雄が入浴中…。いまはドアを開けるよりやることがある気がする）", 
                       "(Shizuo's in the shower. If I opened the door now this would head in a whole new direction.)");
    public static readonly IVFMessage Towel
                = new VFMessage("（タオルなんか見てもしょうがないよね）",
                 "(The towel's not going to tell me anything.)");
    public static readonly IVFMessage Book
                = new VFMessage("（誰と行ったんだろう、温泉…）",
                 "(I wonder who he went to that hot spring with...)");
    public static readonly IVFMessage Key
                = new VFMessage("（部屋の鍵に車の鍵…特に怪しい物はなさそう）",
                 "(House keys, car keys... Nothing particularly suspicious here.)");
    /// <summary>
    /// StrapItem1 and StrapItem2 form one two-step thought, read in suffix order. The second
    /// Japanese literal contains a doubled dash as part of its text.
    /// </summary>
    public static readonly IVFMessage StrapItem1
                = new VFMessage("（これって、ゆりからもらった写真に映ってたやつ…）",
                 "(This is what I saw in that picture from Yuri...)");
    public static readonly IVFMessage StrapItem2
                = new VFMessage("（私のために買ってきてくれた——わけ、ないよね）",
                 "(Maybe he bought it for me? Hmm. Very doubtful.)");

    public static readonly IVFMessage Smartphone
                = new VFMessage("（…さすがにケータイは見ちゃダメだ）",
                 "(I shouldn't snoop around in his phone.)");
    public static readonly IVFMessage Wallet
                = new VFMessage("（彼氏とはいえ財布の中を見るのはちょっと…）",
                 "(I know he's my boyfriend, but it's still his wallet.)");

    public static readonly IVFMessage Camera
                = new VFMessage("（電源が入らない…電池切れかな？）",
                 "(It won't turn on. I guess the battery died.)");

    public static readonly IVFMessage Poach
                = new VFMessage("（旅行用のアメニティが入ってる）",
                 "(There are travel-sized things for his trip in here.)");
    #endregion
}
