/*
 * Provides the remarks for examining one character's room as static VFMessage pairs of Japanese
 * and English literals. Most are single thoughts, and two short numbered pairs continue a thought
 * across two lines. The class derives from AbstractVFMessage, and its own instances hold one
 * string that both language overrides return.
 */
using LANNEZO.Core;

public class StorySeekYuikawaRoomMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// The single argument fills both backing fields, so instances built here return identical text
    /// for Japanese and English.
    /// </summary>
    public StorySeekYuikawaRoomMessage(string japanese) 
        : this(japanese, japanese) { }

    private StorySeekYuikawaRoomMessage(string japanese, string english)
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
    #region -- 唯川の部屋での行動用 --
    /// <summary>
    /// Dustbox1 and Dustbox2 read as one continued thought, and Bottle1 and Bottle2 likewise; the
    /// suffix gives the reading order.
    /// </summary>
    public static readonly IVFMessage Dustbox1
                = new VFMessage("（大量のお酒の缶が捨ててある！)",
                 "(My god, look at all of these cans!)");
    public static readonly IVFMessage Dustbox2
                = new VFMessage("(しかもロング缶ばっかり…家ではけっこー飲むんだ）",
                 "(Tall cans, all of them... He's quite the drinker in the privacy of his own home.)");


    public static readonly IVFMessage Bottle1
                = new VFMessage("（全部開封していない…）",
                 "(They're not opened yet...)");
    public static readonly IVFMessage Bottle2
                = new VFMessage("（私と２人の時は飲まないけど、唯川くんってお酒飲んだらどうなるんだろう…）",
                 "(He won't drink when he's around me. I wonder what he's like when he's had a few...)");

    public static readonly IVFMessage EspressoMachine 
                = new VFMessage("（前コーヒー飲めないって言ってなかった？なんであるんだろう…）",
                 "(Didn't he say he couldn't drink coffee? ...So then what's he doing with this?)");
    public static readonly IVFMessage PanAndKettle
                = new VFMessage("（キッチン用品が出しっぱなし…自炊とかするのかな？）",
                 "(He left these out... I wonder if he cooks.)");

    public static readonly IVFMessage Curtain
                = new VFMessage("（ボタニカル柄のカーテンなんて、意外と唯川くんってフェミニン系？）",
                 "(Awfully flowery for someone like Itaru. Maybe he has more of a feminine touch than I thought...)");

    public static readonly IVFMessage Magazine
                = new VFMessage("（こ、これは…！何か別の理由があって買ったと信じたい）",
                 "(Wh-What the! I...I'm just going to assume he has some OTHER reason for buying these.)");

    /// <summary>
    /// Calendar's Japanese contains a lowercase Latin-letter word, which the English renders
    /// capitalised. Both are plain string content, shown as written.
    /// </summary>
    public static readonly IVFMessage Calendar
                = new VFMessage("（ayano今月分振込って書いてある…ayanoって誰？今月分ってなに？）",
                 "(What is this about a monthly payment to Ayano...? Who's Ayano? He pays her monthly?)");

    public static readonly IVFMessage Tv
                = new VFMessage("（大きいテレビ…何インチなんだろう？）",
                 "(That's one big-ass TV... How many inches must it be?)");

    /// <summary>
    /// Sofa is the last entry in the region; the #endregion below closes the group that opened
    /// before Dustbox1.
    /// </summary>
    public static readonly IVFMessage Sofa
                = new VFMessage("（広々としてて、２人で座るには丁度いいみたい）",
                 "(Nice and spacious, perfect for two people.)");
    #endregion
}
