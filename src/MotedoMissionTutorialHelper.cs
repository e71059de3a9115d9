/*
 * Drives the TD12 tutorial as a static step machine over a table of TutorialDto entries keyed by
 * step. Create builds the table only when the user's registration step is TUTORIAL_TD12, and every
 * other call indexes that table, so Create must run first. SetTutorialNumber runs the current
 * step's StepEndAction, switches the step and starts GoNextStepTutorial. That coroutine builds the
 * step's mask, waits, shows its popup, arrow, effect and proxy button, and runs its ExecuteAction.
 * Steps whose callbacks do not advance, such as the wait steps, hold until SetTutorialNumber is
 * called from elsewhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class MotedoMissionTutorialHelper
{
	public enum TutorialMotedoMission
	{
		TD12WaitTutorialStart = 0,
		TD12Popup1 = 1,
		TD12Arrow1 = 2,
		TD12WaitTriggerMoveScene = 3,
		TD12Arrow2 = 4,
		TD12WaitTriggerAppealStart = 5,
		TD12MotedoMissionClear = 6,
		TD12WaitTutorialFinish = 7,
	}

	/// <summary>
	/// Shared current step. It holds the enum default TD12WaitTutorialStart until Create sets it,
	/// and SetTutorialNumber changes it.
	/// </summary>
	public static MotedoMissionTutorialHelper.TutorialMotedoMission CurrentTutorialNumber;

	private static Action ProxyOnClickAction;

	public static void Create()
	{
        UStatusRegStep regStep = SessionManager.UserStatus.RegStep;
        // For any other registration step the table stays null, and SetTutorialNumber or
        // SetOnClickAction would then throw a NullReferenceException.
        if (regStep != UStatusRegStep.TUTORIAL_TD12)
        {
            return;
        }
        MotedoMissionTutorialHelper.TutorialDic = MotedoMissionTutorialHelper.CreateTutorialDicTD12();

        // The start entry's TutorialNumber is TD12WaitTutorialStart, so this parks on the first
        // step without starting any display coroutine.
        MotedoMissionTutorialHelper.CurrentTutorialNumber = (MotedoMissionTutorialHelper.TutorialMotedoMission)MotedoMissionTutorialHelper.TutorialDic[MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTutorialStart].TutorialNumber;
	}

	public static void SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission newNumber)
	{
		// Teardown belongs to the step being left. Leaving TD12Arrow1 or TD12Arrow2 destroys the
		// arrow, mask and proxy button, while TD12Popup1 has no StepEndAction and removes its mask
		// in its own OK callback.
		if (MotedoMissionTutorialHelper.TutorialDic[MotedoMissionTutorialHelper.CurrentTutorialNumber].StepEndAction != null)
		{
			MotedoMissionTutorialHelper.TutorialDic[MotedoMissionTutorialHelper.CurrentTutorialNumber].StepEndAction();
		}
		MotedoMissionTutorialHelper.CurrentTutorialNumber = newNumber;
		Debug.Log("▪ SetCurrentTutorialNumber : " + MotedoMissionTutorialHelper.CurrentTutorialNumber.ToString() + "  " + MotedoMissionTutorialHelper.CurrentTutorialNumber.GetHashCode());
		// The step's display runs as a coroutine on the scene controller, so everything after the
		// WaitSec delay happens on a later frame, after this method returns.
		VFSceneManager.SceneController.StartCoroutine(MotedoMissionTutorialHelper.GoNextStepTutorial());
	}

	public static void SetOnClickAction(MotedoMissionTutorialHelper.TutorialMotedoMission tutorialNumber, Action onClickAction)
	{
		// Replaces any earlier action on that step's entry. It needs Create to have built the
		// table.
		MotedoMissionTutorialHelper.TutorialDic[tutorialNumber].OnClickAction = onClickAction;
	}

	private static IEnumerator GoNextStepTutorial()
	{
		// Looks up the step just set by SetTutorialNumber. Each display part is optional and is
		// built only when its field is set.
		TutorialDto tutorialDto = MotedoMissionTutorialHelper.TutorialDic[MotedoMissionTutorialHelper.CurrentTutorialNumber];
		tutorialDto.IsExecStarted = true;
		if (tutorialDto.MaskDtoList != null)
		{
			// The mask is built before the delay, so it is in place for the whole WaitSec wait.
			TutorialMaskBuildHelper.Create(tutorialDto.MaskDtoList);
		}
		yield return new WaitForSeconds(tutorialDto.WaitSec);
		if (tutorialDto.Message != null)
		{
			TutorialPopupBuildHelper.CreateTutorialOKPopup(tutorialDto.DialogPosition, tutorialDto.DialogHeight, tutorialDto.Message, 20, tutorialDto.OkButtonCallback, 0, null);
		}
		if (tutorialDto.FingerAnimeDto != null)
		{
			TutorialArrowBuildHelper.Create(tutorialDto.FingerAnimeDto);
		}
		if (tutorialDto.EffectPic != null)
		{
			TutorialEffectBuildHelper.Create(tutorialDto);
		}
		if (tutorialDto.ProxyButtonPosition != null)
		{
			TutorialProxyButtonBuildHelper.Create(tutorialDto);
		}
		// ExecuteAction runs last, after every display part. TD12MotedoMissionClear uses it to
		// advance straight to the next step.
		if (tutorialDto.ExecuteAction != null)
		{
			tutorialDto.ExecuteAction();
		}
	}

	private static IDictionary<MotedoMissionTutorialHelper.TutorialMotedoMission, TutorialDto> CreateTutorialDicTD12()
	{
		// Has one entry per enum value, so a lookup by any TutorialMotedoMission finds its entry.
		return new Dictionary<MotedoMissionTutorialHelper.TutorialMotedoMission, TutorialDto>
		{
			{
				MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTutorialStart,
				MotedoMissionTutorialHelper.CreateTD12WaitTutorialStart()
			},
			{
				MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Popup1,
				MotedoMissionTutorialHelper.CreateTD12Popup1()
			},
			{
				MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow1,
				MotedoMissionTutorialHelper.CreateTD12Arrow1()
			},
			{
				MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerMoveScene,
				MotedoMissionTutorialHelper.CreateTD12WaitTriggerMoveScene()
			},
			{
				MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2,
				MotedoMissionTutorialHelper.CreateTD12Arrow2()
			},
			{
				MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerAppealStart,
				MotedoMissionTutorialHelper.CreateTD12WaitTriggerAppealStart()
			},
			{
				MotedoMissionTutorialHelper.TutorialMotedoMission.TD12MotedoMissionClear,
				MotedoMissionTutorialHelper.CreateTD12MotedoMissionClear()
			},
			{
				MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTutorialFinish,
				MotedoMissionTutorialHelper.CreateTD12WaitTutorialFinish()
			}
		};
	}

	private static TutorialDto CreateTD12WaitTutorialStart()
	{
		// Empty holding step. With no mask, message, arrow or action, GoNextStepTutorial shows
		// nothing for it.
		return new TutorialDto
		{
			TutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTutorialStart,
			NextTutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Popup1
		};
	}

	private static TutorialDto CreateTD12Popup1()
	{
		TutorialDto tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Popup1;
		tutorialDto.NextTutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow1;
		tutorialDto.Message = TutorialMessage.TD12Popup1;
		tutorialDto.MaskDtoList = new List<TutorialMaskDto>
		{
			new TutorialMaskDto
			{
				// A centred mask the size of the display. Every step that has a mask uses this
				// same full-screen one.
				MaskPosition = new VFPosition(VFPositionType.Center, null, 0f),
				MaskWidth = (int)ScreenUtil.DisplayWidth,
				MaskHeight = (int)ScreenUtil.DisplayHeight
			}
		};
		tutorialDto.WaitSec = 0.5f;
		// OK advances to TD12Arrow1 and then destroys the mask here, because this step has no
		// StepEndAction.
		tutorialDto.OkButtonCallback = delegate()
		{
			MotedoMissionTutorialHelper.SetTutorialNumber((MotedoMissionTutorialHelper.TutorialMotedoMission)tutorialDto.NextTutorialNumber);
			TutorialMaskBuildHelper.Destroy();
		};
		return tutorialDto;
	}

	private static TutorialDto CreateTD12Arrow1()
	{
		TutorialDto tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow1;
		tutorialDto.NextTutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerMoveScene;
		// Nothing in this entry calls SetTutorialNumber, so reaching TD12WaitTriggerMoveScene
		// depends on a call made outside this entry.
		FingerDto fingerDto = new FingerDto();
		fingerDto.Direction = FingerDirection.TopLeft;
		fingerDto.LocalPosition = new VFPosition(-70f, -120f, 0f);
		fingerDto.IsHideAttention = true;
		tutorialDto.FingerAnimeDto = fingerDto;
		tutorialDto.MaskDtoList = new List<TutorialMaskDto>
		{
			new TutorialMaskDto
			{
				MaskPosition = new VFPosition(VFPositionType.Center, null, 0f),
				MaskWidth = (int)ScreenUtil.DisplayWidth,
				MaskHeight = (int)ScreenUtil.DisplayHeight
			}
		};
		// The proxy button is 148 by 164 at offset (-121, -79). TutorialProxyButtonBuildHelper
		// receives the whole entry, including these sizes.
		tutorialDto.ProxyButtonPosition = new VFPosition(-121f, -79f, 0f);
		tutorialDto.ProxyButtonWidth = 148;
		tutorialDto.ProxyButtonHeight = 164;
		// Runs when SetTutorialNumber leaves this step and removes all three pieces the step
		// built.
		tutorialDto.StepEndAction = delegate()
		{
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
			TutorialProxyButtonBuildHelper.Destroy();
		};
		return tutorialDto;
	}

	private static TutorialDto CreateTD12WaitTriggerMoveScene()
	{
		// NextTutorialNumber is null, so nothing in this entry advances. The next
		// SetTutorialNumber call has to come from elsewhere.
		return new TutorialDto
		{
			TutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerMoveScene,
			NextTutorialNumber = null
		};
	}

	private static TutorialDto CreateTD12Arrow2()
	{
		TutorialDto tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2;
		tutorialDto.NextTutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerAppealStart;
		FingerDto fingerDto = new FingerDto();
		fingerDto.Direction = FingerDirection.TopLeft;
		// Same layout as TD12Arrow1, with a different finger offset and a wider, shorter 200 by 80
		// proxy button at (-120, -35). IsHideAttention is left unset here.
		fingerDto.LocalPosition = new VFPosition(-90f, -58f, 0f);
		tutorialDto.FingerAnimeDto = fingerDto;
		tutorialDto.MaskDtoList = new List<TutorialMaskDto>
		{
			new TutorialMaskDto
			{
				MaskPosition = new VFPosition(VFPositionType.Center, null, 0f),
				MaskWidth = (int)ScreenUtil.DisplayWidth,
				MaskHeight = (int)ScreenUtil.DisplayHeight
			}
		};
		tutorialDto.ProxyButtonPosition = new VFPosition(-120f, -35f, 0f);
		tutorialDto.ProxyButtonWidth = 200;
		tutorialDto.ProxyButtonHeight = 80;
		tutorialDto.StepEndAction = delegate()
		{
			TutorialArrowBuildHelper.Destroy();
			TutorialMaskBuildHelper.Destroy();
			TutorialProxyButtonBuildHelper.Destroy();
		};
		return tutorialDto;
	}

	private static TutorialDto CreateTD12WaitTriggerAppealStart()
	{
		return new TutorialDto
		{
			TutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerAppealStart,
			NextTutorialNumber = null
		};
	}

	private static TutorialDto CreateTD12MotedoMissionClear()
	{
		TutorialDto tutorialDto = new TutorialDto();
		tutorialDto.TutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12MotedoMissionClear;
		tutorialDto.NextTutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTutorialFinish;
		tutorialDto.MaskDtoList = new List<TutorialMaskDto>
		{
			new TutorialMaskDto
			{
				MaskPosition = new VFPosition(VFPositionType.Center, null, 0f),
				MaskWidth = (int)ScreenUtil.DisplayWidth,
				MaskHeight = (int)ScreenUtil.DisplayHeight
			}
		};
		tutorialDto.WaitSec = 1f;
		// Runs one second after the mask appears. It advances to TD12WaitTutorialFinish first,
		// then removes the mask, sets the hurdle-clear flag and shows the clear popup.
		tutorialDto.ExecuteAction = delegate()
		{
			// The cast works only because NextTutorialNumber is set for this step; the wait steps
			// leave it null.
			MotedoMissionTutorialHelper.SetTutorialNumber((MotedoMissionTutorialHelper.TutorialMotedoMission)tutorialDto.NextTutorialNumber);
			TutorialMaskBuildHelper.Destroy();
			SessionManager.AppealTime.HurdleClearFlag = true;
			MotedoMissionBuildHelper.CreateMotedoMissionClearPopup(false);
		};
		return tutorialDto;
	}

	private static TutorialDto CreateTD12WaitTutorialFinish()
	{
		// Final holding step. It has no StepEndAction, so a later SetTutorialNumber from here runs
		// no teardown.
		return new TutorialDto
		{
			TutorialNumber = MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTutorialFinish,
			NextTutorialNumber = null
		};
	}

	/// <summary>
	/// Null until Create runs. Once built, it is keyed by every step and shared by all methods
	/// here.
	/// </summary>
	private static IDictionary<MotedoMissionTutorialHelper.TutorialMotedoMission, TutorialDto> TutorialDic = null;
}
