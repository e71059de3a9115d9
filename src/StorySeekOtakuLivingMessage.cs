/*
 * Gives the remarks for examining objects in a living room during an escape scene, one static
 * VFMessage pair per object, with the Japanese text first and the English second. The class
 * derives from AbstractVFMessage. Its public constructor stores one string for both languages, so
 * the Japanese and English overrides then return identical text.
 */
using LANNEZO.Core;

public class StorySeekOtakuLivingMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// The single argument is reused as the English text, so English equals Japanese for instances
    /// built this way.
    /// </summary>
    public StorySeekOtakuLivingMessage(string japanese) 
        : this(japanese, japanese) { }

    private StorySeekOtakuLivingMessage(string japanese, string english) {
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

        public static readonly IVFMessage Handkerchief
                    = new VFMessage("（薬品の匂いがする…これを嗅がされて気を失ったんだ…。犯人はどうやってこの薬品を入手したんだろう）",
                    "(Smells like chemicals... This must be what knocked me out. How'd the culprit get hold of this stuff?)"); 

        public static readonly IVFMessage Window
                    = new VFMessage("（マンションの高層階？この高さじゃ飛び降りるわけにもいかないし…）",
                                  "(Is this the top floor of an apartment building? Way too far down to jump...)");

        public static readonly IVFMessage Bookshelf
                    = new VFMessage("（色んなジャンルの雑誌が置いてある。これだけじゃ犯人は特定できなそう…）",
                                  "(Lots of genres here. Not much of a hint about who the culprit is...)");

        public static readonly IVFMessage Tv
                    = new VFMessage("（テレビ見てる場合じゃないよね）",
                                  "(This is no time to be watching TV.)");

        public static readonly IVFMessage Rug
                    = new VFMessage("（大きいラグ…特に怪しい物はないか）",
                                  "(A large rug... Nothing suspicious about that.)");

        public static readonly IVFMessage IdlePoster
                    = new VFMessage("（な、なにゃみー！？）",
                                  "(Nanyami!?)");

        public static readonly IVFMessage Door1
                    = new VFMessage("（物音が聞こえる…やっぱり犯人は隣の部屋にいるんだ。）",
                                  "(I hear someone moving around... The culprit must be in the next room.)");

        /// <summary>
        /// Door2 is a spoken line: the Japanese uses corner brackets and the English embeds double
        /// quotes escaped as \". Door1 and the other fields are parenthesised inner thoughts.
        /// </summary>
        public static readonly IVFMessage Door2
                    = new VFMessage("「玄関からの脱出は無理ね…」",
                                  "\"Guess it would be impossible to make a break for it...\"");

        public static readonly IVFMessage Desk
                    = new VFMessage("（デスクなのに何も置いてない…）",
                                  "(There's nothing on this desk.)");
}
