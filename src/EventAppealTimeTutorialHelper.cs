/*
 * Runs the event appeal-time tutorial as a fixed chain of steps. Create must run first: it builds
 * the step table keyed by enum and points CurrentTutorialNumber at InitTutorial, and every other
 * method reads that table. SetTutorialNumber runs the StepEndAction of the step being left,
 * switches the current number and starts GoNextStepTutorial as a coroutine. That coroutine builds
 * the new step's mask, popup, arrow, effect and proxy button from its DTO, then runs its
 * ExecuteAction. Steps point to the next one through NextTutorialNumber: popup steps move on from
 * their OK callbacks, and the other steps wait for a SetTutorialNumber call. Closures share small
 * flags with the clock mask and item explanation panels to tell those panels when to go away.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using LANNEZO.Core;

/***
 * チュートリアルの作成ヘルパー
 * 
 */
public static class EventAppealTimeTutorialHelper
{
    /**
     * チュートリアル番号
     */
    public enum TutorialEventAppealTime
    {
        InitTutorial,
        Popup1_1,
        Arrow1,
        WaitNext1,
        Popup2_1,
        Popup2_2,
        Popup2_3,
        Arrow2,
        WaitNext2,
        Popup3,
        TutorialFinish,
        /// <summary>
        /// The last four members are not steps and have no entry in TutorialDic. They only serve as
        /// NameAndDepth for the item explanation window, its label and OK button, and the clock
        /// mask. Passing one to SetTutorialNumber makes the dictionary lookup throw
        /// KeyNotFoundException.
        /// </summary>
        ItemExplanationWindow,
        ItemExplanationLabel,
        OkButton,
        ClockMask
    }

    /***
     * 現在のチュートリアル番号
     */
    public static TutorialEventAppealTime CurrentTutorialNumber;

    /**
     * 現在のチュートリアル情報
     */
    private static IDictionary<TutorialEventAppealTime, TutorialDto> TutorialDic = null;

    /**
     * チュートリアル作成
     */
    public static void Create()
    {
        // Rebuilding the table gives fresh DTOs. Actions attached earlier through SetOnClickAction
        // or SetOkButtonCallback, and the started flags of a previous run, belong to the old DTOs
        // and no longer apply.
        TutorialDic = CreateTutorialDic();
        // Starts at InitTutorial, an empty step whose only content is its link to Popup1_1.
        // Nothing appears on screen until SetTutorialNumber is called.
        CurrentTutorialNumber = (TutorialEventAppealTime)TutorialDic[TutorialEventAppealTime.InitTutorial].TutorialNumber;
    }

