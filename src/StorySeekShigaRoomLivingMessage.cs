/*
 * Supplies three examine remarks for a living room as static VFMessage pairs. Each instance of the
 * class itself wraps a single string that the Japanese and English overrides both return.
 */
using LANNEZO.Core;

public class StorySeekShigaRoomLivingMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// Stores the single argument in both fields, so the two language properties cannot differ for
    /// instances made this way.
    /// </summary>
    public StorySeekShigaRoomLivingMessage(string japanese) 
        : this(japanese, japanese) { }

    private StorySeekShigaRoomLivingMessage(string japanese, string english) {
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

    public static readonly IVFMessage Tv
                = new VFMessage("（インターネット対応のテレビだ！最新モデルだし結構高いんだろうな…！）",
                                "(It's an Internet TV! Brand-new model... must be expensive!)");

    public static readonly IVFMessage Battery
                    = new VFMessage("（ん？なんでバッテリーが３つもあるんだろう？）",
                                    "(Hmm? Why are there three phone chargers?)");

    public static readonly IVFMessage TabletPc
                    = new VFMessage("（さすがにロックかけてるよね…って、ロックがかかってなくても中は見ないけどね！）", 
                                     "(Of course it's locked. I wouldn't check even if it wasn't, though!)");
}
