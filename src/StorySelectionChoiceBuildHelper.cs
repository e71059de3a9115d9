/*
 * Builds the UI builders for a story choice screen: a panel with the question and OK button, a
 * drum scroll of choice texts, a room background, a looping animation and a full-screen white
 * flash. Closures share fields to drive the sequence. The drum stores the selected index, the OK
 * button starts the flash, and when the fade ends a callback swaps in the chosen choice's
 * animation, locks the drum, records the choice id and resumes the story. Create stores the DTOs
 * that CreateBuilderList reads, so it has to run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Lwf;
using LANNEZO.Core;

public class StorySelectionChoiceBuildHelper
{
	/// <summary>
	/// Length in seconds of the flash fade-out, from full white to transparent.
	/// </summary>
	private const float WaitTime = 0.3f;

	/// <summary>
	/// Draw order of objects inside a panel: room objects sit lowest, the choice panel above them,
	/// and the flash highest.
	/// </summary>
	private enum Depth
	{
		RoomBackground = 0,
		RoomBustup = 1,
		ChoiceBackground = 10,
		Choices = 11,
		QuestionBackground = 12,
		ChoiceTextLabel = 13,
		OKButton = 14,
		ShotFlash = 15
	}

	private enum Status
	{
		Idle,
		Flash,
	}

	private StorySelectionDto SelectionDto;
	private IList<StorySelectionChoiceDto> ChoiceDtoList;

	/// <summary>
	/// Stays -1 until the drum scroll reports a selection, and the OK button ignores clicks while
	/// it is -1.
	/// </summary>
	public int SelectedAnswerIndex = -1;
	/// <summary>
	/// Read by the looping animation's IsDestroy hook. It is set true to remove that animation and
	/// set false again when the one-shot animation finishes.
	/// </summary>
	private bool DestorySwf = false;
	private readonly IVFTexture Flash = new FlashTexture();
	private Status status = Status.Idle;

	public StorySelectionChoiceBuildHelper ()
	{
	}

	public IList<IVFGameObjectBuilder> Create (StorySelectionDto dto, IList<StorySelectionChoiceDto> choiceDtoList)
	{
		this.SelectionDto = dto;
		this.ChoiceDtoList = choiceDtoList;
		return CreateBuilderList ();
	}

	/// <summary>
	/// The order of the list is panel, drum, room background, looping animation, then flash.
	/// </summary>
	public IList<IVFGameObjectBuilder> CreateBuilderList ()
	{
		this.status = Status.Idle;

		// Runs once, at the end of the flash fade.
		var callback = new Action (() => {
			this.status = Status.Idle;

			this.DestorySwf = true;
			CreateAfterSwfPanelBuilder().Create();
			// The drum is locked at this point so the answer cannot change after the choice has
			// been committed.
			UIScrollView scroll = DrumScrollBuildHelper.scroll.gameObject.GetComponent<UIScrollView>();
			scroll.enabled = false;

			// The drum index maps straight into ChoiceDtoList, because choiceList below is built
			// in the same order.
			SessionManager.Story.ChoiceNumber = ChoiceDtoList [SelectedAnswerIndex].StorySelectionChoiceId;
			// The indicator is hidden only while ContinueStory is called and is shown again
			// afterwards.
			SessionManager.Story.IsShowIndicator = false;
			StoryManager.ContinueStory (null);
			SessionManager.Story.IsShowIndicator = true;
		});

		List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder> ();
		builderList.Add (CreatePanelBuilder());
		var choiceList = new List<IVFMessage>();
		foreach(var dto in ChoiceDtoList) {
			choiceList.Add(dto.ChoiceText);
		}
		// Any reordering of choiceList would make the index that DrumSelected receives point at
		// the wrong DTO.
		builderList.Add (DrumScrollBuildHelper.Create(choiceList, new VFPosition(0f, -186f), DrumSelected));
		builderList.Add (CreateRoomBackgroundBuilder ());
		builderList.Add (CreateSwfPanelBuilder());
		builderList.Add (CreateCameraFlashBuilder (callback));

		return builderList;
	}

	private void DrumSelected(int result) {
		this.SelectedAnswerIndex = result;
	}

	//==============================
	// パネルBuilder
	//==============================

	private IVFGameObjectBuilder CreatePanelBuilder ()
	{
		return new VFPanelBuilder (null) {
			NameAndDepth = PanelDepth.StorySelectionObjects,
			Children = {
				CreateChoiceBackgroundBuilder (),
				CreateChoiceQuestionBackgroundBuilder (),
				CreateChoiceOKButtonBuilder (),
				CreateChoiceQuestionLabelBuilder (SelectionDto.Question),
			}
		};
	}

	//==============================
	// ゲームオブジェクトBuilder
	//==============================

	private IVFGameObjectBuilder CreateChoiceBackgroundBuilder ()
	{
		return new VFGameObjectBuilder (null) {
			NameAndDepth 	= Depth.ChoiceBackground,
			Sprite 			= StorySelectionAtlas.ChoicePanelBackground,
			Position 		= new VFPosition (0, -192, 0),
		};
	}

	private IVFGameObjectBuilder CreateChoiceQuestionBackgroundBuilder ()
	{
		return new VFGameObjectBuilder (null) {
			NameAndDepth 	= Depth.QuestionBackground,
			Sprite 			= StorySelectionAtlas.ChoicePanelQuestionBackground,
			Position 		= new VFPosition (0, -87.5f, 0),
			SpriteType 		= UIBasicSprite.Type.Sliced,
			Width			=VFSettingManager.Config.BaseWidth,
		};
	}

	private IVFGameObjectBuilder CreateChoiceQuestionLabelBuilder (IVFMessage question)
	{
		return new VFLabelBuilder (null) {
			NameAndDepth 	= Depth.ChoiceTextLabel,
			Position 		= new VFPosition (30, -87.5f, 0f),
			Message 		= question,
			Font 			= ResourceFont.MainFont,
			FontSize 		= 22,
			FontColor 		= Color.white,
			Width 			= 360,
			Height 			= 50,
			Alignment 		= NGUIText.Alignment.Left,
			Overflow 		= UILabel.Overflow.ShrinkContent,
		};
	}

	private IVFGameObjectBuilder CreateChoiceOKButtonBuilder ()
	{
		// Captured by both delegates below. It is cleared on a valid click so the button disables
		// itself and a second click cannot restart the flash.
		bool isEnabled = true;
		VFButtonBuilder builder = new VFButtonBuilder (null) {
			NameAndDepth = Depth.OKButton,
			Sprite = SessionManager.Story.IsDisplayEventSelectionChoice ? StorySelectionAtlas.EventChoicePanelOKButton : StorySelectionAtlas.ChoicePanelOKButton,
			Position = new VFPosition (0, -299.5f, 0),
		};
		// The flag is cleared right after it has been read, so the event button sprite appears
		// only for the build that follows setting the flag.
		SessionManager.Story.IsDisplayEventSelectionChoice = false;

		builder.OnClick += () => {
			if (SelectedAnswerIndex > -1) {
				IVFResourceSE se = new VFSE (ChoiceDtoList[SelectedAnswerIndex].SeFileName, VFDownloadDirectory.Persistent);
				se.Play ();

				// Switching to Flash is what lets the flash builder's Update start the fade.
				status = Status.Flash;
				isEnabled = false;

				// During tutorial steps TD05 and TD07 the click also moves the tutorial helper to
				// a wait state. TD07 additionally records the tutorial-end tracking event.
				switch (SessionManager.UserStatus.RegStep)
				{
					case UStatusRegStep.TUTORIAL_TD05:
						StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD05WaitTutorialFinish);
						break;
					case UStatusRegStep.TUTORIAL_TD07:
						StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD07WaitTutorialFinish);
						AdjustSettings.TrackEventTutorialEnd();
						break;

					default:
						break;
				}
			}
		};

		builder.IsEnabled += () => {
			return isEnabled;
		};

		return builder;
	}

	private IVFGameObjectBuilder CreateRoomBackgroundBuilder ()
	{
		return new VFGameObjectBuilder (null) {
			NameAndDepth	= Depth.RoomBackground,
			Texture 		= SelectionDto.BgFileName,
			LocalPosition 	= new VFPosition (0, 0, 0),
		};
	}

	private IVFGameObjectBuilder CreateSwfPanelBuilder()
	{
		VFLwfBuilder builder = new VFLwfBuilder (null) { 
			NameAndDepth	= PanelDepth.StorySelectionSwf, 	
			Lwf				= new VFResourceLwf(SelectionDto.SwfFileName, VFDownloadDirectory.Persistent), 
			IsRepeat		= true, 
			LocalPosition	= new VFPosition (0, 20, 0), 
		};

		builder.IsDestroy += () => {
			return DestorySwf;
		};

		return builder;
	}

	/// <summary>
	/// Builds the non-repeating animation of the chosen choice. When it finishes, its Callback
	/// clears DestorySwf.
	/// </summary>
	private IVFGameObjectBuilder CreateAfterSwfPanelBuilder()
	{
		VFLwfBuilder builder = new VFLwfBuilder (null) { 
			NameAndDepth	= PanelDepth.StorySelectionSwf, 	
			Lwf				= new VFResourceLwf(ChoiceDtoList[SelectedAnswerIndex].SwfFileName, VFDownloadDirectory.Persistent), 
			IsRepeat		= false, 
			LocalPosition	= new VFPosition (0, 20, 0), 
		};

		builder.Callback += () => {
			this.DestorySwf = false;
		};

		return builder;
	}

	private IVFGameObjectBuilder CreateCameraFlashBuilder (Action flashEndAction)
	{
		// These locals are captured by the closures and hold the fade state for this one builder.
		// texture stays null until AddSetting runs.
		UITexture texture = null;
		float waitTime = 0f;
		float progressRate = 0f;

		VFGameObjectBuilder builder = new VFGameObjectBuilder (null) {
			NameAndDepth 	= PanelDepth.StorySelectionChoiceFlash,
			LocalPosition 	= new VFPosition (VFPositionType.Center),
			Texture 		= Flash,
			Width 			= VFSettingManager.Config.BaseWidth,
			Height 			= VFSettingManager.Config.BaseHeight,
			HasBoxCollider 	= false,
		};

		builder.AddSetting += (GameObject gameObject) => { 
			texture = gameObject.GetComponent<UITexture> ();
			// The overlay starts fully transparent and becomes visible only once a flash begins.
			texture.alpha = 0f;
		};

		builder.Update += () => {
			if (status != Status.Flash) {
				return;
			}

			// At 0.1 s per frame, alpha goes to about 0.67, then 0.33, then 0. On the next frame
			// waitTime is no longer below 0.3, so the counters reset and flashEndAction runs.
			if (waitTime < WaitTime) {
				waitTime += Time.deltaTime;
				progressRate = waitTime / WaitTime;
				texture.alpha = 1f - progressRate;
			} else {
				// The counters are reset so that a later flash plays the full fade again. The
				// callback sets status back to Idle, which stops further updates.
				waitTime = 0f;
				progressRate = 0f;
				flashEndAction();
			}
		};

		return builder;
	}

	//==============================
	// 内部クラス
	//==============================

	private class FlashTexture : AbstractVFTexture {
		protected override string Name {
			get {
				return "whiteBG";
			}
		}
	}
}
