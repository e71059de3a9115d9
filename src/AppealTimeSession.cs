/// <summary>
/// Holds the state of one appeal-time round, reached through SessionManager.AppealTime: question
/// text and choice info as JSON dictionaries, the chosen answer and its ids, references to the
/// objects the selection screen builds, result and fever values, and flags that steer the screens.
/// Nearly all members are plain auto-properties that anyone may set; two are computed.
/// </summary>
public class AppealTimeSession
{
	public bool IsStartAnimation {get; set;}
	/// <summary>
	/// Always 5; it has no setter.
	/// </summary>
	public int MaxStamina {get{return 5;}}
	public bool MaskValidFlag {get; set;}
	public bool MissionFlag {get; set;}
	public int MotedoHurdle {get; set;}
	public int QuestionType {get; set;}
	public string SwfFileName {get; set;}
	public string Body {get; set;}
	public LANNEZO.Core.VFJsonDictionary ChoiceAInfo {get; set;}
	public LANNEZO.Core.VFJsonDictionary ChoiceBInfo {get; set;}
	public LANNEZO.Core.VFJsonDictionary ChoiceCInfo {get; set;}
	public int QuestionId {get; set;}
	public int ChosenChoiceId {get; set;}
	public int Choice {get; set;}
	public UnityEngine.GameObject Balloon {get; set;}
	public UnityEngine.GameObject Character {get; set;}
	public UnityEngine.GameObject ChoiceA {get; set;}
	public UnityEngine.GameObject ChoiceB {get; set;}
	public UnityEngine.GameObject ChoiceC {get; set;}
	public bool IsSelectionDestroy {get; set;}
	public int SuccessType {get; set;}
	public string CharaImageFileName {get; set;}
	public string CommentFileName {get; set;}
	public int ReceivedMotedo {get; set;}
	public string IconFileName {get; set;}
	public string RandomCommentBody {get; set;}
	public bool HurdleClearFlag {get; set;}
	/// <summary>
	/// True only when QuestionType is 1 and SuccessType is 2; QuestionType 2 with SuccessType 2
	/// gives false.
	/// </summary>
	public bool IsNormalExcellent { get { if (QuestionType == 1 && SuccessType == 2) { return true; } else { return false; } } }
	public int ExchangeStatus {get; set;}
	public bool FeverStartFlag { get; set; }
	public string FeverText { get; set; }
	public string FeverEndDate { get; set; }
	public string FeverBackGroundFileName { get; set; }
	public bool MultiMode { get; set; }
}
