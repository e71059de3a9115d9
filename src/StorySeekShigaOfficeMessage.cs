/*
 * Lists the remarks for tidying or examining an office, as static VFMessage pairs of Japanese and
 * English literals, one per object or per step. Like its siblings, the class derives from
 * AbstractVFMessage and can hold one string that both of its language overrides return.
 */
using LANNEZO.Core;

public class StorySeekShigaOfficeMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// Duplicates the argument into both backing fields, so English returns the Japanese text.
    /// </summary>
    public StorySeekShigaOfficeMessage(string japanese) 
        : this(japanese, japanese) { }

    private StorySeekShigaOfficeMessage(string japanese, string english) {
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

        /// <summary>
        /// MahjongSheet, Tissues1 and PromissoryNote1 are spoken lines in corner brackets or
        /// escaped quotes. Tissues2 and PromissoryNote2 are the thoughts that follow, so each
        /// numbered pair reads as a remark and then a reaction.
        /// </summary>
        public static readonly IVFMessage MahjongSheet
                = new VFMessage ("「これ、さっきの患者さんとの麻雀の表かな。志賀さんダントツに負けてるんだけど…」",
                                 "\"These are the scores from the Mahjong game with the patients. Sotaro's on a major losing streak.\"");

        public static readonly IVFMessage Tissues1
                    = new VFMessage("「これってサラ金のティッシュだよね…」"
                                   , "\"This flyer is advertising for a loan company...\"");

        public static readonly IVFMessage Tissues2
                    = new VFMessage("（街で配ってたのをもらった…んだよね？）"
                                   , "(I'm sure someone was just passing them out and he picked one up... Right?)");

        /// <summary>
        /// The amount appears in full-width digits in the Japanese and as words in the English. If
        /// the figure changes, edit both texts together so they stay in agreement.
        /// </summary>
        public static readonly IVFMessage PromissoryNote1
                    = new VFMessage("「借金の借用書！？金額は…５００万？…でも、これ借り主欄が書かれてない」"
                                    , "\"A promissory note for the sum of... 5 million yen!? Doesn't say who's borrowing the money, though...\"");

        public static readonly IVFMessage PromissoryNote2
                    = new VFMessage("（まさか志賀さんが借り主なんじゃないよね…）"
                                   , "(I can't imagine Sotaro taking out a loan...)");

        public static readonly IVFMessage Binder
                    = new VFMessage("（仕事の書類かな？見ないでおこう）"
                                   , "(Is that a work document? I'd better not look at it.)");

        public static readonly IVFMessage Chair
                    = new VFMessage("（さすがに良い椅子に座ってるな）"
                                   , "(This is a pretty decent chair. Nice.)");

        public static readonly IVFMessage Calendar
                    = new VFMessage("（カレンダーは・・・片付けなくてもいいよね）"
                                   , "(A calendar, huh? I doubt that needs tidying up.)");
}
