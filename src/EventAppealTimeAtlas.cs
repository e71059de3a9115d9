using LANNEZO.Core;

/// <summary>
/// Atlasクラスの記述。
/// </summary>
public class EventAppealTimeAtlas : AbstractVFResourceAtlas
{
    /// <summary>
    /// ResourceAtlas 生成用
    /// </summary>
    public static readonly IVFResourceAtlas ResourceAtlas = new EventAppealTimeAtlas();

    /// <summary> コインショップボタン </summary>
    public static readonly IVFSprite EventCoinShopButton = new Sprite("button_event_appealtime_shop");

    /// <summary> トップ画面に表示する現在所持モテ度スコア枠 </summary>
    public static readonly IVFSprite EventTopCurrentMotedoScoreFrame = new Sprite("object_event_appealtime_motedo_score_base");

    /// <summary> トップ画面に表示する最終目標値までのモテ度ポイント差 </summary>
    public static readonly IVFSprite EventGapToGoalmotedoScoreFrame = new Sprite("object_event_appealtime_motedo_base");

    /// <summary> 演出発動画面に表示する必要スタミナ数 </summary>
    public static readonly IVFSprite EventStaminaCountBase = new Sprite("object_event_appealtime_stamina_other_base");

    /// <summary> 演出結果 Excellentアイコン </summary>
    public static readonly IVFSprite EventResultExcellentIcon = new Sprite("object_event_appealtime_result_great_success");

    /// <summary> 演出結果 Goodアイコン </summary>
    public static readonly IVFSprite EventResultGoodIcon = new Sprite("object_event_appealtime_result_success");

    /// <summary> 演出結果画面で獲得スコアを表示する際のTexture </summary>
    public static readonly IVFSprite EventGotMotedoScoreFrame = new Sprite("object_event_appealtime_motedo_score_get_base");

    /// <summary> 演出結果画面に表示する現在のモテ度順位枠 </summary>
    public static readonly IVFSprite EventGotMotedoRankingFrame = new Sprite("object_event_appealtime_result_motedo_ranking_base");

    /// <summary> 演出結果画面に表示する現在のモテ度スコア枠 </summary>
    public static readonly IVFSprite EventResultCurrentMotedoScoreFrame = new Sprite("object_event_appealtime_result_motedo_score_base");

    /// <summary> 演出結果画面で獲得モテ度ポイントのRandomコメント表示の際のTexture </summary>
    public static readonly IVFSprite EventRandomCommentBase = new Sprite("object_event_appealtime_comment_base_slice");

    /// <summary> 演出結果画面に表示するTapボタン </summary>
    public static readonly IVFSprite EventTapButton = new Sprite("button_event_appealtime_result_tap");

    /// <summary> 演出結果フィーバー表示用画像１ </summary>
    public static readonly IVFSprite EventAppealTimeFeverIcon1 = new Sprite("object_event_appealtime_result_fever_01");

    /// <summary> 演出結果フィーバー表示用画像２ </summary>
    public static readonly IVFSprite EventAppealTimeFeverIcon2 = new Sprite("object_event_appealtime_result_fever_02");

    /// <summary> 演出結果フィーバー獲得用画像 </summary>
    public static readonly IVFSprite EventAppealTimeResultFever = new Sprite("object_event_appealtime_result_get_motedo_fever");


    // 以下は演出アイテム画面で使われる //

    /// <summary> 演出アイテム画面のフッター </summary>
    public static readonly IVFSprite BgEventAppealtimeItemFooter = new Sprite("bg_event_appealtime_item_footer");

    /// <summary> 演出アイテム画面のドゥービィナ </summary>
    public static readonly IVFSprite ObjectEventAppealtimeDoubtyna = new Sprite("object_event_appealtime_doubtyna");

    /// <summary> 演出アイテム画面で使われるChoiceボタンのOff </summary>
    public static readonly IVFSprite ButtonEventAppealtimeItemChoiceOff = new Sprite("button_event_appealtime_item_choice_off");

    /// <summary> 演出アイテム画面で使われるChoiceボタンのOn </summary>
    public static readonly IVFSprite ButtonEventAppealtimeItemChoiceOn = new Sprite("button_event_appealtime_item_choice_on");

    /// <summary> 演出アイテム画面で使われるSpecial Feverボタンのoff </summary>
    public static readonly IVFSprite ButtonEventAppealtimeItemSpecialFeverOff = new Sprite("button_event_appealtime_item_special_fever_off");

    /// <summary> 演出アイテム画面で使われるSpecial Feverボタンのon </summary>
    public static readonly IVFSprite ButtonEventAppealtimeItemSpecialFeverOn = new Sprite("button_event_appealtime_item_special_fever_on");

    /// <summary> 演出アイテム画面で使われるTimeボタンのoff </summary>
    public static readonly IVFSprite ButtonEventAppealtimeItemTimeOff = new Sprite("button_event_appealtime_item_time_off");

    /// <summary> 演出アイテム画面で使われるTimeボタンのon </summary>
    public static readonly IVFSprite ButtonEventAppealtimeItemTimeOn = new Sprite("button_event_appealtime_item_time_on");

    //演出 説明のボタン
    public static readonly IVFSprite ButtonEventAppealtimeExplain = new Sprite("button_event_appealtime_explain");

    // 演出：トップボタン
    public static readonly IVFSprite ButtonEventAppealtimeTop = new Sprite("button_event_appealtime_top");

    // 演出画面 吹き出し ドゥービィナ
    public static readonly IVFSprite ObjectEventAppealtimeDoubtynaComment = new Sprite("object_event_appealtime_doubtyna_comment");

    /// <summary>
    /// IVFSpriteの実装。
    /// </summary>
    private class Sprite : VFSprite
    {
        /// <summary>
        /// Every sprite field passes ResourceAtlas to this constructor. Static field initializers
        /// run in textual order, so ResourceAtlas must stay declared above all sprite fields; if it
        /// were moved below them, the sprites would be built with a null atlas. Each name string is
        /// a sprite name within this atlas, so renaming a sprite in the atlas breaks the matching
        /// field.
        /// </summary>
        public Sprite(string name)
            : base(ResourceAtlas, name)
        {
        }
    }

    /// <summary>
    /// 本クラスのAtlas名の取得
    /// </summary>
    protected override string Name
    {
        // AtlasName is a const, so unlike ResourceAtlas its value does not depend on the order of
        // static initializers.
        get { return AtlasName; }
    }

    /// <summary>
    /// 本クラスのAtlas格納ディレクトリの取得
    /// </summary>
    protected override IVFLocalDirectory LocalDir
    {
        // Directory that holds this atlas. Together with Name it identifies the stored atlas, so
        // both must match it.
        get { return ResourceDirectory.EventAppealTimeAtlas; }
    }

    /// <summary>
    /// 本クラスのAtlas名
    /// </summary>
    private const string AtlasName = "EventAppealTimeAtlas";

}
