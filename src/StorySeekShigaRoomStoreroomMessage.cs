/*
 * Holds the examine remarks for a storeroom as static VFMessage pairs of Japanese and English
 * literals. The class derives from AbstractVFMessage, and its own instances return one wrapped
 * string for both languages.
 */
using LANNEZO.Core;

public class StorySeekShigaRoomStoreroomMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// Sends the same text to the private constructor twice. For example, "z" becomes both
    /// _Japanese and _English.
    /// </summary>
    public StorySeekShigaRoomStoreroomMessage(string japanese) 
        : this(japanese, japanese) { }

    private StorySeekShigaRoomStoreroomMessage(string japanese, string english) {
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


    public static readonly IVFMessage Curtain
                = new VFMessage("（カーテンの大きさからすると…この部屋のものっぽい。なんで取り外してあるんだろう）",
                                "(This curtain is massive... It looks like it'd fit on the window here. I wonder why he took it down...)");

    public static readonly IVFMessage Iron
                    = new VFMessage("（さっき言ってた、ハウスキーパーさんが使うのかな？）",
                                    "(He's hired a maid, right? He said so a little while ago...)");

    public static readonly IVFMessage Window
                    = new VFMessage("（物置部屋なのに、紫外線対策…お金持ちは考えることが違うなー）",
                                    "(A UV-blocking film for a junk room? Damn rich people...)");
}
