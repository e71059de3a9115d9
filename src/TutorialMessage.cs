/*
 * Holds the two-language texts of the tutorial popups for the accusation story, My Page presents
 * and event Flirt Time. Each popup is a static read-only VFMessage built from a Japanese string
 * and an English string, so callers refer to the fields by name and never create them. The
 * TutorialMessage type keeps its own pair of strings in two private fields and passes them to the
 * AbstractVFMessage base through the Japanese and English overrides. Its only public constructor
 * gives both languages the same text.
 */
using UnityEngine;

public class TutorialMessage : LANNEZO.Core.AbstractVFMessage
{
	/// <summary>
	/// Set once by the private constructor and never changed afterwards; the two overrides at the
	/// end of the class return them unchanged.
	/// </summary>
	private string _Japanese;
	private string _English;

	/// <summary>
	/// Passes the single argument as both texts, so a message built here returns the same string
	/// for Japanese and English, for example new TutorialMessage("abc") gives "abc" twice. A null
	/// argument is stored as null for both languages.
	/// </summary>
	public TutorialMessage(string japanese) : this(japanese, japanese)
	{
	}

	/// <summary>
	/// Only the public constructor calls this one, so outside code cannot give the two languages
	/// different texts through TutorialMessage; the popups below use VFMessage to do that.
	/// </summary>
	private TutorialMessage(string japanese, string english)
	{
		_Japanese = japanese;
		_English = english;
	}

