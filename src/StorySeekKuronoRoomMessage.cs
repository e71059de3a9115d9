/*
 * Supplies the examine lines for one character's room as static VFMessage pairs, one per object or
 * per step of a short sequence. The class also derives from AbstractVFMessage, so an instance can
 * wrap a single string. That string comes back unchanged from both the Japanese and English
 * overrides. The static fields do not depend on that instance path; they only pass two literals to
 * VFMessage.
 */
using LANNEZO.Core;

public class StorySeekKuronoRoomMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// Single-string form: the text is stored in both _Japanese and _English, so a request for
    /// either language returns the same string.
    /// </summary>
    public StorySeekKuronoRoomMessage(string japanese)
        : this(japanese, japanese)
    { }

    private StorySeekKuronoRoomMessage(string japanese, string english) {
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

    #region -- 玄野の部屋での行動用  --
    /// <summary>
    /// MyGuraduation1 and MyGuraduation2 read as one thought split across two lines, the second
    /// checking the first. If one is edited, keep the pair consistent in both languages.
    /// </summary>
    public static readonly IVFMessage MyGuraduation1
                = new VFMessage("（中・高の卒業アルバムがある…！玄野くんの学生時代の写真とか超見たい…！）" ,
                          "(Aww, a graduation album...! I'd kill to see what he looked like back in middle school!)");

        public static readonly IVFMessage MyGuraduation2
                    = new VFMessage("（でも、いくら何でも勝手に見るのは失礼だよね…）",
                              "(Okay, I can't just go snooping through everything... That's just plain rude.)");

        public static readonly IVFMessage Photo
                    = new VFMessage("（大学の卒業式の集合写真が貼ってある…玄野くん、やっぱり昔からイケメンだな）",
                               "(A photo from his graduation... Azusa's always been good looking, hasn't he.)");

        /// <summary>
        /// DocumentBox1 to DocumentBox4 form one sequence, read in suffix order. DocumentBox2 has
        /// no brackets in either language, which marks plain narration. The other three are
        /// parenthesised inner thoughts.
        /// </summary>
        public static readonly IVFMessage DocumentBox1
                    = new VFMessage("（なんだろうこれ…オシャレな雑誌でも入ってるのかな？玄野くんの趣味が知れるかも！）",
                              "(What's this...? Maybe some fashion magazine is in here... Ooh, this could be a good chance to find out Azusa's taste!)");

        public static readonly IVFMessage DocumentBox2
                    = new VFMessage("開けてみると、中には封筒が何枚か入っていた。",
                              "I open it and find several envelopes inside.");

        public static readonly IVFMessage DocumentBox3
                    = new VFMessage("（これって、現金書留の封筒？なんでこんなに書留用の封筒があるんだろう？）",
                              "(Money envelopes? What would he be doing getting paid in cash through the mail? And so many...)");

        public static readonly IVFMessage DocumentBox4
                    = new VFMessage("（錦織華那子…なんのお金なんだろう…）",
                              "(Kanako Nishikori... What could you be doing, sending all this money to Azusa...?)");

        public static readonly IVFMessage PotPlant
                    = new VFMessage("（観葉植物だ。玄野くん、インテリアもオシャレだな）",
                               "(Ooh, plants. He's got such good taste in interior design.)");

        public static readonly IVFMessage Sofa
                    = new VFMessage("（このソファ、すわり心地すごくいいんだよね…って、目的を見失うところだった）",
                               "(Ooh, this couch is so nice and comfy......... Whoops. Almost forgot what I was doing.)");

        public static readonly IVFMessage Sundries
                    = new VFMessage("（雑貨も玄野くんっぽいな。遊び心があるっていうか）",
                               "(This is Azusa's style... He's a fun-loving guy, clearly.)");

        #endregion
}