    /**
     * チュートリアル番号更新
     */ 
    public static void SetTutorialNumber(TutorialEventAppealTime newNumber)
    {
        //移行する前にTutorialの消滅処理を行う。
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
        {
            // This must run while CurrentTutorialNumber still names the old step. Arrow1 uses it
            // to remove its arrow, mask and proxy button, and Arrow2 to remove its arrow and mask.
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }
        // GoNextStepTutorial takes no parameter and reads this field, so setting it here selects
        // the step to build. The coroutine may still move it further along the chain if that step
        // has already run.
        CurrentTutorialNumber = newNumber;
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber.ToString() + "  " + CurrentTutorialNumber.GetHashCode());
        // Unity runs a started coroutine at once up to its first yield. So the new step's mask is
        // built before this method returns, while the popup and the other pieces follow after
        // WaitSec.
        VFSceneManager.SceneController.StartCoroutine(GoNextStepTutorial());
    }

    /**
     * インスタンス保持しないかつInitフェーズにきていないチュートリアルは
     * 先に指定されたアクションを入れることはできない。
     */
    public static void SetOnClickAction(TutorialEventAppealTime tutorialNumber, Action onClickAction)
    {
        // Delegates combine with +=, so an action added twice runs twice, and handlers already
        // present run first. Before any Create, TutorialDic is null and this line throws.
        TutorialDto dto = TutorialDic[tutorialNumber];
        dto.OnClickAction += onClickAction;
    }

    public static void SetOkButtonCallback(TutorialEventAppealTime tutorialNumber, Action onClickAction)
    {
        // Delegates are immutable, so += produces a new delegate. A popup already shown for this
        // step was handed the old OkButtonCallback and never calls the action added here.
        TutorialDto dto = TutorialDic[tutorialNumber];
        dto.OkButtonCallback += onClickAction;
    }

    /**
     * 次のチュートリアルステップへ
     */
    private static IEnumerator GoNextStepTutorial()
    {
        // Guards against replaying a step: the loop follows NextTutorialNumber to the first step
        // not yet started. Example: with Popup1_1 and Arrow1 started, a request for Popup1_1 moves
        // to Arrow1 and then to Popup2_1, which is built. If the chain ends at TutorialFinish with
        // everything started, TutorialFinish is built again.
        if (TutorialDic[CurrentTutorialNumber].IsExecStarted)
        {
            Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
            while (TutorialDic[CurrentTutorialNumber].NextTutorialNumber != null)
            {
                CurrentTutorialNumber = (TutorialEventAppealTime)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;
                if (!TutorialDic[CurrentTutorialNumber].IsExecStarted) break;
                Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode() + "");
            }
        }
        TutorialDto tutorialDto = TutorialDic[CurrentTutorialNumber];
        // The step is marked before the yield, so a second request for it that arrives during
        // WaitSec is already treated as a replay.
        tutorialDto.IsExecStarted = true;
        
        // The mask is built before the wait and every other piece after it. Popup1_1 waits 0.2
        // seconds and Popup2_1 waits 0.5.
        if (tutorialDto.MaskDtoList != null) TutorialMaskBuildHelper.Create(tutorialDto.MaskDtoList);
        yield return new WaitForSeconds(tutorialDto.WaitSec);
        if (tutorialDto.Message != null)
        {
            // A popup appears only for steps with a Message. Its OK button receives
            // OkButtonCallback as it stands at this moment, which is how Popup1_1, Popup2_1,
            // Popup2_3 and Popup3 reach their next step.
            TutorialPopupBuildHelper.CreateTutorialOKPopup(
                tutorialDto.DialogPosition,
                tutorialDto.DialogHeight,
                tutorialDto.Message,
                20,
                tutorialDto.OkButtonCallback,
                0,
                tutorialDto.MessageTextureMask);
        }
        if (tutorialDto.FingerAnimeDto != null) TutorialArrowBuildHelper.Create(tutorialDto.FingerAnimeDto);
        if (tutorialDto.EffectPic != null) TutorialEffectBuildHelper.Create(tutorialDto);
        if (tutorialDto.ProxyButtonPosition != null) TutorialProxyButtonBuildHelper.Create(tutorialDto);
        // ExecuteAction runs last, after every helper for this step has been created. Popup2_1
        // uses it to open the clock mask panel, and Popup2_2 to open the item explanation window.
        if (tutorialDto.ExecuteAction != null) tutorialDto.ExecuteAction();
    }

    /***
     * チュートリアルのリストアップ
     */
    private static IDictionary<TutorialEventAppealTime, TutorialDto> CreateTutorialDic()
    {
        Dictionary<TutorialEventAppealTime, TutorialDto> tutorialDic = new Dictionary<TutorialEventAppealTime, TutorialDto>();
        // Dictionary.Add throws on a repeated key, so each step enum may be listed only once.
        tutorialDic.Add(TutorialEventAppealTime.InitTutorial, CreateTD00WaitTutorialStart());
        tutorialDic.Add(TutorialEventAppealTime.Popup1_1, CreatePopup1_1());
        tutorialDic.Add(TutorialEventAppealTime.Arrow1, CreateArrow1());
        tutorialDic.Add(TutorialEventAppealTime.WaitNext1, CreateWaitNext1());
        tutorialDic.Add(TutorialEventAppealTime.Popup2_1, CreatePopup2_1());
        tutorialDic.Add(TutorialEventAppealTime.Popup2_2, CreatePopup2_2());
        tutorialDic.Add(TutorialEventAppealTime.Popup2_3, CreatePopup2_3());
        tutorialDic.Add(TutorialEventAppealTime.Arrow2, CreateArrow2());
        tutorialDic.Add(TutorialEventAppealTime.WaitNext2, CreateWaitNext2());
        tutorialDic.Add(TutorialEventAppealTime.Popup3, CreatePopup3());
        tutorialDic.Add(TutorialEventAppealTime.TutorialFinish, CreateTutorialFinish());
        return tutorialDic;
    }

    //
    // 以下、生成部
    //

    private static TutorialDto CreateTD00WaitTutorialStart()
    {
        return new TutorialDto
        {
            TutorialNumber = TutorialEventAppealTime.InitTutorial,
            NextTutorialNumber = TutorialEventAppealTime.Popup1_1
        };
    }

    // Popup1_1
    private static TutorialDto CreatePopup1_1()
    {
        TutorialDto tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = TutorialEventAppealTime.Popup1_1;
        tutorialDto.NextTutorialNumber = TutorialEventAppealTime.Arrow1;
        tutorialDto.Message = TutorialMessage.EVAP_Popup1_1;
        tutorialDto.WaitSec = 0.2f;
        List<TutorialMaskDto> maskDtoList = new List<TutorialMaskDto>();
        TutorialMaskDto maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0, 0);
        maskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
        maskDto.MaskHeight = (int)ScreenUtil.DisplayHeight;
        maskDtoList.Add(maskDto);
        tutorialDto.MaskDtoList = maskDtoList;
        // Popup1_1 has no StepEndAction, so its full-screen mask is removed here instead, after
        // the switch to Arrow1.
        tutorialDto.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialEventAppealTime)tutorialDto.NextTutorialNumber);
            TutorialMaskBuildHelper.Destroy();
        };
        return tutorialDto;
    }

    /// <summary>
    /// Arrow1 has no Message and no callback that calls SetTutorialNumber. It stays on screen until
    /// a SetTutorialNumber call moves it on.
    /// </summary>
    private static TutorialDto CreateArrow1()
    {
        TutorialDto tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = TutorialEventAppealTime.Arrow1;
        tutorialDto.NextTutorialNumber = TutorialEventAppealTime.Popup2_1;
        FingerDto fingerDto = new FingerDto();
        fingerDto.Direction = FingerDirection.TopLeft;
        fingerDto.LocalPosition = new VFPosition(150, -58.0f);
        tutorialDto.FingerAnimeDto = fingerDto;
        List<TutorialMaskDto> maskDtoList = new List<TutorialMaskDto>();
        TutorialMaskDto maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0, 0);
        maskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
        maskDto.MaskHeight = (int)ScreenUtil.DisplayHeight;
        maskDtoList.Add(maskDto);
        tutorialDto.MaskDtoList = maskDtoList;
        tutorialDto.ProxyButtonPosition = new VFPosition(0, -35.0f);
        tutorialDto.ProxyButtonWidth = 348;
        tutorialDto.ProxyButtonHeight = 74;
        // Arrow1 builds an arrow, a mask and a 348 by 74 proxy button. This action removes all
        // three when SetTutorialNumber leaves the step.
        tutorialDto.StepEndAction = () =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
            TutorialProxyButtonBuildHelper.Destroy();
        };
        return tutorialDto;
    }

    /// <summary>
    /// An empty step pointing to Popup2_1. Entering it builds nothing and runs no action.
    /// </summary>
    private static TutorialDto CreateWaitNext1()
    {
        return new TutorialDto
        {
            TutorialNumber = TutorialEventAppealTime.WaitNext1,
            NextTutorialNumber = TutorialEventAppealTime.Popup2_1
        };
    }

    // Popup2_1
    private static TutorialDto CreatePopup2_1()
    {
        TutorialDto tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = TutorialEventAppealTime.Popup2_1;
        tutorialDto.NextTutorialNumber = TutorialEventAppealTime.Popup2_2;
        tutorialDto.Message = TutorialMessage.EVAP_Popup2_1;
        tutorialDto.MessageTextureMask = new VFTexture("TransparencyBG.png", null, null);
        tutorialDto.WaitSec = 0.5f;
        List<TutorialMaskDto> maskDtoList = new List<TutorialMaskDto>();
        TutorialMaskDto maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0, 0);
        maskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
        maskDto.MaskHeight = (int)ScreenUtil.DisplayHeight;
        maskDtoList.Add(maskDto);
        tutorialDto.MaskDtoList = maskDtoList;
        VFPosition clockMaskPosition = null;
        VFPosition TutorialClockAttentionPosition = null;
        // Question type 1 gets one pair of positions and every other type gets the other pair. The
        // clock mask and the attention effect always switch together; for example, type 2 uses
        // (-66, -99) for the mask and (161, 243) for the effect.
        if (SessionManager.EventAppealTime.EventQuestionType == 1)
        {
            clockMaskPosition = new VFPosition(-52.5f, -45.0f);
            TutorialClockAttentionPosition = new VFPosition(175.6f, 296.5f);
        }
        else
        {
            clockMaskPosition = new VFPosition(-66.0f, -99.0f);
            TutorialClockAttentionPosition = new VFPosition(161.0f, 243.0f);
        }
        tutorialDto.EffectPic = EventAppealTimeTexture.TutorialClockAttention;
        tutorialDto.EffectPosition = TutorialClockAttentionPosition;
        // This local is captured by both closures below. The clock mask panel receives it as its
        // IsDestroy function, and the OK callback sets it to true when leaving the step.
        bool maskDeleteFlag = false;
        tutorialDto.ExecuteAction += () =>
        {
            CreateClockMaskPanel(clockMaskPosition, () => { return maskDeleteFlag; }).Create();
        };
        // Popup2_1 has no StepEndAction, so the OK callback raises the clock mask flag itself and,
        // after switching to Popup2_2, removes the mask and the attention effect.
        tutorialDto.OkButtonCallback = () =>
        {
            maskDeleteFlag = true;
            SetTutorialNumber((TutorialEventAppealTime)tutorialDto.NextTutorialNumber);
            TutorialMaskBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
        };

        return tutorialDto;
    }

    // Popup2_2
    private static TutorialDto CreatePopup2_2()
    {
        // Popup2_2 has no Message, so no OK popup is shown. It moves on only through the OK button
        // of the item explanation window, which is given Popup2_3 as its target.
        TutorialDto tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = TutorialEventAppealTime.Popup2_2;
        tutorialDto.NextTutorialNumber = TutorialEventAppealTime.Popup2_3;
        List<TutorialMaskDto> maskDtoList = new List<TutorialMaskDto>();
        TutorialMaskDto selectedItemMaskDto = new TutorialMaskDto();
        selectedItemMaskDto.MaskPosition = new VFPosition(0, 57);
        selectedItemMaskDto.MaskTexture = EventAppealTimeTexture.TutorialItemMask;
        maskDtoList.Add(selectedItemMaskDto);
        TutorialMaskDto maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0, 0);
        maskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
        maskDto.MaskHeight = (int)ScreenUtil.DisplayHeight;
        maskDtoList.Add(maskDto);
        tutorialDto.MaskDtoList = maskDtoList;
        tutorialDto.ExecuteAction += () =>
        {
            // アイテム説明窓を開く
            CreateItemExplanationWindowBaseBuilder(
                (TutorialEventAppealTime)tutorialDto.NextTutorialNumber).Create();
        };
        // The attention effect and both masks outlive this step, since it has no StepEndAction.
        // Popup2_3 builds none of its own, so its OK callback is what removes them.
        tutorialDto.EffectPic = EventAppealTimeTexture.TutorialItemAttention;
        tutorialDto.EffectPosition = new VFPosition(0, -353);

        return tutorialDto;
    }

    // Popup2_3
    private static TutorialDto CreatePopup2_3()
    {
        TutorialDto tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = TutorialEventAppealTime.Popup2_3;
        tutorialDto.NextTutorialNumber = TutorialEventAppealTime.Arrow2;
        tutorialDto.Message = TutorialMessage.EVAP_Popup2_3;
        tutorialDto.MessageTextureMask = new VFTexture("TransparencyBG.png", null, null);
        // Besides advancing to Arrow2, this clears the mask and effect that are still up from
        // Popup2_2.
        tutorialDto.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialEventAppealTime)tutorialDto.NextTutorialNumber);
            TutorialMaskBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
        };

        return tutorialDto;
    }

    private static TutorialDto CreateArrow2()
    {
        TutorialDto tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = TutorialEventAppealTime.Arrow2;
        tutorialDto.NextTutorialNumber = TutorialEventAppealTime.WaitNext2;
        FingerDto fingerDto = new FingerDto();
        fingerDto.Direction = FingerDirection.BottomLeft;
        fingerDto.LocalPosition = new VFPosition(54, -295);
        tutorialDto.FingerAnimeDto = fingerDto;
        List<TutorialMaskDto> maskDtoList = new List<TutorialMaskDto>();
        TutorialMaskDto maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0, 0);
        maskDto.MaskWidth = (int)ScreenUtil.DisplayWidth;
        // Unlike the other full masks, the height here is a fixed 635 instead of the display
        // height.
        maskDto.MaskHeight = 635;
        maskDtoList.Add(maskDto);
        tutorialDto.MaskDtoList = maskDtoList;
        // Arrow2 has no proxy button, so unlike Arrow1 its end action removes only the arrow and
        // the mask.
        tutorialDto.StepEndAction = () =>
        {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };
        return tutorialDto;
    }

    /// <summary>
    /// An empty holding step between Arrow2 and Popup3. Entering it builds nothing, so it waits for
    /// another SetTutorialNumber call.
    /// </summary>
    private static TutorialDto CreateWaitNext2()
    {
        return new TutorialDto
        {
            TutorialNumber = TutorialEventAppealTime.WaitNext2,
            NextTutorialNumber = TutorialEventAppealTime.Popup3
        };
    }

    private static TutorialDto CreatePopup3()
    {
        TutorialDto tutorialDto = new TutorialDto();
        tutorialDto.TutorialNumber = TutorialEventAppealTime.Popup3;
        tutorialDto.NextTutorialNumber = TutorialEventAppealTime.TutorialFinish;
        tutorialDto.Message = TutorialMessage.EVAP_Popup3;
        // Popup3 is the only step that sets DialogPosition and DialogHeight; its dialog sits at
        // (0, -200) with a height of 200.
        tutorialDto.DialogPosition = new VFPosition(0, -200);
        tutorialDto.DialogHeight = 200;
        tutorialDto.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialEventAppealTime)tutorialDto.NextTutorialNumber);
            TutorialMaskBuildHelper.Destroy();
        };
        return tutorialDto;
    }

    // TutorialFinish
    private static TutorialDto CreateTutorialFinish()
    {
        // The end of the chain. Its null NextTutorialNumber stops the skip loop in
        // GoNextStepTutorial, and entering it builds nothing.
        return new TutorialDto
        {
            TutorialNumber = TutorialEventAppealTime.TutorialFinish,
            NextTutorialNumber = null
        };
    }

    /*
     * 以下はアイテム説明関係
     */
    private static VFPanelBuilder CreateItemExplanationWindowBaseBuilder(
        TutorialEventAppealTime nextTutorial)
    {
        // Each call gets its own flag, shared by the OK button's callback and the panel's
        // IsDestroy. Pressing OK sets the flag, after which IsDestroy returns true for this window
        // only.
        bool destroyFlag = false;
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.TutorialPopup,
            Animation = new PopupAnimation(),
            Children =
            {
                CreateItemExplanationWindowBuilder(nextTutorial, () => 
                { destroyFlag = true; }),
            },
            IsDestroy = () => { return destroyFlag; }
        };
    }

    private static IVFGameObjectBuilder CreateItemExplanationWindowBuilder(
        TutorialEventAppealTime nextTutorial, Action okCallback)
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = TutorialEventAppealTime.ItemExplanationWindow,
            Texture = EventAppealTimeTexture.TutorialItemExplanation,
            LocalPosition = new VFPosition(0, 20),
            Children =
            {
                CreateItemExplanationWindowOkButtonBuilder(nextTutorial, okCallback),
                CreateItemExplanationLabelBuilder(),
            }
        };
    }

    private static IVFGameObjectBuilder CreateItemExplanationWindowOkButtonBuilder(
        TutorialEventAppealTime nextTutorial, Action okCallback)
    {
        return new VFButtonBuilder(null)
        {
            NameAndDepth = TutorialEventAppealTime.OkButton,
            Sprite = PopUpAtlas.ButtonEventAppealtimeTutorialOk,
            LocalPosition = new VFPosition(0, -267.5f),
            OnClick = () =>
            {
                // SetTutorialNumber runs before okCallback. So the switch to Popup2_3, and the
                // building of its popup up to the first yield, happen before the window's destroy
                // flag is raised.
                SetTutorialNumber(nextTutorial);
                okCallback();
            }
        };
    }
   
    private static IVFGameObjectBuilder CreateItemExplanationLabelBuilder()
    {
        // The [b] prefix is NGUI bold markup on the EVAP_Popup2_2 text. The label box is 380 by
        // 380, with 7 of extra line spacing.
        return new VFLabelBuilder(null)
        {
            NameAndDepth = TutorialEventAppealTime.ItemExplanationLabel,
            LocalPosition = new VFPosition(0, 242),
            Message = new VFMessage("[b]" + TutorialMessage.EVAP_Popup2_2.Message),
            Height = 380,
            Width = 380,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            SpacingY = 7,
        };
    }

    /*
     * 以下はクロックのパネル関係
     */
    private static IVFPanelBuilder CreateClockMaskPanel(VFPosition maskPosition, Func<bool> maskDeleteCallback)
    {
        // IsDestroy is the caller's function, so for Popup2_1 the panel's lifetime follows
        // maskDeleteFlag.
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.TutorialMask,
            Children =
            {
                CreateClockMaskBuilder(maskPosition),
            },
            IsDestroy = maskDeleteCallback,
        };
    }

    private static IVFGameObjectBuilder CreateClockMaskBuilder(VFPosition maskPosition)
    {
        // The mask is 200 larger than the display in each dimension; for example, a 640 by 1136
        // display gives 840 by 1336.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = TutorialEventAppealTime.ClockMask,
            LocalPosition = maskPosition,
            Width = (int)ScreenUtil.DisplayWidth + 200,
            Height = (int)ScreenUtil.DisplayHeight + 200,
            Texture = EventAppealTimeTexture.TutorialClockMask,
        };
        // Sliced drawing keeps the border strips set by this Vector4 at texture size and stretches
        // only the centre. This lets the enlarged size leave the edges undistorted.
        builder.AddSetting += (gameobject) =>
        {
            UITexture texture = gameobject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            texture.border = new Vector4(8, 6, 185, 266);
        };
        return builder;
    }
}
