/*
 * Builds the appeal-time question screen: a panel holding the question balloon and three choice
 * buttons, plus, for question type 2, a looping character animation panel, and then loads the
 * selection animation. Each created object is handed back through a creation callback and stored
 * in SessionManager.AppealTime, which is the state the whole screen shares. A button click records
 * which choice was taken and its ids in the session before asking for the appeal result. Both
 * panels use IsSelectionDestroy as their destroy condition, and the selection panel's
 * after-destroy handler clears that flag and the stored object references.
 */
using LANNEZO.Core;
using LANNEZO.Lwf;

public class AppealTimeSelectionBuildHelper
{
	/// <summary>
	/// Values run 0 to 3 in declaration order and are passed as NameAndDepth of child objects; only
	/// Button and Label are used in this class, so labels get 3 and buttons 2.
	/// </summary>
	private enum Depth
	{
		QuestionBase,
		Target,
		Button,
		Label
	}

	public void Create()
	{
		// Clears the flag and any object references left from an earlier selection before
		// building, so the callbacks fill them fresh and the destroy flag starts false.
		SessionManager.AppealTime.IsSelectionDestroy = (false);
		SessionManager.AppealTime.Balloon = (null);
		SessionManager.AppealTime.Character = (null);
		SessionManager.AppealTime.ChoiceA = (null);
		SessionManager.AppealTime.ChoiceB = (null);
		SessionManager.AppealTime.ChoiceC = (null);
		CreateAppealTimeSelectionPanel().Create();
		// Only question type 2 gets the character animation panel; for any other type Character
		// stays null.
		if (SessionManager.AppealTime.QuestionType == 2)
		{
			CreateAppealTargetSwfPanelBuilder().Create();
		}
		AppealTimeAnimationBuildHelper.LoadSelectionAnimation();
	}

	private IVFPanelBuilder CreateAppealTimeSelectionPanel()
	{
		var builder = new VFPanelBuilder {
			NameAndDepth = PanelDepth.AppealTimeSelection
		};
		builder.Children.Add(CreateQuestionTextLabelBuilder());
		builder.Children.Add(CreateChoiceAButtonBuilder());
		builder.Children.Add(CreateChoiceBButtonBuilder());
		builder.Children.Add(CreateChoiceCButtonBuilder());
		// The panel's destroy condition is read from the session flag each time it is asked, so
		// its removal is tied to IsSelectionDestroy.
		builder.IsDestroy += (() => SessionManager.AppealTime.IsSelectionDestroy);
		// After destruction the same reset as in Create runs, so the session keeps no references
		// to destroyed objects and the flag is false for the next selection.
		builder.AfterDestroy += delegate {
			SessionManager.AppealTime.IsSelectionDestroy =(false);
			SessionManager.AppealTime.Balloon = (null);
			SessionManager.AppealTime.Character = (null);
			SessionManager.AppealTime.ChoiceA = (null);
			SessionManager.AppealTime.ChoiceB = (null);
			SessionManager.AppealTime.ChoiceC = (null);
		};
		return builder;
	}

	// 質問ぶきだし
	private IVFGameObjectBuilder CreateQuestionTextLabelBuilder()
	{
		// The callback stores the created label in the session as Balloon; it starts at the
		// offscreen position and shows the question Body in up to three centred lines.
		return new VFLabelBuilder(
			gameObject =>{
			SessionManager.AppealTime.Balloon = gameObject;
		}){
            NameAndDepth=Depth.Label,
			Message=new VFMessage(SessionManager.AppealTime.Body),
			Font=ResourceFont.MainFont,
			FontSize=25,
			Height=80,
			Width=400,
			Alignment=NGUIText.Alignment.Center,
			MaxLine=3,
			FontColor=UnityEngine.Color.black,
			LocalPosition = ScreenUtil.OffscreenPosition
		};
	}
		
	// 選択肢A
	private IVFGameObjectBuilder CreateChoiceAButtonBuilder()
	{
		var builder = new VFButtonBuilder(
			gameObject =>{
			SessionManager.AppealTime.ChoiceA = gameObject;
		}){
            NameAndDepth=Depth.Button,
			Sprite=AppealTimeAtlas.ChoiceAButton,
			SpriteType=UIBasicSprite.Type.Sliced,
			Width=406,
			LocalPosition= ScreenUtil.OffscreenPosition,
			SE=ResourceSE.SE_03
		};
		// The text label is a child of the button, so its (40, 3, 0) position is local to the
		// button.
		builder.Children.Add(CreateChoiceATextLabelBuilder());
		// Choice A is index 0; the question and choice ids come from ChoiceAInfo with 0 as the
		// default, and all four session values are written before GetResultOfAppeal is called.
		builder.OnClick += delegate {
			SessionManager.AppealTime.MaskValidFlag=(true);
			SessionManager.AppealTime.Choice=(0);
			SessionManager.AppealTime.QuestionId=(SessionManager.AppealTime.ChoiceAInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_question_id,0));
			SessionManager.AppealTime.ChosenChoiceId=(SessionManager.AppealTime.ChoiceAInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_choice_id,0));
			AppealTimeHelper.GetResultOfAppeal();
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateChoiceATextLabelBuilder()
	{
		return new VFLabelBuilder(
			null){
			NameAndDepth = Depth.Label,
			Message = new VFMessage( SessionManager.AppealTime.ChoiceAInfo.GetString(AppealTimeHelper.JsonKey.body)),
			Font= ResourceFont.MainFont,
			FontSize=16,
			Height=50,
			Width=300,
			Alignment = NGUIText.Alignment.Center,
			MaxLine=2,
			FontColor=UnityEngine.Color.black,
			LocalPosition=new VFPosition(40f,3f,0f)			
		};
	}