	/// <summary>
	/// Every popup follows the same pattern: the first argument is the Japanese text and the second
	/// is the English text. Both strings carry the same bracketed tags around highlighted words,
	/// and explicit "\n" breaks lay out the lines, so an edit to one language should keep its
	/// markup balanced with the other. The English wording is a loose rendering with its own line
	/// breaks, not a line-for-line match.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TD00Popup1_1 = new LANNEZO.Core.VFMessage("[e3007e]FindFriend[ffffff]で\nカレや友達の投稿を\nチェックできます", "[ffffff]You can check out \nwhat he and your friends \nare posting on [e3007e]FindFriend[ffffff].");
	public static readonly LANNEZO.Core.IVFMessage TD00Popup3 = new LANNEZO.Core.VFMessage("[ffffff]怪しい[5acdc8]投稿[ffffff]や[5acdc8]写真[ffffff]は\n重要な[e3007e]「証拠」[ffffff]となります\n\n【写真】をTapしてください", "[ffffff]Any suspicious [5acdc8]posts \n[ffffff]or [5acdc8]pictures \n[ffffff]are important [e3007e]evidence[ffffff].\n\nTap the photo.");
	public static readonly LANNEZO.Core.IVFMessage TD00Popup4 = new LANNEZO.Core.VFMessage("[e3007e]証拠[ffffff]を獲得しました！\n\n[e3007e]コメント[ffffff]や[e3007e]プロフィール[ffffff]など、\n証拠は色んな所に隠れています\nこの調子で他の証拠も\n探してみよう♪", "[e3007e]Evidence [ffffff]acquired! \n\nLook for more evidence \nhiding in [e3007e]comments [ffffff]and [e3007e]profiles[ffffff].");
	public static readonly LANNEZO.Core.IVFMessage TD01Popup1 = new LANNEZO.Core.VFMessage("[ffffff]獲得した証拠は[e3007e]証拠BOX[ffffff]から\nいつでも確認できます", "[ffffff]You can go over your collected evidence \nin [e3007e]the Evidence Box[ffffff].");
	public static readonly LANNEZO.Core.IVFMessage TD02Popup1 = new LANNEZO.Core.VFMessage("[e3007e]TalkTime[ffffff]に送られてきた\n怪しい写真や\nスタンプも[e3007e]証拠[ffffff]になります\n\n【写真】をTapしてください", "[ffffff]Questionable stamps and pictures \nfrom [e3007e]TalkTime [ffffff]\nalso count as [e3007e]evidence[ffffff]. \n\nTap the photo.");
	public static readonly LANNEZO.Core.IVFMessage TD03Popup1 = new LANNEZO.Core.VFMessage("[ffffff]部屋の中に[e3007e]怪しいもの[ffffff]があります\n\nTapして調べてみよう！", "[ffffff]There are \n[e3007e]more suspicious items \n[ffffff]in the room! \n\nTap to search!");
	public static readonly LANNEZO.Core.IVFMessage TD03Popup2 = new LANNEZO.Core.VFMessage("[ffffff]さらに[e3007e]怪しいと思うもの[ffffff]を\nTapしてください", "[ffffff]There are even \n[e3007e]more suspicious items [ffffff]to tap.");
	/// <summary>
	/// Introduces the accusation part and points the player to Menu and Notes; the following TD04
	/// texts then explain the notes screen.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TD04Popup1_1 = new LANNEZO.Core.VFMessage("[ffffff]ここから[e3007e]ダウトパート[ffffff]です\n\n集めた証拠や情報を使って、\nカレの嘘を暴きましょう！", "[ffffff]Now for [e3007e]the accusation portion[ffffff], \nwhere you'll use the evidence \nyou gathered to call out the liar!");
	public static readonly LANNEZO.Core.IVFMessage TD04Popup1_2 = new LANNEZO.Core.VFMessage("[ffffff]もし、過去の情報を\n忘れてしまった時は、\n[e3007e]「メモ」[ffffff]を見返してみよう\n\n【Menu】をTapしてください", "[ffffff]If you've forgotten \nsome of what's happened, tap 'Menu' \nand then [e3007e]'Notes' [ffffff]to review your findings.");
	public static readonly LANNEZO.Core.IVFMessage TD04Popup2_1 = new LANNEZO.Core.VFMessage("[ffffff]ここには調べてきた情報が\n[e3007e]メモ[ffffff]されています\n\nキャラを選択すると\nカレの情報を確認できます", "[ffffff]Check what you've \ndiscovered about a guy \nwhenever you like.\n\nTap a name to check his info.");
	public static readonly LANNEZO.Core.IVFMessage TD04Popup2_2 = new LANNEZO.Core.VFMessage("[ffffff]メモはシナリオを読んでいるときに\n[e3007e]いつでも確認[ffffff]することが出来ます", "[ffffff]You can [e3007e]re-read \n[ffffff]the memos at any point \nduring the story.");
	/// <summary>
	/// TD07Popup1_1 and TD07Popup1_2 are meant to be shown in sequence: the first warns that a
	/// wrong final choice leads to a Bad End, and the second asks for option A to see that ending
	/// or option B to clear.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TD07Popup1_1 = new LANNEZO.Core.VFMessage("[e3007e]最後の選択[ffffff]はダウトパートの\n重要な選択肢です\n\nこの選択を間違えると、\n[5acdc8]BADEND[ffffff]に向かいます…", "[e3007e]Your final choice \n[ffffff]during the accusation portion \nis very important. \n\nA wrong answer means \n[5acdc8]a Bad End...");
	public static readonly LANNEZO.Core.IVFMessage TD07Popup1_2 = new LANNEZO.Core.VFMessage("[e3007e]今回、ためしに一度BADENDを\n読んでみたい場合は「A」[ffffff]を、\n[5acdc8]このままCLEARしたい場合は\n「B」[ffffff]を選択して下さい\n\nさぁアナタの選択肢は？", "[e3007e]If you'd like to see \nwhat the Bad End is like, \nchoose option A. \n[5acdc8]Want to clear the route? \nChoose B. \n\n[ffffff]So! What'll it be...?");
	public static readonly LANNEZO.Core.IVFMessage TD11Popup1 = new LANNEZO.Core.VFMessage("[ffffff]投稿された[e3007e]文章[ffffff]や\n[e3007e]投稿時間[ffffff]などを証拠にする場合、\nスクリーンショットを撮ることができます\n\n【カメラアイコン】をTapしてください", "[ffffff]You can take screenshots of \n[e3007e]posts [ffffff]or [e3007e]the date of a post \n[ffffff]and save them as evidence. \n\nJust click the Camera Icon.");
	public static readonly LANNEZO.Core.IVFMessage TD12Popup1 = new LANNEZO.Core.VFMessage("[e3007e]モテドMission[ffffff]が発生しました！\nMissionに必要なモテドは\n[e3007e]アピールタイム[ffffff]でGETできます[e3007e]♥[ffffff]", "[e3007e]Cool Point Mission Time! \n[ffffff]Collect enough Cool Points \nin [e3007e]Flirt Time [ffffff]\nto complete the Mission!");
	/// <summary>
	/// TD13 and TD14 describe scoring: mistakes affect the result, and the rank, S, A, B or C,
	/// depends on Savvy Points from this part together with the current Cool Points.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TD13Popup1 = new LANNEZO.Core.VFMessage("[ffffff]ダウトパートCLEAR後に\n[e3007e]結果発表[ffffff]があります\n\nミスの回数で結果が変わるので、\n好成績を目指そう☆", "[ffffff]You'll get [e3007e]a score report \n[ffffff]after you clear the accusation portion. \n\nThe number of mistakes \naffects your score, \nso aim for a good score!");
	public static readonly LANNEZO.Core.IVFMessage TD14Popup1_1 = new LANNEZO.Core.VFMessage("[ffffff]このダウトパート内で獲得した\n[e3007e]「ミルメ」[ffffff]と現在の[e3007e]「モテド」[ffffff]で\nランクが決定！\n\n好成績は「S」ランク！\n他にはA、B、Cのランクがあります", "[ffffff]The number of [e3007e]Savvy Points \n[ffffff]earned during the accusation portion \nand your current number of \n[e3007e]Cool Points [ffffff]determine your rank! \n\nThe best rank is S, \nfollowed by A, B, and C.");
	public static readonly LANNEZO.Core.IVFMessage TD14Popup1_2 = new LANNEZO.Core.VFMessage("[ffffff]ダウトパートCLEAR後には\n特別に[e3007e]ENDストーリー[ffffff]が読めます☆\n[5acdc8]Sランク[ffffff]獲得で、\n[e3007e]すべてのENDをプレゼント♥[ffffff]\n\n【END選択へ】をTapしてください", "[ffffff]Clear the accusation portion \nto earn the [e3007e]special endings! \n[ffffff]Get [e3007e]S rank to receive ALL endings! \n\n[ffffff]Tap \"Select Ending\"");
	public static readonly LANNEZO.Core.IVFMessage TD15Popup1 = new LANNEZO.Core.VFMessage("[ffffff]ここは[5acdc8]ストーリーマップ[ffffff]です\n\n[e3007e]【ENDを読む】[ffffff]から\n[5acdc8]他のEND[ffffff]を読むことができます！\n\n今は次のダウトへ進もう", "[ffffff]This is [5acdc8]the Story Map[ffffff]. \n\nYou can read [5acdc8]other endings \n[ffffff]by click on [e3007e]\"Read Endings\"[ffffff]. \n\nLet's move on to the next Liar!");
	public static readonly LANNEZO.Core.IVFMessage TD16Popup1_1 = new LANNEZO.Core.VFMessage("[ffffff]各ランクに必要な[e3007e]ミルメ[ffffff]と[e3007e]モテド[ffffff]は\nこの画面で確認することができます", "[ffffff]This page shows you how many [e3007e]Savvy Points [ffffff]and [e3007e]Cool Points \n[ffffff]you need for each rank.");
	public static readonly LANNEZO.Core.IVFMessage TD16Popup1_2 = new LANNEZO.Core.VFMessage("[e3007e]ミルメ[ffffff]を獲得するには、\n[5acdc8]①ダウトパート成績\n②早期クリアBONUS\n[ffffff]の2つの方法があります！\n\n[e3007e]Sランクを目指して、\nミルメをためよう♥", "[ffffff]There are two ways to earn [e3007e]Savvy Points[ffffff]. \n[5acdc8]1) Your score in accusation portion, \n2) Early clear bonus! \n\n[e3007e]Get those Savvy Points \nso you can earn yourself an S rank!");
	/// <summary>
	/// The English text adds a sentence about ten tickets a day during the first fifteen days after
	/// install, which has no counterpart in the Japanese string, so the two versions differ in
	/// content here.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TD16Popup2_1 = new LANNEZO.Core.VFMessage("[ffffff]ここからストーリーを読むには、\n[e3007e]「チケット」[ffffff]が必要となります\n\nチケットは毎朝5時に「5枚」\nまで回復します", "[ffffff]In order to progress \nin the story you need [e3007e]\"Tickets\"[ffffff]. \n\nYou get five tickets \nevery morning at 5AM(JST).\nHowever, for the first 15 days \nafter installing \nyou’ll get ten tickets per day.");
	/// <summary>
	/// Closing message of the tutorial, followed by TD16Popup2_3 about the three bonus Energy
	/// waiting in the Present Box.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TD16Popup2_2 = new LANNEZO.Core.VFMessage("[e3007e]おめでとうございます♥\n[ffffff]これで嘘つきオトコ編\nチュートリアル[e3007e]完了[ffffff]です！\n\nこの調子で次の[5acdc8]嘘つき男[ffffff]を\n[5acdc8]ダウト[ffffff]していきましょう！", "[e3007e]Congratulations!! \n[ffffff]You've [e3007e]completed [ffffff]the tutorial! \n\nYou've got what it takes, so go forth! \n[5acdc8]Call out those no-good liars!!");
	public static readonly LANNEZO.Core.IVFMessage TD16Popup2_3 = new LANNEZO.Core.VFMessage("[ffffff]ボーナスとしてアピールタイムで使える\n[e3007e]体力を3つ[ffffff]プレゼントしました[e3007e]♥[ffffff]\n\nあとでプレゼントBOXから\n受け取ってね！", "[ffffff]You've received a bonus of \n[e3007e]three Energy [ffffff]to use in Flirt Time! \n\nMake sure to collect your present \nfrom the Present Box!");

