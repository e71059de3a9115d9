/*
 * Provides the dialogue for investigating a room with several companions present, as static
 * VFMessage pairs grouped by examined object. Most objects get a run of numbered fields that
 * together form one exchange, read in suffix order. A few get a single remark. The bracket style
 * marks the voice: corner brackets in Japanese and escaped double quotes in English for speech,
 * parentheses for inner thought, and no brackets for narration. As an AbstractVFMessage, the class
 * can also wrap one string that both language overrides return.
 */
using LANNEZO.Core;

public class StorySeekOtakuRoomMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// Passes the one string as both texts; for example, new StorySeekOtakuRoomMessage("a") makes
    /// both Japanese and English return "a".
    /// </summary>
    public StorySeekOtakuRoomMessage(string japanese) 
        : this(japanese, japanese) { }

    /// <summary>
    /// Private, so this pairing of separate texts is reachable only from inside the class. Here
    /// only the constructor chain above reaches it.
    /// </summary>
    private StorySeekOtakuRoomMessage(string japanese, string english) {
        _Japanese = japanese;

        _English = english;
    }
        /// <summary>
        /// Each override returns its backing field as stored, with no fallback. An instance built
        /// from null therefore yields null for both languages.
        /// </summary>
        protected override string Japanese
        {
            get { return _Japanese; }
        }

        protected override string English
        {
            get { return _English; }
        }

    #region -- オタクの部屋での行動用  --
    /// <summary>
    /// Memo1 to Memo6 are spoken lines, alternating between speakers. Memo7 and Memo8 then turn to
    /// the narrator's inner thought, so the bracket style changes partway through the run.
    /// </summary>
    public static readonly IVFMessage Memo1
                    = new VFMessage("「なにこれ…？」", "\"What is this...?\"");

        public static readonly IVFMessage Memo2
                    = new VFMessage("「郵便番号？電話番号？」", "\"Postal code? Phone number?\"");

        public static readonly IVFMessage Memo3
                    = new VFMessage("「どちらも二桁ずつ分けたりしないし、そもそも数字の数が足りないだろう」"
                                  ,"\"Doesn't really work for either of those - plus it's the wrong number of digits.\"");

        public static readonly IVFMessage Memo4
                    = new VFMessage("「それともポケベルの番号か？」", "\"Maybe it's a pager number.\"");

        public static readonly IVFMessage Memo5
                    = new VFMessage("「ポケベルなんてイマドキ誰が使ってるんだよ」"
                                  , "\"Then again, who uses pagers these days?\"");

        public static readonly IVFMessage Memo6
                    = new VFMessage("「これが犯人につながるヒントになるの？」"
                                  , "\"Is this a hint as to the identity of the culprit?\"");

        public static readonly IVFMessage Memo7
                    = new VFMessage("（うーん、この数字どこかで見覚えが…）"
                                  ,"(Hmm... I feel like I've seen these numbers before.)");

        public static readonly IVFMessage Memo8
                    = new VFMessage("（最近減ったり増えたりしたような…）",
                                    "(They've been going up and down a bit lately, actually.)");

        /// <summary>
        /// Dustbox1 and Dustbox2 are thoughts. Dustbox3 is narration, so neither of its strings has
        /// brackets. Dustbox4 is a quoted reply from another speaker, and Dustbox5 returns to
        /// thought. Renumbering any of them changes the reading order.
        /// </summary>
        public static readonly IVFMessage Dustbox1
                    = new VFMessage("（このガーゼ、まだ新しい）", "(This gauze is still new.)");

        public static readonly IVFMessage Dustbox2
                    = new VFMessage("（そういえば唯川くん、手の甲を怪我してる…）"
                                  , "(Now that I think of it, Itaru has a cut on the back of his hand...)");

        public static readonly IVFMessage Dustbox3
                    = new VFMessage("唯川くんは、私の視線に気付くとその手を慌てて後ろに隠した。"
                                  ,"The moment I lay eyes on Itaru he hurries to hide that hand, too.");

        public static readonly IVFMessage Dustbox4
                    = new VFMessage("「さっき慌てて部屋に入った時にケガしたみたいだな、たぶん」"
                                  ,"\"He probably just hurt himself in the rush into the apartment. Yeah.\"");

        public static readonly IVFMessage Dustbox5
                    = new VFMessage("（それって、私が拉致された時に引っ掻いた傷じゃないの…？）"
                                   ,"(It wouldn't have come from kidnapping me, would it?)");

        /// <summary>
        /// PosterFront1 and PosterFront2 are a spoken question and answer, and PosterFront3 is the
        /// thought that follows them.
        /// </summary>
        public static readonly IVFMessage PosterFront1
                    = new VFMessage("「このポスターって…なにゃみーのだよね？」"
                                  ,"\"This is a poster of Nanyami, isn't it?\"");

        public static readonly IVFMessage PosterFront2
                    = new VFMessage("「そうみたいだな。そもそも部屋全体がなにゃみー一色だが」"
                                  ,"\"Looks like. Geez, this whole ROOM is Nanyami.\"");

        public static readonly IVFMessage PosterFront3
                    = new VFMessage("（犯人がなにゃみ－ファンなのは間違いなさそう…）"
                                  ,"(The culprit is definitely a Nanyami fan.)");

        /// <summary>
        /// Window stands alone, with no numbered follow-up lines.
        /// </summary>
        public static readonly IVFMessage Window
                    = new VFMessage("（いたって普通の窓みたい）", "(Seems to just be a regular window.)");

        /// <summary>
        /// Panel1 to Panel4 alternate speakers throughout; each is a spoken line in both languages.
        /// </summary>
        public static readonly IVFMessage Panel1
                    = new VFMessage("「これって…」", "\"Is this....?\"");

        public static readonly IVFMessage Panel2
                    = new VFMessage("「等身大パネルだね。多分非売品のものだよ」"
                                  ,"\"A life-sized cutout. I bet you can't buy this anywhere.\"");  

        public static readonly IVFMessage Panel3
                    = new VFMessage("「やけに詳しいな」", "\"That's super suspicious.\"");

        public static readonly IVFMessage Panel4
                    = new VFMessage("「別に…一般的な話をしただけですよ」"
                                   ,"\"Nah... That's just standard.\"");

        public static readonly IVFMessage Pamphlet1
                    = new VFMessage("「このマンションのパンフレットか」"
                                  , "\"Hmm. A brochure for this building, it looks like.\"");

        /// <summary>
        /// The Japanese literal uses full-width digits and letters; they are ordinary characters in
        /// the string and need no conversion before display.
        /// </summary>
        public static readonly IVFMessage Pamphlet2
                    = new VFMessage("「２ＬＤＫ１億５千万円！？高っ！！」"
                                  ,"\"Whoa, a two-bedroom here costs 150 million yen? That's crazy!\"");

        public static readonly IVFMessage Pamphlet3
                    = new VFMessage("「ここは、六本木の一等地だからね。政界・財界人が多く住むマンションで有名だよ」"
                                  , "\"Makes sense for Roppongi, though. Lots of politicians and bankers in the area.\"");

        /// <summary>
        /// Pamphlet4 closes the brochure exchange with a thought rather than speech.
        /// </summary>
        public static readonly IVFMessage Pamphlet4
                    = new VFMessage("（そうなんだ…って、室井さんなんかやけに詳しくない？）"
                                   , "(Oh I see... Kunio's weirdly knowledgeable about this, isn't he?)");

        /// <summary>
        /// PosterRight1 and PosterRight2 are spoken, and PosterRight3 is the narrator's reaction to
        /// them.
        /// </summary>
        public static readonly IVFMessage PosterRight1
                    = new VFMessage("「ここにもなにゃみーのポスター…」", 
                                     "\"More Nanyami posters over here...\"");

        public static readonly IVFMessage PosterRight2
                    = new VFMessage("「枕元に貼るなんて、なかなかやるね」"
                                   , "\"Wow, right next to the pillow, too. That's enterprising.\"");

        public static readonly IVFMessage PosterRight3
                    = new VFMessage("（矢澤さん、感心してる…）"
                                  , "(Joe looks pleased...)");

        public static readonly IVFMessage Bed1
                    = new VFMessage("「ベッドカバーまでなにゃみー…」"
                                  , "\"There's even a Nanyami comforter.\"");

        public static readonly IVFMessage Bed2
                    = new VFMessage("「結構なファンみたいだな」", "\"Must be a huge fan.\"");

        /// <summary>
        /// Door and IdleCostume are single remarks, each a parenthesised thought in both languages.
        /// </summary>
        public static readonly IVFMessage Door
                    = new VFMessage("（この部屋への入口はここだけか）",
                                    "(This is the only entrance to the room, it looks like.)");

        public static readonly IVFMessage IdleCostume
                    = new VFMessage("（新品？まさか犯人はこの衣装を私に着せようとしてたとか…！？）",
                                    "(Is this new? I hope the culprit wasn't planning on making me wear it!)");

        /// <summary>
        /// CuffsButton1 and CuffsButton2 are thoughts, CuffsButton3 asks aloud, CuffsButton4 is the
        /// answer, and CuffsButton5 is the doubting thought. The run follows the pattern noticing,
        /// question, excuse, reaction.
        /// </summary>
        public static readonly IVFMessage CuffsButton1
                    = new VFMessage("（志賀さん…ジャケットのボタンが取れている…）"
                                   ,"(One of the buttons has come off of Sotaro's jacket.)");

        public static readonly IVFMessage CuffsButton2
                    = new VFMessage("（私を運んだ時に外れたんじゃ…！？）"
                                   ,"(Did it come loose when he attacked me!?)");

        public static readonly IVFMessage CuffsButton3
                    = new VFMessage("「これ、志賀さんのボタンじゃないですか？」"
                                   ,"\"Isn't this Sotaro's button?\"");

        public static readonly IVFMessage CuffsButton4
                    = new VFMessage("「あー、入ってくる時に慌ててどこかに引っ掛けたんだろうな」"
                                   ,"\"Ah, I guess it came loose when I rushed in here.\"");

        public static readonly IVFMessage CuffsButton5
                    = new VFMessage("（そんなに簡単にとれるもの！？）", "(Is it really that easy to lose a button!?)");

        /// <summary>
        /// Slippers1 to Slippers3 repeat the same pattern of question, answer and doubting thought.
        /// The #endregion below closes the group opened before Memo1.
        /// </summary>
        public static readonly IVFMessage Slippers1
                    = new VFMessage("「このスリッパ…誰か履いてきたんですか？」"
                                   ,"\"Who wore these slippers, anyway?\"");

        public static readonly IVFMessage Slippers2
                    = new VFMessage("「あ、それは俺が脱いだやつだよ。玄関にスリッパが置いてあったからさ…」"
                                   ,"\"Oh, those are the ones I took off. There were some sitting in the hallway.\""); 

        public static readonly IVFMessage Slippers3
                    = new VFMessage("（こんなところで、わざわざスリッパ履く？）"
                                  , "(Who would put on a pair of house slippers at a time like this?)");
        #endregion
}
