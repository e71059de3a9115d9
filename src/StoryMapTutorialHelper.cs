/*
 * Runs the scripted story-map tutorials as a chain of steps. Create chooses one chain based on the
 * session's registration step, and SetTutorialNumber moves along it. Each step is a TutorialDto
 * from a factory method; it names the next step and sets what to show, such as masks, a finger
 * arrow, a popup, a picture, a highlight effect or a proxy button. Entering a step first runs the
 * old step's StepEndAction to tear down what that step built, then a coroutine builds the new step
 * after short delays. Popup OK callbacks and click actions call SetTutorialNumber again, so taps
 * advance the chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// Only one chain is loaded at a time, and all state is static; Create replaces the dictionary but
/// never resets IsTutorialFinished.
/// </summary>
public static class StoryMapTutorialHelper
{
    /// <summary>
    /// Members are grouped by prefix, and each chain dictionary holds only its own group, so
    /// looking up a member of another group throws KeyNotFoundException. Each group opens with a
    /// WaitTutorialStart step and closes with a WaitTutorialFinish step whose NextTutorialNumber is
    /// null.
    /// </summary>
    public enum TutorialMap { TD15WaitTutorialStart, TD15Popup1Arrow1, TD15Arrow2, TD15WaitTriggerNext, TD15WaitTutorialFinish,
        TD16WaitTutorialStart, TD16Popup1_1, TD16Popup1_2, TD16WaitTriggerNext, TD16Popup2_1, TD16Popup2_2, TD16Popup2_3, TD16WaitTutorialFinish,
        TA02WaitTutorialStart, TA02Guide, TA02WaitTutorialFinish,
        TL00WaitTutorialStart, TL00WaitWhatsLovePopup, TL00Arrow1, TL00MiniPopup1, TL00WaitTutorialFinish,
        TL01WaitTutorialStart,TL01MiniPopup, TL01WaitTutorialFinish }

    /// <summary>
    /// The value 0 is TD15WaitTutorialStart, the first enum member; Create overwrites it with the
    /// start step of the chain it loads.
    /// </summary>
    public static TutorialMap CurrentTutorialNumber = 0;
    /// <summary>
    /// Only the OK callback of TD16Popup2_3 sets this to true, and nothing here sets it back to
    /// false.
    /// </summary>
    public static bool IsTutorialFinished = false;
    /// <summary>
    /// Stays null until Create runs; SetTutorialNumber, SetOnClickAction, SetExecuteAction and the
    /// coroutine all index into it, so calling any of them first throws NullReferenceException.
    /// </summary>
    private static IDictionary<TutorialMap, TutorialDto> TutorialDic = null;

    private static System.Action ProxyOnClickAction = null;

    /// <summary>
    /// Loads the chain for SessionManager.UserStatus.RegStep and points CurrentTutorialNumber at
    /// its wait-start step, but builds nothing; the first SetTutorialNumber call starts the visible
    /// steps. For any other RegStep neither field changes, so the previous chain, or null, stays in
    /// place.
    /// </summary>
    public static void Create()
    {
        switch (SessionManager.UserStatus.RegStep)
        {
            case UStatusRegStep.TUTORIAL_TD15:
                TutorialDic = CreateTutorialDicTD15();
                // Reads the number back from the stored DTO, not from the key; in every factory
                // here the two are the same member.
                CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TD15WaitTutorialStart].TutorialNumber;
                break;
            case UStatusRegStep.TUTORIAL_TD16:
                TutorialDic = CreateTutorialDicTD16();
                CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TD16WaitTutorialStart].TutorialNumber;
                break;
            case UStatusRegStep.TUTORIAL_TA02:
                // The TA02 registration step uses the builder named CreateTutorialDicTA01, whose
                // keys are the TA02 members.
                TutorialDic = CreateTutorialDicTA01();
                CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TA02WaitTutorialStart].TutorialNumber;
                break;
            case UStatusRegStep.TUTORIAL_TL00:
                TutorialDic = CreateTutorialDicTL00();
                CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TL00WaitTutorialStart].TutorialNumber;
                break;
            case UStatusRegStep.TUTORIAL_TL01:
                TutorialDic = CreateTutorialDicTL01();
                CurrentTutorialNumber = (TutorialMap)TutorialDic[TutorialMap.TL01WaitTutorialStart].TutorialNumber;
                break;
        }
    }

    /// <summary>
    /// Changes the current step in three stages: it tears down the current step, records the new
    /// one, and starts GoNextStepTutorial to build it. StartCoroutine runs the coroutine up to its
    /// first yield at once, so if newNumber is not in the loaded chain, the lookup throws during
    /// this call. Each call starts its own coroutine and none is stopped, so two calls within 0.1 s
    /// leave two coroutines building their steps.
    /// </summary>
    public static void SetTutorialNumber(TutorialMap newNumber)
    {
        // The teardown belongs to the step being left, so it must run before CurrentTutorialNumber
        // changes; wait steps set none and are skipped.
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
        {
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }

        CurrentTutorialNumber = newNumber;
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());
        // The coroutine runs on the scene controller, so that object must exist and stay active
        // while a step is being built.
        VFSceneManager.SceneController.StartCoroutine(GoNextStepTutorial());
    }

    /// <summary>
    /// Assigns rather than combines, so for TA02Guide, TL00MiniPopup1 and TL01MiniPopup this
    /// replaces the handler that advances the chain.
    /// </summary>
    public static void SetOnClickAction(TutorialMap tutorialNumber, System.Action onClickAction)
    {
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>
    /// GoNextStepTutorial reads ExecuteAction only when the step is entered, so it must be set
    /// before that SetTutorialNumber call to run.
    /// </summary>
    public static void SetExecuteAction(TutorialMap tutorialNumber, System.Action executeAction)
    {
        TutorialDic[tutorialNumber].ExecuteAction = executeAction;
    }

    /// <summary>
    /// Builds the current step in a fixed order. After 0.1 s come the masks and ExecuteAction;
    /// after a further WaitSec come the popup, arrow, picture, effect and proxy button. Each part
    /// is built only when its field is non-null, so steps that set none of them just pass through
    /// the delays.
    /// </summary>
    private static IEnumerator GoNextStepTutorial()
    {
        // Captured once; a SetTutorialNumber call during the delays does not change which step
        // this coroutine finishes building.
        TutorialDto dto = TutorialDic[CurrentTutorialNumber];
        // Set before the first delay, so it is true as soon as the step is entered, before
        // anything appears.
        dto.IsExecStarted = true;
        yield return new WaitForSeconds(0.1f);

        if (dto.MaskDtoList != null)
        {
            TutorialMaskBuildHelper.Create(dto.MaskDtoList);
        }

        if (dto.ExecuteAction != null)
        {
            dto.ExecuteAction();
        }

        // Example: TD16Popup1_1 has WaitSec 2, so its mask shows at about 0.1 s and its popup and
        // highlight at about 2.1 s after entry.
        yield return new WaitForSeconds(dto.WaitSec);

        if (dto.Message != null)
        {
            // The popup layout follows the registration step, not the DTO. TD15 and TD16 pass
            // different offsets plus the step's MessageTextureMask, TL01 passes 0 and no mask, and
            // TL00 and TA02 show no popup even when Message is set.
            switch (SessionManager.UserStatus.RegStep)
            {
                case UStatusRegStep.TUTORIAL_TD15:
                    TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback, 100, dto.MessageTextureMask);
                    break;
                case UStatusRegStep.TUTORIAL_TD16:
                    TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback, -25, dto.MessageTextureMask);
                    break;
                case UStatusRegStep.TUTORIAL_TL00:
                    break;
                case UStatusRegStep.TUTORIAL_TL01:
                    TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback, 0, null);
                    break;
                default:
                    break;
            }
        }

        if (dto.FingerAnimeDto != null)
        {
            TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
        }

        if (dto.NormalPic != null)
        {
            TutorialPictureBuildHelper.Create(dto);
        }

        if (dto.EffectPic != null)
        {
            TutorialEffectBuildHelper.Create(dto);
        }

        if (dto.ProxyButtonPosition != null)
        {
            TutorialProxyButtonBuildHelper.Create(dto);
        }
    }

    /// <summary>
    /// Each chain builder adds one DTO per member of its group; Dictionary.Add throws on a
    /// duplicate key, so a step can appear only once per chain.
    /// </summary>
    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTD15()
    {
        var dic = new Dictionary<TutorialMap, TutorialDto>();
        dic.Add(TutorialMap.TD15WaitTutorialStart, CreateTD15WaitTutorialStart());
        dic.Add(TutorialMap.TD15Popup1Arrow1, CreateTD15Popup1Arrow1());
        dic.Add(TutorialMap.TD15Arrow2, CreateTD15Arrow2());
        dic.Add(TutorialMap.TD15WaitTriggerNext, CreateTD15WaitTriggerNext());
        dic.Add(TutorialMap.TD15WaitTutorialFinish, CreateTD15WaitTutorialFinish());

        return dic;
    }

    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTD16()
    {
        var dic = new Dictionary<TutorialMap, TutorialDto>();
        dic.Add(TutorialMap.TD16WaitTutorialStart, CreateTD16WaitTutorialStart());
        dic.Add(TutorialMap.TD16Popup1_1, CreateTD16Popup1_1());
        dic.Add(TutorialMap.TD16Popup1_2, CreateTD16Popup1_2());
        dic.Add(TutorialMap.TD16WaitTriggerNext, CreateTD16WaitTriggerNext());
        dic.Add(TutorialMap.TD16Popup2_1, CreateTD16Popup2_1());
        dic.Add(TutorialMap.TD16Popup2_2, CreateTD16Popup2_2());
        dic.Add(TutorialMap.TD16Popup2_3, CreateTD16Popup2_3());
        dic.Add(TutorialMap.TD16WaitTutorialFinish, CreateTD16WaitTutorialFinish());

        return dic;
    }

    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTA01()
    {
        var dic = new Dictionary<TutorialMap, TutorialDto>();
        dic.Add(TutorialMap.TA02WaitTutorialStart, CreateTA02WaitTutorialStart());
        dic.Add(TutorialMap.TA02Guide, CreateTA02Guide());
        dic.Add(TutorialMap.TA02WaitTutorialFinish, CreateTA02WaitTutorialFinish());
        
        return dic;
    }

    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTL00()
    {
        var dic = new Dictionary<TutorialMap, TutorialDto>();
        dic.Add(TutorialMap.TL00WaitTutorialStart, CreateTL00WaitTutorialStart());
        dic.Add(TutorialMap.TL00WaitWhatsLovePopup, CreateTL00WaitWhatsLovePopup());
        dic.Add(TutorialMap.TL00Arrow1, CreateTL00Arrow1());
        dic.Add(TutorialMap.TL00MiniPopup1, CreateTL00MiniPopup1());
        dic.Add(TutorialMap.TL00WaitTutorialFinish, CreateTL00WaitTutorialFinish());

        return dic;
    }

    private static IDictionary<TutorialMap, TutorialDto> CreateTutorialDicTL01()
    {
        var dic = new Dictionary<TutorialMap, TutorialDto>();
        dic.Add(TutorialMap.TL01WaitTutorialStart, CreateTL01WaitTutorialStart());
        dic.Add(TutorialMap.TL01MiniPopup, CreateTL01MiniPopup());
        dic.Add(TutorialMap.TL01WaitTutorialFinish, CreateTL01WaitTutorialFinish());

        return dic;
    }

    #region TD15
    /// <summary>
    /// A wait step holds only its own number and the next one. No callback in this class leaves
    /// TD15WaitTutorialStart, so a SetTutorialNumber call made elsewhere must move the chain on.
    /// </summary>
    private static TutorialDto CreateTD15WaitTutorialStart()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD15WaitTutorialStart;
        dto.NextTutorialNumber = TutorialMap.TD15Popup1Arrow1;
        return dto;
    }

    /// <summary>
    /// The first visible TD15 step is a popup over a highlight effect, with no mask.
    /// </summary>
    private static TutorialDto CreateTD15Popup1Arrow1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD15Popup1Arrow1;
        dto.NextTutorialNumber = TutorialMap.TD15Arrow2;
        dto.Message = TutorialMessage.TD15Popup1;
        dto.MessageTextureMask = TutorialTexture.StoryMapDoubtEndReadButtonMask;

        dto.EffectPic = TutorialTexture.StoryMapLoveButtonHilire;
        dto.EffectPosition = new VFPosition(-108, -291, 0);

        // The lambda captures dto and reads NextTutorialNumber at tap time. It destroys the
        // highlight itself because this step sets no StepEndAction.
        dto.OkButtonCallback = () =>
        {
            TutorialEffectBuildHelper.Destroy();
            SetTutorialNumber((TutorialMap)dto.NextTutorialNumber);
        };

        return dto;
    }

    /// <summary>
    /// Shows a full-screen mask, an arrow and a 198 by 66 proxy button at (104, -291). It sets no
    /// OnClickAction, so leaving it needs one attached with SetOnClickAction or a SetTutorialNumber
    /// call from elsewhere.
    /// </summary>
    private static TutorialDto CreateTD15Arrow2()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD15Arrow2;
        dto.NextTutorialNumber = TutorialMap.TD15WaitTriggerNext;
        // With WaitSec 0.5, the arrow and proxy button appear about 0.6 s after entry, while the
        // mask appears at 0.1 s.
        dto.WaitSec = 0.5f;

        var arrowDto = new FingerDto
        {
            Direction = FingerDirection.TopLeft,
            LocalPosition = new VFPosition(195, -332, 0),
            IsHideAttention = true
        };
        dto.FingerAnimeDto = arrowDto;

        // ScreenUtil sizes are read when Create builds the dictionary, not when the step is shown.
        var maskDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, 0, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = (int)ScreenUtil.DisplayHeight
        };
        maskDtoList.Add(maskDto);
        dto.MaskDtoList = maskDtoList;

        dto.ProxyButtonPosition = new VFPosition(104f, -291f, 0f);
        dto.ProxyButtonWidth = 198;
        dto.ProxyButtonHeight = 66;

        // Removes the arrow, mask and proxy button this step built. The DTO is new, so += leaves
        // just this handler, the same result as = in the other factories.
        dto.StepEndAction += () =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
        };

        return dto;
    }

    private static TutorialDto CreateTD15WaitTriggerNext()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD15WaitTriggerNext;
        dto.NextTutorialNumber = TutorialMap.TD15WaitTutorialFinish;
        return dto;
    }

    private static TutorialDto CreateTD15WaitTutorialFinish()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD15WaitTutorialFinish;
        // A null next number ends the chain. The OK callbacks cast NextTutorialNumber to
        // TutorialMap, and a null nullable value throws on that cast, so only steps that set a
        // next number use it.
        dto.NextTutorialNumber = null;
        return dto;
    }
    #endregion

    #region TD16
    private static TutorialDto CreateTD16WaitTutorialStart()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD16WaitTutorialStart;
        dto.NextTutorialNumber = TutorialMap.TD16Popup1_1;
        return dto;
    }

    /// <summary>
    /// Shows a full-screen mask, a highlight at the origin and a popup delayed by 2 s. It sets no
    /// StepEndAction, so its mask and highlight stay up through TD16Popup1_2.
    /// </summary>
    private static TutorialDto CreateTD16Popup1_1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD16Popup1_1;
        dto.NextTutorialNumber = TutorialMap.TD16Popup1_2;
        dto.Message = TutorialMessage.TD16Popup1_1;
        dto.WaitSec = 2;

        var maskDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, 0, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = (int)ScreenUtil.DisplayHeight
        };
        maskDtoList.Add(maskDto);
        dto.MaskDtoList = maskDtoList;
        dto.MessageTextureMask = TutorialTexture.EndExplainMask;

        dto.EffectPic = TutorialTexture.EndExplainHilite;
        dto.EffectPosition = new VFPosition(0, 0, 0);

        dto.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialMap)dto.NextTutorialNumber);
        };
        return dto;
    }

    private static TutorialDto CreateTD16Popup1_2()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD16Popup1_2;
        dto.NextTutorialNumber = TutorialMap.TD16WaitTriggerNext;
        dto.MessageTextureMask = TutorialTexture.EndExplainMask;
        dto.Message = TutorialMessage.TD16Popup1_2; ;

        // Advances first, then removes the mask and highlight left from TD16Popup1_1. The new
        // step's coroutine waits 0.1 s before building anything, so these destroys still run
        // before that.
        dto.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialMap)dto.NextTutorialNumber);

            TutorialEffectBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();

        };
        return dto;
    }

    private static TutorialDto CreateTD16WaitTriggerNext()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD16WaitTriggerNext;
        dto.NextTutorialNumber = TutorialMap.TD16Popup2_1;
        return dto;
    }

    private static TutorialDto CreateTD16Popup2_1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD16Popup2_1;
        dto.NextTutorialNumber = TutorialMap.TD16Popup2_2;
        dto.Message = TutorialMessage.TD16Popup2_1;

        dto.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialMap)dto.NextTutorialNumber);
        };
        return dto;
    }

    private static TutorialDto CreateTD16Popup2_2()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD16Popup2_2;
        dto.NextTutorialNumber = TutorialMap.TD16Popup2_3;
        dto.Message = TutorialMessage.TD16Popup2_2;

        dto.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialMap)dto.NextTutorialNumber);
        };
        return dto;
    }

    /// <summary>
    /// This is the last TD16 popup; its callback marks the whole tutorial finished.
    /// </summary>
    private static TutorialDto CreateTD16Popup2_3()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD16Popup2_3;
        dto.NextTutorialNumber = TutorialMap.TD16WaitTutorialFinish;
        dto.Message = TutorialMessage.TD16Popup2_3;

        dto.OkButtonCallback = () =>
        {
            // Raised before SetTutorialNumber, so the flag is already true when the finish step is
            // entered.
            IsTutorialFinished = true;
            SetTutorialNumber((TutorialMap)dto.NextTutorialNumber);
        };
        return dto;
    }

    private static TutorialDto CreateTD16WaitTutorialFinish()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TD16WaitTutorialFinish;
        dto.NextTutorialNumber = null;
        return dto;
    }
    #endregion

    #region TA01
    private static TutorialDto CreateTA02WaitTutorialStart()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TA02WaitTutorialStart;
        dto.NextTutorialNumber = TutorialMap.TA02Guide;
        return dto;
    }

    /// <summary>
    /// Shows a full-screen mask and guide picture under a proxy button the size of the display.
    /// OnClickAction goes straight to the finish step, whose entry runs this step's StepEndAction
    /// to remove all three.
    /// </summary>
    private static TutorialDto CreateTA02Guide()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TA02Guide;
        dto.NextTutorialNumber = TutorialMap.TA02WaitTutorialFinish;
        dto.WaitSec = 0.1f;

        var maskDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, 0, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = (int)ScreenUtil.DisplayHeight
        };
        maskDtoList.Add(maskDto);
        dto.MaskDtoList = maskDtoList;

        dto.NormalPic = TutorialTexture.StoryMapDoubtGuide;
        dto.NormalPicPosition = new VFPosition(0, 0, 0);
        dto.NormalPicHasCollider = false;

        dto.ProxyButtonPosition = new VFPosition(0f, 0f, 0f);
        dto.ProxyButtonWidth = (int)ScreenUtil.DisplayWidth;
        dto.ProxyButtonHeight = (int)ScreenUtil.DisplayHeight;

        // Names the target directly instead of reading NextTutorialNumber; both are
        // TA02WaitTutorialFinish, so changing one without the other makes them disagree.
        dto.OnClickAction = () =>
        {
            SetTutorialNumber(TutorialMap.TA02WaitTutorialFinish);
        };

        dto.StepEndAction = () =>
        {
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
            TutorialPictureBuildHelper.Destroy();
        };

        return dto;
    }

    private static TutorialDto CreateTA02WaitTutorialFinish()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TA02WaitTutorialFinish;
        dto.NextTutorialNumber = null;
        return dto;
    }
    #endregion

    #region TL00
    private static TutorialDto CreateTL00WaitTutorialStart()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TL00WaitTutorialStart;
        dto.NextTutorialNumber = TutorialMap.TL00WaitWhatsLovePopup;
        return dto;
    }

    /// <summary>
    /// A second wait step sits between the start and the arrow; no callback here leaves it.
    /// </summary>
    private static TutorialDto CreateTL00WaitWhatsLovePopup()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TL00WaitWhatsLovePopup;
        dto.NextTutorialNumber = TutorialMap.TL00Arrow1;
        return dto;
    }

    /// <summary>
    /// Shows an arrow on a full-screen mask with a 134 by 202 proxy button at (-145, 99). Like
    /// TD15Arrow2, it sets no OnClickAction.
    /// </summary>
    private static TutorialDto CreateTL00Arrow1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TL00Arrow1;
        dto.NextTutorialNumber = TutorialMap.TL00MiniPopup1;
        dto.WaitSec = 0.1f;

        var arrowDto = new FingerDto
        {
            Direction = FingerDirection.TopLeft,
            LocalPosition = new VFPosition(-87, -17, 0),
        };
        dto.FingerAnimeDto = arrowDto;

        var maskDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, 0, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = (int)ScreenUtil.DisplayHeight
        };
        maskDtoList.Add(maskDto);
        dto.MaskDtoList = maskDtoList;

        dto.ProxyButtonPosition = new VFPosition(-145, 99, 0);
        dto.ProxyButtonWidth = 134;
        dto.ProxyButtonHeight = 202;

        dto.StepEndAction = () =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
        };

        return dto;
    }

    private static TutorialDto CreateTL00MiniPopup1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TL00MiniPopup1;
        dto.NextTutorialNumber = TutorialMap.TL00WaitTutorialFinish;
        dto.WaitSec = 0.1f;

        // Four black masks frame an opening instead of one full-screen mask. If positions are
        // centres, the top band (height 634 at y 108) ends at y -209, the 60-high strips at y -239
        // span -269 to -209, and the bottom band (height 158 at y -348) starts at -269, so they
        // meet edge to edge. On the strip row, the left strip ends at x -228 and the right one
        // starts at -49, leaving an opening centred near -138, where the highlight sits at -142.
        var maskDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, 108, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 634,
            MaskTexture = TutorialTexture.MaskBlack
        };
        maskDtoList.Add(maskDto);
        var maskDto2 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(-234, -239, 0),
            MaskWidth = 12,
            MaskHeight = 60,
            MaskTexture = TutorialTexture.MaskBlack
        };
        maskDtoList.Add(maskDto2);
        var maskDto3 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(101, -239, 0),
            MaskWidth = 300,
            MaskHeight = 60,
            MaskTexture = TutorialTexture.MaskBlack
        };
        maskDtoList.Add(maskDto3);
        var maskDto4 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, -348, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 158,
            MaskTexture = TutorialTexture.MaskBlack
        };
        maskDtoList.Add(maskDto4);
        dto.MaskDtoList = maskDtoList;

        dto.NormalPic = TutorialTexture.StoryMapLoveMiniPopup1;
        dto.NormalPicPosition = new VFPosition(-88, -131, 0);
        dto.NormalPicHasCollider = false;

        dto.EffectPic = TutorialTexture.StoryMapLoveButtonHilire;
        dto.EffectPosition = new VFPosition(-142, -239, 0);

        // Like the TA02 guide, the proxy button covers the whole display, not just the opening in
        // the masks.
        dto.ProxyButtonPosition = new VFPosition(0f, 0f, 0f);
        dto.ProxyButtonWidth = (int)ScreenUtil.DisplayWidth;
        dto.ProxyButtonHeight = (int)ScreenUtil.DisplayHeight;

        // Advances first, then switches RegStep to TUTORIAL_TL01. TutorialDic keeps the TL00 chain
        // until Create runs again. The finish step's coroutine sees the new RegStep, but that step
        // has no Message, so no popup is built.
        dto.OnClickAction = () =>
        {
            SetTutorialNumber(TutorialMap.TL00WaitTutorialFinish);
            SessionManager.UserStatus.RegStep = UStatusRegStep.TUTORIAL_TL01;
        };

        // Removes everything this step built: the proxy button, highlight, picture and all four
        // masks.
        dto.StepEndAction = () =>
        {
            TutorialProxyButtonBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
            TutorialPictureBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };

        return dto;
    }

    private static TutorialDto CreateTL00WaitTutorialFinish()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TL00WaitTutorialFinish;
        dto.NextTutorialNumber = null;
        return dto;
    }
    #endregion

    #region TL01
    private static TutorialDto CreateTL01WaitTutorialStart()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TL01WaitTutorialStart;
        dto.NextTutorialNumber = TutorialMap.TL01MiniPopup;
        return dto;
    }

    /// <summary>
    /// Uses the same four-band frame as TL00MiniPopup1 with the opening moved right. The left strip
    /// spans about x -240 to -37.5 and the right one 141 to 251, so the gap is centred near 52,
    /// with the highlight at 48 and the picture at 91.
    /// </summary>
    private static TutorialDto CreateTL01MiniPopup()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TL01MiniPopup;
        dto.NextTutorialNumber = TutorialMap.TL01WaitTutorialFinish; ;
        dto.WaitSec = 0.1f;

        var maskDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, 108, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 634,
            MaskTexture = TutorialTexture.MaskBlack
        };
        maskDtoList.Add(maskDto);
        var maskDto2 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(-139, -239, 0),
            MaskWidth = 203,
            MaskHeight = 60,
            MaskTexture = TutorialTexture.MaskBlack
        };
        maskDtoList.Add(maskDto2);
        var maskDto3 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(196, -239, 0),
            MaskWidth = 110,
            MaskHeight = 60,
            MaskTexture = TutorialTexture.MaskBlack
        };
        maskDtoList.Add(maskDto3);
        var maskDto4 = new TutorialMaskDto
        {
            MaskPosition = new VFPosition(0, -348, 0),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 158,
            MaskTexture = TutorialTexture.MaskBlack
        };
        maskDtoList.Add(maskDto4);
        dto.MaskDtoList = maskDtoList;

        dto.NormalPic = TutorialTexture.StoryMapLoveMiniPopup2;
        dto.NormalPicPosition = new VFPosition(91, -131, 0);
        dto.NormalPicHasCollider = false;

        dto.EffectPic = TutorialTexture.StoryMapLoveButtonHilire;
        dto.EffectPosition = new VFPosition(48, -239, 0);

        dto.ProxyButtonPosition = new VFPosition(0f, 0f, 0f);
        dto.ProxyButtonWidth = (int)ScreenUtil.DisplayWidth;
        dto.ProxyButtonHeight = (int)ScreenUtil.DisplayHeight;

        // Goes straight to the finish step; unlike TL00MiniPopup1, it leaves RegStep unchanged.
        dto.OnClickAction = () =>
        {
            SetTutorialNumber(TutorialMap.TL01WaitTutorialFinish);
        };

        // Runs when SetTutorialNumber leaves this step and removes the masks, button, highlight
        // and picture.
        dto.StepEndAction = () =>
        {
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
            TutorialPictureBuildHelper.Destroy();
        };

        return dto;
    }

    /// <summary>
    /// Terminal TL01 step: a null next number, and nothing is built on entry.
    /// </summary>
    private static TutorialDto CreateTL01WaitTutorialFinish()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialMap.TL01WaitTutorialFinish;
        dto.NextTutorialNumber = null;
        return dto;
    }
    #endregion
}
