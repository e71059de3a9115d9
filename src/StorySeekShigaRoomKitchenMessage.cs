/*
 * Holds the thoughts shown while examining objects in a kitchen, as static VFMessage pairs with
 * the Japanese text first and the English second. The class derives from AbstractVFMessage. An
 * instance built through its public constructor returns one stored string for both languages.
 */
using LANNEZO.Core;

public class StorySeekShigaRoomKitchenMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// With only one argument, _English is set to the Japanese string, so both overrides return the
    /// same text.
    /// </summary>
    public StorySeekShigaRoomKitchenMessage(string japanese) 
        : this(japanese, japanese) { }

    private StorySeekShigaRoomKitchenMessage(string japanese, string english) {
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

        public static readonly IVFMessage Box
                    = new VFMessage("（配送伝票に「差出人：志賀ゆう子」同じ志賀姓…お母さんからの荷物かな？）",
                    "(A delivery slip. Sender: Yuko Shiga. Same last name... Could this be from his mom?)"); 

        /// <summary>
        /// Memo1's Japanese nests a corner-bracketed quotation inside parentheses. The English
        /// mirrors this with escaped double quotes inside parentheses, so the nesting must stay
        /// balanced in both strings.
        /// </summary>
        public static readonly IVFMessage Memo1
                    = new VFMessage("（「あまり無理なさらないように。母より」…）",
                                  "(\"Don't work too hard. Love, Mom.\")");

        public static readonly IVFMessage Memo2
                    = new VFMessage("（お母さんからのメモだ。ダンボールの中に入ってたのかな？）",
                                    "(A note from his mom. It must've been in the box.)");

        public static readonly IVFMessage Vegetables
                    = new VFMessage("（前に言ってた、実家から送られてきた野菜かな？）", 
                                    "(These must be the vegetables his family sent him...)");

        public static readonly IVFMessage Wine
                    = new VFMessage("（まだ飲んでないみたいだけど…これから飲むつもりだったのかな？）", 
                                    "(He still hasn't touched it... I wonder if he's planning to.)");

        public static readonly IVFMessage Sink
                    = new VFMessage("（さすが、シンクもピッカピカ…！ハウスキーパーさんが綺麗にしてるんだろうな…）",
                                    "(Phew! This is one shiny sink! This has got to be the work of a maid...)");
}
