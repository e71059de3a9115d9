/*
 * Holds the lines shown when objects in one office scene are examined, each as a static VFMessage
 * that pairs a Japanese text with an English one. The class derives from AbstractVFMessage, and an
 * instance of it wraps one string that its overridden Japanese and English properties both return.
 * None of the static fields use this class's own constructors; all of them are plain VFMessage
 * instances.
 */
using LANNEZO.Core;

public class StorySeekKashiOfficeMessage : AbstractVFMessage {

    private string _Japanese;

    private string _English;

    /// <summary>
    /// Chains to the private constructor with the same string twice. For example, new
    /// StorySeekKashiOfficeMessage("x") returns "x" from both Japanese and English.
    /// </summary>
    public StorySeekKashiOfficeMessage(string japanese) 
        : this(japanese, japanese)
    {}

    /// <summary>
    /// Within this class, only the public constructor calls this one, so instances built here
    /// always hold equal texts in both fields.
    /// </summary>
    private StorySeekKashiOfficeMessage(string japanese, string english) 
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

        /// <summary>
        /// Each field is built once, when the type's static fields initialize, and the same object
        /// is shared by every reader. readonly blocks reassignment, and the declared type is
        /// IVFMessage rather than this class.
        /// </summary>
        public static readonly IVFMessage Hole
                    = new VFMessage("（壁にいくつか穴がある…どうしたんだろう）"
                                  , "(What's with these holes in the wall...?)");

        public static readonly IVFMessage Dustbox
                    = new VFMessage("（本当に割っちゃってる…樫さんって相当おっちょこちょい？）"
                                  , "(That's broken... Toya must be seriously clumsy.)");

        public static readonly IVFMessage Whiteboard1
                    = new VFMessage("（従業員の出勤表みたい）"
                                  , "(A timetable for his staff.)");

        public static readonly IVFMessage Whiteboard2
                    = new VFMessage("（ゆりが言ってたけど…この人達全員イケメンなのかな？）"
                                  , "(Yuri mentioned something about them all being hot... I wonder if that's true.)");


        public static readonly IVFMessage Poster
                    = new VFMessage("（美味しそうなスイーツのポスター…もしかして樫さんが作ったものかな？）"
                                  , "(A poster of delicious-looking food... Maybe this is something Toya made.)");

        public static readonly IVFMessage Design1
                    = new VFMessage("（さっきのデザイン画、なんの裏に書いたんだろう？）"
                                  , "(What's on the back of this design picture?)");

        public static readonly IVFMessage Design2
                    = new VFMessage("（弁護士から樫さん宛の治療費請求書だ）"
                                  , "(A medical expenses bill from a lawyer addressed to Toya.)");

        public static readonly IVFMessage Magazine
                    = new VFMessage("（樫さんの特集記事が載ってる！パティシエなだけあるなぁ）"
                                  , "(A special on Toya! Very impressive.)");

        public static readonly IVFMessage Book
                    = new VFMessage("（全部お菓子作りの本だ！勉強熱心なんだな）"
                                  , "(Nothing but books on baking! Someone's studious.)");

        public static readonly IVFMessage Pc
                    = new VFMessage("（電源は入ってないみたい）"
                                  , "(It's turned off.)");
}