    /// <summary>
    /// TA00 texts guide the player through My Page to the Present Box; TA00Popup2_2 states the
    /// three-month expiry of presents and asks for a tap on the collect-all button.
    /// </summary>
    public static readonly LANNEZO.Core.IVFMessage TA00Popup1 = new LANNEZO.Core.VFMessage("[ffffff]マイページにようこそ！\n\n[e3007e]プレゼント[ffffff]が届いてますので、\nさっそく受け取りましょう[e3007e]♥", "[ffffff]Welcome to My Page! \n\nYou've got [e3007e]a present [ffffff]waiting for you, \nso go and get it!");
	public static readonly LANNEZO.Core.IVFMessage TA00Popup2_1 = new LANNEZO.Core.VFMessage("[ffffff]ここでは、プレゼントされた\nチケットやコイン、体力を\n[e3007e]一括で受け取る[ffffff]ことができます！", "[ffffff]You can receive \nall your bonus Tickets, Coins, and Energy \n[e3007e]all at the same time [ffffff]right here!");
	public static readonly LANNEZO.Core.IVFMessage TA00Popup2_2 = new LANNEZO.Core.VFMessage("[ffffff]プレゼントには\n[e3007e]受け取り期限（3ヶ月）[ffffff]があるので\n早めに受け取ろう！\n\n【一括で受け取る】をTapしてください", "[ffffff]Presents expire [e3007e]after three months[ffffff], \nso make sure you get them before they disappear! \n\nTap the collect all button \nto receive all your presents.");

