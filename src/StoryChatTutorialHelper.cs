/*
 * Drives an in-chat tutorial as a static state machine whose states are the TutorialChat values.
 * Create reads the user's registration step and, for TUTORIAL_TD02, builds a table holding one
 * TutorialDto per step, then starts at TD02WaitTutorialStart. Each SetTutorialNumber call runs the
 * current step's cleanup action, switches to the requested step and builds that step's popup,
 * finger arrow, effect, masks or proxy button from whichever DTO fields are set. The table,
 * current step and finished flag are shared static state, so Create must run before any other
 * method, and once a step with no next step is shown, later step changes are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryChatTutorialHelper
{
    public enum TutorialChat {
        TD02WaitTutorialStart,
        TD02Popup1,
        TD02Arrow1,
        TD02WaitTriggerPicTap,
        TD02Arrow2,
        TD02WaitTriggerSaveImage,
        TD02WaitAnimationEvidenceGet,
        TD02Arrow3,
        TD02WaitTutorialFinish,
    }
    /// <summary>
    /// Key into TutorialDic for the step on screen; read by SetTutorialNumber to pick the cleanup
    /// action before it is replaced.
    /// </summary>
    public static TutorialChat CurrentTutorialNumber;
    /// <summary>
    /// Null until Create runs for a known registration step; every other method indexes it without
    /// a null check.
    /// </summary>
    private static IDictionary<TutorialChat, TutorialDto> TutorialDic = null;
    private static Action ProxyOnClickAction;
    /// <summary>
    /// Set only by GoNextStepTutorial when the shown step has no NextTutorialNumber, and never
    /// reset here.
    /// </summary>
    public static bool IsTutorialFinished = false;

    public static void Create()
    {
        UStatusRegStep regStep = SessionManager.UserStatus.RegStep;
        // Only TUTORIAL_TD02 builds a table; any other step leaves TutorialDic and
        // CurrentTutorialNumber as they were.
        switch (regStep) {
        case UStatusRegStep.TUTORIAL_TD02: {
            TutorialDic = CreateTutorialDicTD02();
            // No UI is built for the starting step because GoNextStepTutorial is not called, so
            // nothing shows until the first SetTutorialNumber.
            CurrentTutorialNumber = (TutorialChat)TutorialDic[TutorialChat.TD02WaitTutorialStart].TutorialNumber;
            break;
        }
        }
    }

    /// <summary>
    /// Callers may jump to any step; NextTutorialNumber is not checked, so the order of steps is up
    /// to whoever calls this.
    /// </summary>
    public static void SetTutorialNumber(TutorialChat newNumber)
    {
        // チュートリアル完了以降はなにもしない
        if (IsTutorialFinished) {
            return;
        }

        // チュートリアルが終了した時の処理を実施
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null) {
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }
        CurrentTutorialNumber = newNumber;
        // For this int-backed enum the hash code is the ordinal, e.g. TD02Arrow1 logs 2.
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());
        GoNextStepTutorial();
    }

    public static void SetOnClickAction(TutorialChat tutorialNumber, Action onClickAction)
    {
        // Overwrites any earlier action for that step; it can in turn be replaced by the proxy
        // action when the step's proxy button is built.
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>
    /// 次のチュートリアルへ進む  Nullなら終了
    /// </summary>
    private static void GoNextStepTutorial()
    {
        // Each field of the DTO is optional, and a step builds only the UI pieces whose fields are
        // non-null.
        TutorialDto dto = TutorialDic[CurrentTutorialNumber];
        dto.IsExecStarted = true;
        if (dto.Message != null) {
            // Only TD02Popup1 passes the extra 210 argument; every other popup step uses the
            // helper's shorter overload.
            if (CurrentTutorialNumber == TutorialChat.TD02Popup1) {
                TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback, 210);
            } else {
                TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback);
            }
        }
        if (dto.FingerAnimeDto != null) {
            TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
        }
        if (dto.EffectPic != null) {
            TutorialEffectBuildHelper.Create(dto);
        }
        if (dto.MaskDtoList != null) {
            TutorialMaskBuildHelper.Create(dto.MaskDtoList);
        }
        if (dto.ProxyButtonPosition != null) {
            // The proxy action is used once and then cleared, so a later proxy step needs a new
            // one supplied.
            if (ProxyOnClickAction != null) {
                dto.OnClickAction = ProxyOnClickAction;
                ProxyOnClickAction = null;
                TutorialProxyButtonBuildHelper.Create(dto);
            } else {
                Debug.Log("Tutorial Error : 代理ボタンのActionが指定されていません");
            }
        }
        // Only TD02WaitTutorialFinish has a null next step, so showing it ends the tutorial and
        // blocks further SetTutorialNumber calls.
        if (dto.NextTutorialNumber == null) {
            IsTutorialFinished = true;
        }
    }

    /// <summary>
    /// Holds one entry for every enum value, so no lookup by step can miss.
    /// </summary>
    private static IDictionary<TutorialChat, TutorialDto> CreateTutorialDicTD02()
    {
        var dic = new Dictionary<TutorialChat, TutorialDto>();
        dic.Add(TutorialChat.TD02WaitTutorialStart, CreateTD02WaitTutorialStart());
        dic.Add(TutorialChat.TD02Popup1, CreateTD02Popup1());
        dic.Add(TutorialChat.TD02Arrow1, CreateTD02Arrow1());
        dic.Add(TutorialChat.TD02WaitTriggerPicTap, CreateTD02WaitTriggerPicTap());
        dic.Add(TutorialChat.TD02Arrow2, CreateTD02Arrow2());
        dic.Add(TutorialChat.TD02WaitTriggerSaveImage, CreateTD02WaitTriggerSaveImage());
        dic.Add(TutorialChat.TD02WaitAnimationEvidenceGet, CreateTD02WaitAnimationEvidenceGet());
        dic.Add(TutorialChat.TD02Arrow3, CreateTD02Arrow3());
        dic.Add(TutorialChat.TD02WaitTutorialFinish, CreateTD02WaitTutorialFinish());
        return dic;
    }

    private static TutorialDto CreateTD02WaitTutorialStart()
    {
        var seq = new TutorialDto() {
            TutorialNumber = TutorialChat.TD02WaitTutorialStart,
            NextTutorialNumber = TutorialChat.TD02Popup1,
        };
        return seq;
    }

    private static TutorialDto CreateTD02Popup1()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = TutorialChat.TD02Popup1;
        dto.NextTutorialNumber = TutorialChat.TD02Arrow1;
        dto.Message = TutorialMessage.TD02Popup1;
        dto.OkButtonCallback = () => {
            // The lambda captures this dto, so pressing OK advances to TD02Arrow1; this is the
            // only step that advances itself.
            SetTutorialNumber((TutorialChat)dto.NextTutorialNumber);
        };
        return dto;
    }

    private static TutorialDto CreateTD02Arrow1()
    {
        var seq = new TutorialDto() {
            TutorialNumber = TutorialChat.TD02Arrow1,
            NextTutorialNumber = TutorialChat.TD02WaitTriggerPicTap,
            FingerAnimeDto = new FingerDto() {
                Direction = FingerDirection.TopLeft,
                LocalPosition = new VFPosition(104, -307, 0),
            },
            StepEndAction = () => {
                // Removes the arrow built for this step when the next step begins.
                TutorialArrowBuildHelper.Destroy();
            },
        };
        return seq;
    }

    private static TutorialDto CreateTD02WaitTriggerPicTap()
    {
        TutorialDto seq = new TutorialDto() {
            TutorialNumber = TutorialChat.TD02WaitTriggerPicTap,
            NextTutorialNumber = TutorialChat.TD02Arrow2,
        };
        return seq;
    }

    private static TutorialDto CreateTD02Arrow2()
    {
        TutorialDto seq = new TutorialDto() {
            TutorialNumber = TutorialChat.TD02Arrow2,
            NextTutorialNumber = TutorialChat.TD02WaitTriggerSaveImage,
            FingerAnimeDto = new FingerDto() {
                Direction = FingerDirection.BottomRight,
                LocalPosition = new VFPosition(121, -251, 0),
            },
            StepEndAction = () => {
                // Clears the mask overlay as well as the arrow before the next step.
                TutorialArrowBuildHelper.Destroy();
                TutorialMaskBuildHelper.Destroy();
            },
        };
        return seq;
    }

    private static TutorialDto CreateTD02WaitTriggerSaveImage()
    {
        TutorialDto seq = new TutorialDto() {
            TutorialNumber = TutorialChat.TD02WaitTriggerSaveImage,
            NextTutorialNumber = TutorialChat.TD02WaitAnimationEvidenceGet,
        };
        return seq;
    }

    private static TutorialDto CreateTD02WaitAnimationEvidenceGet()
    {
        TutorialDto seq = new TutorialDto() {
            TutorialNumber = TutorialChat.TD02WaitAnimationEvidenceGet,
            NextTutorialNumber = TutorialChat.TD02Arrow3,
        };
        return seq;
    }

    private static TutorialDto CreateTD02Arrow3()
    {
        TutorialDto seq = new TutorialDto() {
            TutorialNumber = TutorialChat.TD02Arrow3,
            NextTutorialNumber = TutorialChat.TD02WaitTriggerSaveImage,
            FingerAnimeDto = new FingerDto() {
                Direction = FingerDirection.TopLeft,
                IsHideAttention = true,
                LocalPosition = new VFPosition(-178, 271, 0),
            },
            StepEndAction = () => {
                TutorialArrowBuildHelper.Destroy();
            },
        };
        return seq;
    }

    private static TutorialDto CreateTD02WaitTutorialFinish()
    {
        TutorialDto seq = new TutorialDto() {
            TutorialNumber = TutorialChat.TD02WaitTutorialFinish,
            NextTutorialNumber = null,
        };
        return seq;
    }
}
