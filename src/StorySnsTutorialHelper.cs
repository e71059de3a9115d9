/*
 * Runs a step-by-step tutorial from static, shared state: the current step and a table of step
 * descriptions. Create loads the TD00 or TD11 table according to the user's registration step.
 * SetTutorialNumber leaves a step by running its end action, then starts a coroutine that shows
 * the new step's mask, popup, arrow, effect and proxy button. Steps are chained through
 * NextTutorialNumber. Popup OK callbacks advance on their own, while arrow and wait steps rely on
 * outside code calling SetTutorialNumber.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using LANNEZO.Core;

public static class StorySnsTutorialHelper {

	/// <summary>
	/// Two separate sequences. A table holds only the TD00 values or only the TD11 values, so a
	/// value from the other group is never a key in the loaded table.
	/// </summary>
	public enum TutorialSns {
		TD00WaitTutorialStart,
		TD00Popup1_1,
		TD00Popup3,
		TD00Arrow2,
		TD00WaitTriggerFeeling,
		TD00SaveImage,
		TD00WaitAnimationEvidenceGet,
		TD00Popup4,
		TD00Arrow3,
		TD00WaitTutorialFinish,
		TD11WaitTutorialStart,
		TD11Popup1,
		TD11Arrow1,
		TD11WaitAnimationEvidenceGet,
		TD11WaitTutorialFinish,
	}

	/// <summary>
	/// Set by Create and SetTutorialNumber. GoNextStepTutorial may move it further forward while
	/// skipping steps that have already started.
	/// </summary>
	public static TutorialSns CurrentTutorialNumber;

	/// <summary>
	/// Null until Create loads a table, and null again when the registration step matches neither
	/// tutorial. Create must load a table before the other methods are called, because they index
	/// it without checking.
	/// </summary>
	private static IDictionary<TutorialSns, TutorialDto> TutorialDic = null;

	public static void Create() {
		// Cleared so that an earlier table is not reused. A rebuilt table also starts with every
		// step's IsExecStarted false.
		TutorialDic = null;

		switch (SessionManager.UserStatus.RegStep) {
		case UStatusRegStep.TUTORIAL_TD00:
			TutorialDic = CreateTutorialDicTD00();
			// The current step starts at the wait-start entry, which does nothing visible until
			// outside code moves it on.
			CurrentTutorialNumber = (TutorialSns)TutorialDic[TutorialSns.TD00WaitTutorialStart].TutorialNumber;
			break;
		case UStatusRegStep.TUTORIAL_TD11:
			TutorialDic = CreateTutorialDicTD11();
			CurrentTutorialNumber = (TutorialSns)TutorialDic[TutorialSns.TD11WaitTutorialStart].TutorialNumber;
			break;
		// For any other registration step, the table stays null and CurrentTutorialNumber keeps
		// its previous value.
		default:
			break;
		}

	}

	public static void SetTutorialNumber(TutorialSns newNumber) {
		// The end action of the step being left runs before the switch. For example, leaving
		// TD00Arrow2 removes its arrow, mask and proxy button.
		if (TutorialDic[CurrentTutorialNumber].StepEndAction != null) {
			TutorialDic[CurrentTutorialNumber].StepEndAction();
		}
		CurrentTutorialNumber = newNumber;
		Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber.ToString() + "  " + CurrentTutorialNumber.GetHashCode());
		// The step is shown in a coroutine on the scene controller, so its WaitSec delay does not
		// block the caller.
		VFSceneManager.SceneController.StartCoroutine(GoNextStepTutorial());
	}

	public static void SetOnClickAction(TutorialSns tutorialNumber, Action onClickAction) {
		// Both setters overwrite a field of a step already in the table. The key must belong to
		// the loaded sequence, or the dictionary lookup throws KeyNotFoundException.
		TutorialDic[tutorialNumber].OnClickAction = onClickAction;
	}

	public static void SetExecuteAction(TutorialSns tutorialNumber, Action executeAction) {
		TutorialDic[tutorialNumber].ExecuteAction = executeAction;
	}

	private static IEnumerator GoNextStepTutorial() {
		// A step that has already started is not shown again. Instead the loop follows
		// NextTutorialNumber links to the first step not yet started. For example, if TD00Popup3
		// and TD00Arrow2 have run but TD00WaitTriggerFeeling has not, it stops there. If every
		// remaining step has run, it stops on the last step, where Next is null, and shows that
		// one again.
		if (TutorialDic[CurrentTutorialNumber].IsExecStarted) {
			Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
			// 連続してスキップすると連続して呼び出したいことになるので、スキップしながらもIsExecStartedがfalseになるものが登場するまですすめる
			while (TutorialDic[CurrentTutorialNumber].NextTutorialNumber != null) {
				CurrentTutorialNumber = (TutorialSns)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;
				if (!TutorialDic[CurrentTutorialNumber].IsExecStarted) {
					break;
				} else {
					Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
				}
			}
		}

		TutorialDto tutorialDto = TutorialDic[CurrentTutorialNumber];
		// Marked before the delay, so a second request for this step during the wait is sent
		// forward by the check above.
		tutorialDto.IsExecStarted = true;

		if (tutorialDto.MaskDtoList != null) {
			TutorialMaskBuildHelper.Create(tutorialDto.MaskDtoList);
		}

		// The mask appears before the delay; the popup, arrow, effect and proxy button appear
		// after it. TD00Popup1_1 is the only step that sets WaitSec, to 1 second.
		yield return new WaitForSeconds(tutorialDto.WaitSec);

		if (tutorialDto.Message != null) {
			TutorialPopupBuildHelper.CreateTutorialOKPopup(
				tutorialDto.DialogPosition,
				tutorialDto.DialogHeight,
				tutorialDto.Message,
				20,
				tutorialDto.OkButtonCallback
			);
		}

		if (tutorialDto.FingerAnimeDto != null) {
			TutorialArrowBuildHelper.Create(tutorialDto.FingerAnimeDto);
		}

		if (tutorialDto.EffectPic != null) {
			TutorialEffectBuildHelper.Create(tutorialDto);
		}

		// Only TD00Arrow2 sets a proxy button, and its end action destroys it.
		if (tutorialDto.ProxyButtonPosition != null) {
			TutorialProxyButtonBuildHelper.Create(tutorialDto);
		}
	}

	private static IDictionary<TutorialSns, TutorialDto> CreateTutorialDicTD00() {
		var tutorialDic = new Dictionary<TutorialSns, TutorialDto>();
		// Add throws on a duplicate key. Step order comes from the NextTutorialNumber links, not
		// from insertion order.
		tutorialDic.Add(TutorialSns.TD00WaitTutorialStart, CreateTD00WaitTutorialStart());
		tutorialDic.Add(TutorialSns.TD00Popup1_1, CreateTD00Popup1_1());
		tutorialDic.Add(TutorialSns.TD00Popup3, CreateTD00Popup3());
		tutorialDic.Add(TutorialSns.TD00Arrow2, CreateTD00Arrow2());
		tutorialDic.Add(TutorialSns.TD00WaitTriggerFeeling, CreateTD00WaitTriggerFeeling());
		tutorialDic.Add(TutorialSns.TD00SaveImage, CreateTD00SaveImage());
		tutorialDic.Add(TutorialSns.TD00WaitAnimationEvidenceGet, CreateTD00WaitAnimationEvidenceGet());
		tutorialDic.Add(TutorialSns.TD00Popup4, CreateTD00Popup4());
		tutorialDic.Add(TutorialSns.TD00Arrow3, CreateTD00Arrow3());
		tutorialDic.Add(TutorialSns.TD00WaitTutorialFinish, CreateTD00WaitTutorialFinish());
		return tutorialDic;
	}

	private static IDictionary<TutorialSns, TutorialDto> CreateTutorialDicTD11() {
		var tutorialDic = new Dictionary<TutorialSns, TutorialDto>();
		tutorialDic.Add(TutorialSns.TD11WaitTutorialStart, CreateTD11WaitTutorialStart());
		tutorialDic.Add(TutorialSns.TD11Popup1, CreateTD11Popup1());
		tutorialDic.Add(TutorialSns.TD11Arrow1, CreateTD11Arrow1());
		tutorialDic.Add(TutorialSns.TD11WaitAnimationEvidenceGet, CreateTD11WaitAnimationEvidenceGet());
		tutorialDic.Add(TutorialSns.TD11WaitTutorialFinish, CreateTD11WaitTutorialFinish());
		return tutorialDic;
	}

	/// <summary>
	/// A wait step has no mask, message, arrow, effect or proxy button, so showing it only marks it
	/// as started. Outside code must call SetTutorialNumber to move past it.
	/// </summary>
	private static TutorialDto CreateTD00WaitTutorialStart() {
		return new TutorialDto {
			TutorialNumber = TutorialSns.TD00WaitTutorialStart,
			NextTutorialNumber = TutorialSns.TD00Popup1_1,
		};
	}

	private static TutorialDto CreateTD00Popup1_1() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD00Popup1_1;
		tutorialDto.NextTutorialNumber = TutorialSns.TD00Popup3;
		tutorialDto.Message = TutorialMessage.TD00Popup1_1;
		tutorialDto.WaitSec = 1f;

		// One mask at the origin, sized to the full display; the cast to int drops any fractional
		// part.
		var MaskDtoList = new List<TutorialMaskDto>();
		var MaskDto = new TutorialMaskDto();
		MaskDto.MaskPosition = new VFPosition(0f, 0f, 0f);
		MaskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		MaskDto.MaskHeight = (int)ScreenUtil.DisplayHeight;
		MaskDtoList.Add(MaskDto);
		tutorialDto.MaskDtoList = MaskDtoList;

		// Pressing OK advances to TD00Popup3 and removes the full-screen mask built for this step.
		tutorialDto.OkButtonCallback = () => {
			SetTutorialNumber((TutorialSns)tutorialDto.NextTutorialNumber);
			TutorialMaskBuildHelper.Destroy();
		};
		return tutorialDto;
	}

	private static TutorialDto CreateTD00Popup3() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD00Popup3;
		tutorialDto.NextTutorialNumber = TutorialSns.TD00Arrow2;
		tutorialDto.Message = TutorialMessage.TD00Popup3;

		// TD00Popup3 builds no mask, so its callback only advances.
		tutorialDto.OkButtonCallback = () => {
			SetTutorialNumber((TutorialSns)tutorialDto.NextTutorialNumber);
		};
		return tutorialDto;
	}

	private static TutorialDto CreateTD00Arrow2() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD00Arrow2;
		tutorialDto.NextTutorialNumber = TutorialSns.TD00WaitTriggerFeeling;

		var fingerDto = new FingerDto();
		fingerDto.Direction = FingerDirection.TopLeft;
		fingerDto.LocalPosition = new VFPosition(
			70f,
			-78f,
			0f
		);
		tutorialDto.FingerAnimeDto = fingerDto;

		// Another full-screen mask, kept until this step's end action runs.
		var MaskDtoList = new List<TutorialMaskDto>();
		var MaskDto = new TutorialMaskDto();
		MaskDto.MaskPosition = new VFPosition(0f, 0f, 0f);
		MaskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		MaskDto.MaskHeight = (int)ScreenUtil.DisplayHeight;
		MaskDtoList.Add(MaskDto);
		tutorialDto.MaskDtoList = MaskDtoList;

		// A 300x300 proxy button at the origin, built only for this step.
		tutorialDto.ProxyButtonPosition = new VFPosition(0f, 0f, 0f);
		tutorialDto.ProxyButtonWidth = 300;
		tutorialDto.ProxyButtonHeight = 300;

		// Everything this step built is removed when the step is left, that is, when outside code
		// calls SetTutorialNumber.
		tutorialDto.StepEndAction = () => {
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
			TutorialProxyButtonBuildHelper.Destroy();
		};

		return tutorialDto;
	}

	private static TutorialDto CreateTD00WaitTriggerFeeling() {
		return new TutorialDto {
			TutorialNumber = TutorialSns.TD00WaitTriggerFeeling,
			NextTutorialNumber = TutorialSns.TD00SaveImage,
		};
	}

	private static TutorialDto CreateTD00SaveImage() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD00SaveImage;
		tutorialDto.NextTutorialNumber = TutorialSns.TD00WaitAnimationEvidenceGet;

		var fingerDto = new FingerDto();
		fingerDto.Direction = FingerDirection.BottomRight;
		fingerDto.LocalPosition = new VFPosition(
			126f,
			-272f,
			0f
		);
		tutorialDto.FingerAnimeDto = fingerDto;

		// Two strips 480 wide, which equals the config's BaseWidth: 130 high at y 362, and 94 high
		// at y -380.
		var MaskDtoList = new List<TutorialMaskDto>();
		var MaskDto = new TutorialMaskDto();
		MaskDto.MaskPosition = new VFPosition(0f, 362f, 0f);
		MaskDto.MaskWidth = 480;
		MaskDto.MaskHeight = 130;
		MaskDtoList.Add(MaskDto);

		var MaskDto2 = new TutorialMaskDto();
		MaskDto2.MaskPosition = new VFPosition(0f, -380f, 0f);
		MaskDto2.MaskWidth = 480;
		MaskDto2.MaskHeight = 94;
		MaskDtoList.Add(MaskDto2);

		tutorialDto.MaskDtoList = MaskDtoList;

		// Only the arrow is removed on leaving this step. The two strips stay up through
		// TD00WaitAnimationEvidenceGet until TD00Popup4's OK callback destroys the mask.
		tutorialDto.StepEndAction = () => {
			TutorialArrowBuildHelper.Destroy();
		};

		return tutorialDto;
	}

	private static TutorialDto CreateTD00WaitAnimationEvidenceGet() {
		return new TutorialDto {
			TutorialNumber = TutorialSns.TD00WaitAnimationEvidenceGet,
			NextTutorialNumber = TutorialSns.TD00Popup4,
		};
	}

	private static TutorialDto CreateTD00Popup4() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD00Popup4;
		tutorialDto.NextTutorialNumber = TutorialSns.TD00Arrow3;
		tutorialDto.Message = TutorialMessage.TD00Popup4;
		// The only popup that sets its own position and height.
		tutorialDto.DialogPosition = new VFPosition(0f, -200f, 0f);
		tutorialDto.DialogHeight = 200;

		// Advances to TD00Arrow3 and removes the strips still left from TD00SaveImage.
		tutorialDto.OkButtonCallback = () => {
			SetTutorialNumber((TutorialSns)tutorialDto.NextTutorialNumber);
			TutorialMaskBuildHelper.Destroy();
		};
		return tutorialDto;
	}

	private static TutorialDto CreateTD00Arrow3() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD00Arrow3;
		tutorialDto.NextTutorialNumber = TutorialSns.TD00WaitTutorialFinish;

		var fingerDto = new FingerDto();
		fingerDto.Direction = FingerDirection.TopLeft;
		fingerDto.LocalPosition = new VFPosition(
			-172f,
			289f,
			0f
		);
		// The only step that sets IsHideAttention.
		fingerDto.IsHideAttention = true;
		tutorialDto.FingerAnimeDto = fingerDto;

		var MaskDtoList = new List<TutorialMaskDto>();
		var MaskDto = new TutorialMaskDto();
		MaskDto.MaskPosition = new VFPosition(0f, 392f, 0f);
		MaskDto.MaskWidth = 480;
		MaskDto.MaskHeight = 70;
		MaskDtoList.Add(MaskDto);

		var MaskDto2 = new TutorialMaskDto();
		MaskDto2.MaskPosition = new VFPosition(0f, -380f, 0f);
		MaskDto2.MaskWidth = 480;
		MaskDto2.MaskHeight = 94;
		MaskDtoList.Add(MaskDto2);

		tutorialDto.MaskDtoList = MaskDtoList;

		// Leaving this step removes its arrow and both strips. TD00WaitTutorialFinish then builds
		// its own top strip.
		tutorialDto.StepEndAction = () => {
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};

		return tutorialDto;
	}

	private static TutorialDto CreateTD00WaitTutorialFinish() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD00WaitTutorialFinish;
		// A null Next marks the end of the chain, and the skip loop in GoNextStepTutorial stops
		// here.
		tutorialDto.NextTutorialNumber = null;

		var MaskDtoList = new List<TutorialMaskDto>();
		var MaskDto = new TutorialMaskDto();
		MaskDto.MaskPosition = new VFPosition(0f, 392f, 0f);
		MaskDto.MaskWidth = 480;
		MaskDto.MaskHeight = 70;
		MaskDtoList.Add(MaskDto);
		// This step has no end action, so leaving it does not remove this strip.
		tutorialDto.MaskDtoList = MaskDtoList;

		return tutorialDto;
	}

	private static TutorialDto CreateTD11WaitTutorialStart() {
		return new TutorialDto {
			TutorialNumber = TutorialSns.TD11WaitTutorialStart,
			NextTutorialNumber = TutorialSns.TD11Popup1,
		};
	}

	private static TutorialDto CreateTD11Popup1() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD11Popup1;
		tutorialDto.NextTutorialNumber = TutorialSns.TD11Arrow1;
		tutorialDto.Message = TutorialMessage.TD11Popup1;

		// The TD11 popup has no mask, so OK only advances to TD11Arrow1.
		tutorialDto.OkButtonCallback = () => {
			SetTutorialNumber((TutorialSns)tutorialDto.NextTutorialNumber);
		};
		return tutorialDto;
	}

	private static TutorialDto CreateTD11Arrow1() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD11Arrow1;
		tutorialDto.NextTutorialNumber = TutorialSns.TD11WaitAnimationEvidenceGet;

		var fingerDto = new FingerDto();
		fingerDto.Direction = FingerDirection.BottomRight;
		fingerDto.LocalPosition = new VFPosition(
			116f,
			-239f,
			0f
		);
		tutorialDto.FingerAnimeDto = fingerDto;

		// A single mask 480 wide and 668 high at y 94, removed together with the arrow by the end
		// action.
		var MaskDtoList = new List<TutorialMaskDto>();
		var MaskDto = new TutorialMaskDto();
		MaskDto.MaskPosition = new VFPosition(0f, 94f, 0f);
		MaskDto.MaskWidth = 480;
		MaskDto.MaskHeight = 668;
		MaskDtoList.Add(MaskDto);
		tutorialDto.MaskDtoList = MaskDtoList;

		tutorialDto.StepEndAction = () => {
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};

		return tutorialDto;
	}

	private static TutorialDto CreateTD11WaitAnimationEvidenceGet() {
		return new TutorialDto {
			TutorialNumber = TutorialSns.TD11WaitAnimationEvidenceGet,
			NextTutorialNumber = TutorialSns.TD11WaitTutorialFinish,
		};
	}

	private static TutorialDto CreateTD11WaitTutorialFinish() {
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialSns.TD11WaitTutorialFinish;
		// Last TD11 step: nothing is shown, and the chain ends here.
		tutorialDto.NextTutorialNumber = null;
		return tutorialDto;
	}

}
