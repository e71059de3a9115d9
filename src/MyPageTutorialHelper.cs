/*
 * Runs the My Page tutorial as a table of steps held in static state. Create checks the user's
 * RegStep, and for TUTORIAL_TA00 it builds the step table, sets StartRegStep and starts at the
 * first wait step without showing anything. SetTutorialNumber runs the outgoing step's
 * StepEndAction and switches to the new step. It then shows whichever popup, finger arrow, effect,
 * masks and proxy button the new step defines. Popup steps move on by themselves from their OK
 * callback. Arrow and wait steps need other code to call SetTutorialNumber. SetTutorialNumber and
 * SetOnClickAction only work after Create has built the table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class MyPageTutorialHelper
{
	#region Variable -----------------------------------------------------------------------
	/// <summary>
	/// The TA00 steps in the order they run; each dto's NextTutorialNumber links one step to the
	/// next.
	/// </summary>
	public enum TutorialMyPage
	{
		TA00WaitTutorialStart,
		TA00Popup1,
		TA00Arrow1,
		TD00WaitTriggerArrow1,
		TA00Arrow1_2,
		TA00Popup2_1,
		TA00Popup2_2,
		TA00Arrow2,
		TA00WaitReceiveButton,
		TA00Arrow3,
		TA00WaitTutorialFinish,
	}
	/// <summary>
	/// Set to TUTORIAL_TA00 by Create and cleared when the TA00Arrow3 step ends, so non-null means
	/// the TA00 tutorial is still in progress.
	/// </summary>
	public static UStatusRegStep? StartRegStep;
	public static TutorialMyPage CurrentTutorialNumber;

	private static Action ProxyOnClickAction;
	/// <summary>
	/// Stays null until Create sees TUTORIAL_TA00, so lookups before then throw
	/// NullReferenceException.
	/// </summary>
	private static IDictionary<TutorialMyPage, TutorialDto> TutorialDic = null;
	#endregion

	#region Action -----------------------------------------------------------------------
	public static void Create()
	{
		var regStep = SessionManager.UserStatus.RegStep;
		// Any other RegStep leaves the table, the current step and StartRegStep as they were.
		switch (regStep)
		{
			case UStatusRegStep.TUTORIAL_TA00:
				StartRegStep = UStatusRegStep.TUTORIAL_TA00;
				TutorialDic = CreateTutorialDicTA00();
				// Only the current step is set here; GoNextStepTutorial is not called, so nothing
				// is shown until the first SetTutorialNumber.
				CurrentTutorialNumber = (TutorialMyPage)TutorialDic[TutorialMyPage.TA00WaitTutorialStart].TutorialNumber;
				break;
		}
	}

	/// <summary>
	/// The old step is torn down before the new one is built. For example, going from TA00Arrow1 to
	/// TD00WaitTriggerArrow1 destroys the arrow and masks, and then shows nothing because the wait
	/// step defines no visuals.
	/// </summary>
	public static void SetTutorialNumber(TutorialMyPage newNumber)
	{
		if (TutorialDic[(TutorialMyPage)CurrentTutorialNumber].StepEndAction != null)
		{
			TutorialDic[(TutorialMyPage)CurrentTutorialNumber].StepEndAction();
		}
		CurrentTutorialNumber = newNumber;
		Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());
		GoNextStepTutorial();
	}
	/// <summary>
	/// The action is stored on the step's dto, and GoNextStepTutorial passes that whole dto to the
	/// proxy-button helper.
	/// </summary>
	public static void SetOnClickAction(TutorialMyPage tutorialNumber, Action onClickAction)
	{
		TutorialDic[(TutorialMyPage)tutorialNumber].OnClickAction = onClickAction;
	}
	#endregion

	#region Logic -----------------------------------------------------------------------
	/// <summary>
	/// Marks the step as started, then creates each element whose field is set, in this order:
	/// popup, arrow, effect, masks, proxy button; a step with none of them shows nothing.
	/// </summary>
	private static void GoNextStepTutorial()
	{
		var tutorialDto = TutorialDic[(TutorialMyPage)CurrentTutorialNumber];
		tutorialDto.IsExecStarted = true;
		if (tutorialDto.Message != null)
		{
			// Steps that set no DialogPosition or DialogHeight, such as TA00Popup1, pass the dto's
			// default values.
			TutorialPopupBuildHelper.CreateTutorialOKPopup(tutorialDto.DialogPosition, tutorialDto.DialogHeight, tutorialDto.Message, 20, tutorialDto.OkButtonCallback);
		}
		if (tutorialDto.FingerAnimeDto != null)
		{
			TutorialArrowBuildHelper.Create(tutorialDto.FingerAnimeDto);
		}
		if (tutorialDto.EffectPic != null)
		{
			TutorialEffectBuildHelper.Create(tutorialDto);
		}
		if (tutorialDto.MaskDtoList != null)
		{
			TutorialMaskBuildHelper.Create(tutorialDto.MaskDtoList);
		}
		if (tutorialDto.ProxyButtonPosition != null)
		{
			TutorialProxyButtonBuildHelper.Create(tutorialDto);
		}
	}

	/// <summary>
	/// There is one entry for each enum member, so every step a caller can pass is found; Add
	/// throws if a key repeats.
	/// </summary>
	private static IDictionary<TutorialMyPage, TutorialDto> CreateTutorialDicTA00()
	{
		var tutorialDic = new Dictionary<TutorialMyPage, TutorialDto>();
		tutorialDic.Add(TutorialMyPage.TA00WaitTutorialStart, CreateTA00WaitTutorialStart());
		tutorialDic.Add(TutorialMyPage.TA00Popup1, CreateTA00Popup1());
		tutorialDic.Add(TutorialMyPage.TA00Arrow1, CreateTA00Arrow1());
		tutorialDic.Add(TutorialMyPage.TD00WaitTriggerArrow1, CreateTD00WaitTriggerArrow1());
		tutorialDic.Add(TutorialMyPage.TA00Arrow1_2, CreateTA00Arrow1_2());
		tutorialDic.Add(TutorialMyPage.TA00Popup2_1, CreateTA00Popup2_1());
		tutorialDic.Add(TutorialMyPage.TA00Popup2_2, CreateTA00Popup2_2());
		tutorialDic.Add(TutorialMyPage.TA00Arrow2, CreateTA00Arrow2());
		tutorialDic.Add(TutorialMyPage.TA00WaitReceiveButton, CreateTA00WaitReceiveButton());
		tutorialDic.Add(TutorialMyPage.TA00Arrow3, CreateTA00Arrow3());
		tutorialDic.Add(TutorialMyPage.TA00WaitTutorialFinish, CreateTA00WaitTutorialFinish());
		return tutorialDic;
	}
	/// <summary>
	/// Wait steps carry only their own number and the next one, and have no visuals or teardown.
	/// </summary>
	private static TutorialDto CreateTA00WaitTutorialStart()
	{
		return new TutorialDto
		{
			TutorialNumber = TutorialMyPage.TA00WaitTutorialStart,
			NextTutorialNumber = TutorialMyPage.TA00Popup1,
		};
	}
	private static TutorialDto CreateTA00Popup1()
	{
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialMyPage.TA00Popup1;
		tutorialDto.NextTutorialNumber = TutorialMyPage.TA00Arrow1;
		tutorialDto.Message = TutorialMessage.TA00Popup1;
		// The lambda reads NextTutorialNumber from the captured dto, so a change to that field
		// before the click changes where OK leads.
		tutorialDto.OkButtonCallback = () =>
		{
			SetTutorialNumber((TutorialMyPage)tutorialDto.NextTutorialNumber);
		};
		return tutorialDto;
	}
	private static TutorialDto CreateTA00Arrow1()
	{
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialMyPage.TA00Arrow1;
		tutorialDto.NextTutorialNumber = TutorialMyPage.TD00WaitTriggerArrow1;
		// The arrow points top-left at (-154, 346) and has IsHideAttention set, as TA00Arrow1_2
		// does too.
		tutorialDto.FingerAnimeDto = new FingerDto
		{
			Direction = FingerDirection.TopLeft,
			LocalPosition = new VFPosition(-154, 346, 0),
			IsHideAttention = true,
		};
		// Two black masks are set: a full-width one 789 high centred at y -35, and one 415 by 72
		// at (34, 392).
		var maskDtoList = new List<TutorialMaskDto>();
		var tutorialMaskDto = new TutorialMaskDto();
		tutorialMaskDto.MaskPosition = new VFPosition(0, -35, 0);
		tutorialMaskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		tutorialMaskDto.MaskHeight = 789;
		tutorialMaskDto.MaskTexture = TutorialTexture.MaskBlack;
		maskDtoList.Add(tutorialMaskDto);
		var tutorialMaskDto2 = new TutorialMaskDto();
		tutorialMaskDto2.MaskPosition = new VFPosition(34, 392, 0);
		tutorialMaskDto2.MaskWidth = 415;
		tutorialMaskDto2.MaskHeight = 72;
		tutorialMaskDto2.MaskTexture = TutorialTexture.MaskBlack;
		maskDtoList.Add(tutorialMaskDto2);
		tutorialDto.MaskDtoList = maskDtoList;
		// Runs when the tutorial leaves this step, removing the arrow and masks this step created.
		tutorialDto.StepEndAction = () =>
		{
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};
		return tutorialDto;
	}
	private static TutorialDto CreateTD00WaitTriggerArrow1()
	{
		return new TutorialDto
		{
			TutorialNumber = TutorialMyPage.TD00WaitTriggerArrow1,
			NextTutorialNumber = TutorialMyPage.TA00Arrow1_2,
		};
	}
	/// <summary>
	/// Like TA00Arrow1, but with three black masks and the arrow at (-4, 227); it leads into the
	/// two dialog steps.
	/// </summary>
	private static TutorialDto CreateTA00Arrow1_2()
	{
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialMyPage.TA00Arrow1_2;
		tutorialDto.NextTutorialNumber = TutorialMyPage.TA00Popup2_1;
		tutorialDto.FingerAnimeDto = new FingerDto
		{
			Direction = FingerDirection.TopLeft,
			LocalPosition = new VFPosition(-4, 227, 0),
			IsHideAttention = true,
		};
		var maskDtoList = new List<TutorialMaskDto>();
		var tutorialMaskDto = new TutorialMaskDto();
		tutorialMaskDto.MaskPosition = new VFPosition(0, 362, 0);
		tutorialMaskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		tutorialMaskDto.MaskHeight = 130;
		tutorialMaskDto.MaskWidth = 480;
		tutorialMaskDto.MaskTexture = TutorialTexture.MaskBlack;
		maskDtoList.Add(tutorialMaskDto);
		var tutorialMaskDto2 = new TutorialMaskDto();
		tutorialMaskDto2.MaskPosition = new VFPosition(119, 269, 0);
		tutorialMaskDto2.MaskWidth = 242;
		tutorialMaskDto2.MaskHeight = 56;
		tutorialMaskDto2.MaskTexture = TutorialTexture.MaskBlack;
		maskDtoList.Add(tutorialMaskDto2);
		var tutorialMaskDto3 = new TutorialMaskDto();
		tutorialMaskDto3.MaskPosition = new VFPosition(0, -93, 0);
		tutorialMaskDto3.MaskWidth = (int)ScreenUtil.DisplayWidth;
		tutorialMaskDto3.MaskHeight = 668;
		tutorialMaskDto3.MaskWidth = 480;
		tutorialMaskDto3.MaskTexture = TutorialTexture.MaskBlack;
		maskDtoList.Add(tutorialMaskDto3);
		tutorialDto.MaskDtoList = maskDtoList;
		// Removes this step's arrow and masks before the first dialog step is built.
		tutorialDto.StepEndAction = () =>
		{
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};
		return tutorialDto;
	}
	/// <summary>
	/// Dialog steps set an explicit position and a height of 186, and advance from their OK
	/// callback to the next step.
	/// </summary>
	private static TutorialDto CreateTA00Popup2_1()
	{
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialMyPage.TA00Popup2_1;
		tutorialDto.NextTutorialNumber = TutorialMyPage.TA00Popup2_2;
		tutorialDto.DialogPosition = new VFPosition(14, 55, 0);
		tutorialDto.DialogHeight = 186;
		tutorialDto.Message = TutorialMessage.TA00Popup2_1;
		tutorialDto.OkButtonCallback = () =>
		{
			SetTutorialNumber((TutorialMyPage)tutorialDto.NextTutorialNumber);
		};
		return tutorialDto;
	}
	/// <summary>
	/// Same layout as TA00Popup2_1 with the second message; OK leads to TA00Arrow2.
	/// </summary>
	private static TutorialDto CreateTA00Popup2_2()
	{
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialMyPage.TA00Popup2_2;
		tutorialDto.NextTutorialNumber = TutorialMyPage.TA00Arrow2;
		tutorialDto.DialogPosition = new VFPosition(14, 55, 0);
		tutorialDto.DialogHeight = 186;
		tutorialDto.Message = TutorialMessage.TA00Popup2_2;
		tutorialDto.OkButtonCallback = () =>
		{
			SetTutorialNumber((TutorialMyPage)tutorialDto.NextTutorialNumber);
		};
		return tutorialDto;
	}
	/// <summary>
	/// The arrow here has no IsHideAttention, unlike the two earlier arrow steps.
	/// </summary>
	private static TutorialDto CreateTA00Arrow2()
	{
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialMyPage.TA00Arrow2;
		tutorialDto.NextTutorialNumber = TutorialMyPage.TA00WaitReceiveButton;
		tutorialDto.FingerAnimeDto = new FingerDto
		{
			Direction = FingerDirection.TopLeft,
			LocalPosition = new VFPosition(106, -266, 0),
		};
		// Four masks are set: a full-width one 634 high at y 108, a full-width one 174 high at y
		// -340, and two 60-high ones at (-176, -239) and (263, -239).
		var maskDtoList = new List<TutorialMaskDto>();
		var tutorialMaskDto = new TutorialMaskDto();
		tutorialMaskDto.MaskPosition = new VFPosition(0, 108, 0);
		tutorialMaskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
		tutorialMaskDto.MaskHeight = 634;
		maskDtoList.Add(tutorialMaskDto);
		var tutorialMaskDto2 = new TutorialMaskDto();
		tutorialMaskDto2.MaskPosition = new VFPosition(-176, -239, 0);
		tutorialMaskDto2.MaskWidth = 128;
		tutorialMaskDto2.MaskHeight = 60;
		maskDtoList.Add(tutorialMaskDto2);
		var tutorialMaskDto3 = new TutorialMaskDto();
		tutorialMaskDto3.MaskPosition = new VFPosition(263, -239, 0);
		tutorialMaskDto3.MaskWidth = 300;
		tutorialMaskDto3.MaskHeight = 60;
		maskDtoList.Add(tutorialMaskDto3);
		var tutorialMaskDto4 = new TutorialMaskDto();
		tutorialMaskDto4.MaskPosition = new VFPosition(0, -340, 0);
		tutorialMaskDto4.MaskWidth = (int)ScreenUtil.DisplayWidth;
		tutorialMaskDto4.MaskHeight = 174;
		maskDtoList.Add(tutorialMaskDto4);
		tutorialDto.MaskDtoList = maskDtoList;
		tutorialDto.StepEndAction = () =>
		{
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
		};
		return tutorialDto;
	}
	/// <summary>
	/// Waits until other code calls SetTutorialNumber to move on to TA00Arrow3.
	/// </summary>
	private static TutorialDto CreateTA00WaitReceiveButton()
	{
		return new TutorialDto
		{
			TutorialNumber = TutorialMyPage.TA00WaitReceiveButton,
			NextTutorialNumber = TutorialMyPage.TA00Arrow3,
		};
	}
	private static TutorialDto CreateTA00Arrow3()
	{
		var tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = TutorialMyPage.TA00Arrow3;
		tutorialDto.NextTutorialNumber = TutorialMyPage.TA00WaitTutorialFinish;
		tutorialDto.FingerAnimeDto = new FingerDto
		{
			Direction = FingerDirection.Right,
			LocalPosition = new VFPosition(-102, -324, 0),
		};
		// Leaving this step removes the arrow and clears StartRegStep; it creates no masks, so
		// none are destroyed.
		tutorialDto.StepEndAction = () =>
		{
			TutorialArrowBuildHelper.Destroy();
			StartRegStep = null;
		};
		return tutorialDto;
	}
	/// <summary>
	/// The last step: NextTutorialNumber is null and there is no StepEndAction, so reaching it ends
	/// the chain.
	/// </summary>
	private static TutorialDto CreateTA00WaitTutorialFinish()
	{
		return new TutorialDto
		{
			TutorialNumber = TutorialMyPage.TA00WaitTutorialFinish,
			NextTutorialNumber = null,
		};
	}
	#endregion
}