	// 選択肢B
	private IVFGameObjectBuilder CreateChoiceBButtonBuilder()
	{
		var builder = new VFButtonBuilder(
			gameObject =>{
			SessionManager.AppealTime.ChoiceB = gameObject;
		}){
			NameAndDepth = Depth.Button,
			Sprite=AppealTimeAtlas.ChoiceBButton,
			SpriteType=UIBasicSprite.Type.Sliced,
			Width=406,
			LocalPosition = ScreenUtil.OffscreenPosition,
			SE=ResourceSE.SE_03
		};
		builder.Children.Add(CreateChoiceBTextLabelBuilder());
		// Same as choice A but with index 1 and ids from ChoiceBInfo.
		builder.OnClick+=delegate {
			SessionManager.AppealTime.MaskValidFlag=(true);
			SessionManager.AppealTime.Choice=(1);
			SessionManager.AppealTime.QuestionId=(SessionManager.AppealTime.ChoiceBInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_question_id,0));
			SessionManager.AppealTime.ChosenChoiceId=(SessionManager.AppealTime.ChoiceBInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_choice_id,0));
			AppealTimeHelper.GetResultOfAppeal();
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateChoiceBTextLabelBuilder()
	{
		return new VFLabelBuilder(
			null){
			NameAndDepth = Depth.Label,
			Message = new VFMessage( SessionManager.AppealTime.ChoiceBInfo.GetString(AppealTimeHelper.JsonKey.body)),
			Font= ResourceFont.MainFont,
			FontSize=16,
			Height=50,
			Width=300,
			Alignment = NGUIText.Alignment.Center,
			MaxLine=2,
			FontColor=UnityEngine.Color.black,
			LocalPosition=new VFPosition(40f,3f,0f)			
		};
	}

	// 選択肢C
	private IVFGameObjectBuilder CreateChoiceCButtonBuilder()
	{
		var builder = new VFButtonBuilder(
			gameObject =>{
			SessionManager.AppealTime.ChoiceC = gameObject;
		}){
			NameAndDepth = Depth.Button,
			Sprite=AppealTimeAtlas.ChoiceCButton,
			SpriteType=UIBasicSprite.Type.Sliced,
			Width=406,
			LocalPosition = ScreenUtil.OffscreenPosition,
			SE=ResourceSE.SE_03
		};
		builder.Children.Add(CreateChoiceCTextLabelBuilder());
		// Same as choice A but with index 2 and ids from ChoiceCInfo.
		builder.OnClick+=delegate {
			SessionManager.AppealTime.MaskValidFlag=(true);
			SessionManager.AppealTime.Choice=(2);
			SessionManager.AppealTime.QuestionId=(SessionManager.AppealTime.ChoiceCInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_question_id,0));
			SessionManager.AppealTime.ChosenChoiceId=(SessionManager.AppealTime.ChoiceCInfo.GetInt(AppealTimeHelper.JsonKey.m_appeal_time_choice_id,0));
			AppealTimeHelper.GetResultOfAppeal();
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateChoiceCTextLabelBuilder()
	{
		return new VFLabelBuilder(
			null){
			NameAndDepth = Depth.Label,
			Message = new VFMessage(SessionManager.AppealTime.ChoiceCInfo.GetString(AppealTimeHelper.JsonKey.body)),
			Font= ResourceFont.MainFont,
			FontSize=16,
			Height=50,
			Width=300,
			Alignment = NGUIText.Alignment.Center,
			MaxLine=2,
			FontColor=UnityEngine.Color.black,
			LocalPosition=new VFPosition(40f,3f,0f)			
		};
	}

	// キャラアニメーション
	private IVFPanelBuilder CreateAppealTargetSwfPanelBuilder()
	{
		// Loads SwfFileName from the persistent download directory and plays it on repeat; the
		// creation callback stores the object as Character.
		var builder = new VFLwfBuilder(
			gameObject => {
			SessionManager.AppealTime.Character = gameObject;
		}){
			NameAndDepth = PanelDepth.AppealTimeLwf,
			Lwf = new VFResourceLwf(
			SessionManager.AppealTime.SwfFileName,
			VFDownloadDirectory.Persistent
		),
			IsRepeat = true
		};
		// Shares the selection panel's destroy condition but has no after-destroy handler of its
		// own; Character is cleared by the selection panel's handler or by Create.
		builder.IsDestroy += (() => SessionManager.AppealTime.IsSelectionDestroy);
		return builder;
	}
}