    /// <summary>
    /// EVAP texts explain event Flirt Time: EVAP_Popup2_1 describes the time limit, where timing
    /// out selects answer A, and EVAP_Popup2_2 and EVAP_Popup2_3 describe items.
    /// </summary>
    public static readonly LANNEZO.Core.IVFMessage EVAP_Popup1_1 = new LANNEZO.Core.VFMessage("[ffffff]イベントアピールタイムの\nあそびかたを説明するよ！\n新機能は2つ☆", "[ffffff]What's Event Flirt Time you ask? \nWe're about to explain! \nThere are TWO new features!");
	public static readonly LANNEZO.Core.IVFMessage EVAP_Popup2_1 = new LANNEZO.Core.VFMessage("[ffffff]新機能①\n[e3007e]【制限時間】が追加！\n[ffffff]タイムオーバーになると、\n[5acdc8]「A」の選択肢[ffffff]が自動的に\n選ばれるから気をつけて！", "[ffffff]Feature 1: \n[e3007e]There's a time limit! \n[ffffff]If you don't answer before time runs out, \nwe'll automatically [5acdc8]select answer A \n[ffffff]for you, so watch out!");
	public static readonly LANNEZO.Core.IVFMessage EVAP_Popup2_2 = new LANNEZO.Core.VFMessage("[ffffff]新機能②\nイベモテドを獲得しやすくなる\n[e3007e]【アピールアイテム】[ffffff]が追加♥", "[ffffff]Feature 2: \nGet more Event Cool Points \nwith the newly-added [e3007e]\"Flirt Item\"");
	/// <summary>
	/// Both strings start with "\n", so this popup shows a blank first line in each language.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EVAP_Popup2_3 = new LANNEZO.Core.VFMessage("\n[ffffff]さっそく[e3007e]4択▶2択[ffffff]になるアイテム\nを使ってみよう★\n\nアイテムを使うと\n制限時間も[5acdc8]解除[ffffff]されるよ！", "\n[ffffff]Items can reduce the number of \n[e3007e]answers from 4 to 2[ffffff], \nand can even [5acdc8]get rid [ffffff]of the time limit!");
	/// <summary>
	/// Says that items work only in event Flirt Time and that all of them have been given as a
	/// present.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EVAP_Popup3 = new LANNEZO.Core.VFMessage("[ffffff]アイテムは\nイベントアピールタイムのみ\n使用できるよ！\n今回は[e3007e]全アイテム[ffffff]を[e3007e]プレゼント♥[ffffff]\nたくさんイベモテドをためよう♪", "[ffffff]Items are only usable \nduring Flirt Time Events! \nWe've given you [e3007e]ALL the items as a present! \nNow, go collect those Cool Points!");

	/// <summary>
	/// The base class reads the stored texts through these two overrides; each one returns its
	/// field unchanged, with no fallback to the other language when a value is null or empty.
	/// </summary>
	protected override string Japanese { get { return _Japanese; } }
	protected override string English { get { return _English; } }
}
