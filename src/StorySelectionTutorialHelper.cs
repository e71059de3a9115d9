/*
 * Runs a step-by-step tutorial overlay on the story selection screen for one of three registration
 * steps: TD05, TD07 or TD13. Create picks the step table that matches the user's RegStep and
 * points CurrentTutorialNumber at its start entry. SetTutorialNumber then runs the current step's
 * StepEndAction and builds the popup, picture, effect, masks and proxy button that the new step's
 * TutorialDto describes. Each step names its successor through NextTutorialNumber. The static
 * table and the current number persist until Create runs again, so Create must be called before
 * any other method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StorySelectionTutorialHelper
{
    /// <summary>
    /// Step keys for all three tutorials in one enum. Each group runs from its start step through
    /// its popup step or steps to its finish step, in declaration order. Only keys from the table
    /// Create chose are present in TutorialDic at any one time.
    /// </summary>
    public enum TutorialSelection
    {
        TD05WaitTutorialStart,
        TD05Popup1,
        TD05WaitTutorialFinish,
        TD07WaitTutorialStart,
        TD07Popup1_1,
        TD07Popup1_2,
        TD07WaitTutorialFinish,
        TD13WaitTutorialStart,
        TD13Popup1,
        TD13WaitTutorialFinish, 
    }

    /// <summary>
    /// Key of the step currently shown. It indexes TutorialDic, and GoNextStepTutorial also
    /// compares it with TD07Popup1_1 to pick the TD07 dialog kind.
    /// </summary>
    public static TutorialSelection CurrentTutorialNumber;
    /// <summary>
    /// One-shot click handler for a proxy button. GoNextStepTutorial moves it into the next step
    /// that has a ProxyButtonPosition and then clears it, so each such step needs a fresh handler.
    /// </summary>
    private static Action ProxyOnClickAction;

    // ◆◆◆ ===================================================== ◆◆◆
    // ディクショナリ
    // ◆◆◆ ===================================================== ◆◆◆
    static IDictionary<TutorialSelection, TutorialDto> TutorialDic = null;

    // ◆◆◆ ===================================================== ◆◆◆
    // Create
    // ◆◆◆ ===================================================== ◆◆◆
    public static void Create()
    {
        // The table is chosen from RegStep. For any other value, neither TutorialDic nor
        // CurrentTutorialNumber changes, so both keep what the previous Create set; the dictionary
        // starts out null.
        var regStep = SessionManager.UserStatus.RegStep;
        switch (regStep)
        {
            case UStatusRegStep.TUTORIAL_TD05:
                TutorialDic = CreateTutorialDicTD05();
                // Create only sets the starting number and builds nothing on screen. The first
                // visible step appears when SetTutorialNumber is called.
                CurrentTutorialNumber = (TutorialSelection)TutorialDic[TutorialSelection.TD05WaitTutorialStart].TutorialNumber;
                break;
            case UStatusRegStep.TUTORIAL_TD07:
                TutorialDic = CreateTutorialDicTD07();
                CurrentTutorialNumber = (TutorialSelection)TutorialDic[TutorialSelection.TD07WaitTutorialStart].TutorialNumber;
                break;

            case UStatusRegStep.TUTORIAL_TD13:
                TutorialDic = CreateTutorialDicTD13();
                CurrentTutorialNumber = (TutorialSelection)TutorialDic[TutorialSelection.TD13WaitTutorialStart].TutorialNumber;
                break;
            default:
                break;
        }
    }

    // ◆◆◆ ===================================================== ◆◆◆
    // セット
    // ◆◆◆ ===================================================== ◆◆◆
    public static void SetTutorialNumber(TutorialSelection newNumber)
    {
        // 前Stepの終了メソッドを実行
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
        {
            // The outgoing step's end action runs before the switch, so the destroy calls in the
            // popup steps remove that step's UI before the next step is built. Steps without an
            // end action leave their UI in place.
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }
        // 新規チュートリアルの決定
        CurrentTutorialNumber = newNumber;
        // Logs the step name and its underlying integer value.
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());
        // Builds the new step. If that step has already started, GoNextStepTutorial first moves
        // forward past it.
        GoNextStepTutorial();
    }

    public static void SetOnClickAction(TutorialSelection tutorialNumber, Action onClickAction)
    {
        // Stores the handler on a DTO in the current table. Create builds fresh DTOs, so a handler
        // set before Create is lost, and the key must belong to the active table.
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    public static void SetExecuteAction(TutorialSelection tutorialNumber, Action executeAction)
    {
        // Like SetOnClickAction, the action lives on the active table's DTO and is replaced when
        // Create runs again.
        TutorialDic[tutorialNumber].ExecuteAction = executeAction;
    }

    private static void GoNextStepTutorial()
    {
        // A repeat request for a started step walks NextTutorialNumber forward to the first step
        // not yet started. Example in TD07 with Popup1_1 and Popup1_2 started: asking for Popup1_1
        // moves to Popup1_2, skips it because it has started, then stops at
        // TD07WaitTutorialFinish. If every later step has started, the loop stops on the last
        // step, whose next number is null, and that step is built again.
        if (TutorialDic[CurrentTutorialNumber].IsExecStarted)
        {
            // すでに実行済みのチュートリアル番号が再度指定された場合、再生ポイントを最終再生箇所に修正する。
            Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
            while (true)
            {
                if (TutorialDic[CurrentTutorialNumber].NextTutorialNumber != null)
                {
                    CurrentTutorialNumber = (TutorialSelection)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;
                    if (TutorialDic[CurrentTutorialNumber].IsExecStarted == false)
                    {
                        break;
                    }
                    Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
                }
                else
                {
                   break;
                }
            }
        }

        var currentData = TutorialDic[CurrentTutorialNumber];
        // The step is marked as started before anything is built, so any later request for it
        // counts as a repeat.
        currentData.IsExecStarted = true;

        if (currentData.Message != null)
        {
            var regStep = SessionManager.UserStatus.RegStep;
            // The dialog kind depends on the RegStep re-read from the session, not on the table.
            // TD07Popup1_1 and any TD13 message step get the OK-button popup wired to the step's
            // OkButtonCallback. Other message steps get CreateTutorialTD07Popup, which takes no
            // callback.
            switch (regStep)
            {
                case UStatusRegStep.TUTORIAL_TD05:
                    TutorialPopupBuildHelper.CreateTutorialTD07Popup(currentData.DialogPosition, currentData.DialogHeight, currentData.Message);
                    break;
                case UStatusRegStep.TUTORIAL_TD07:
                    if(CurrentTutorialNumber == TutorialSelection.TD07Popup1_1)
                    {
                        TutorialPopupBuildHelper.CreateTutorialOKPopup(currentData.DialogPosition, currentData.DialogHeight, currentData.Message, 20, currentData.OkButtonCallback);
                    }
                    else
                    {
                        TutorialPopupBuildHelper.CreateTutorialTD07Popup(currentData.DialogPosition, currentData.DialogHeight, currentData.Message);
                    }
                    break;
                case UStatusRegStep.TUTORIAL_TD13:
                    TutorialPopupBuildHelper.CreateTutorialOKPopup(currentData.DialogPosition, currentData.DialogHeight, currentData.Message, 20, currentData.OkButtonCallback);
                    break;
                default:
                    break;
            }
        }

        // Each visual part is optional, and a null field skips its builder. For example,
        // TD05WaitTutorialFinish sets only a mask, so only the mask is built.
        if(currentData.FingerAnimeDto != null)
        {
            TutorialArrowBuildHelper.Create(currentData.FingerAnimeDto);
        }

        if (currentData.NormalPic != null)
        {
            TutorialPictureBuildHelper.Create(currentData);
        }
        if (currentData.EffectPic != null)
        {
            TutorialEffectBuildHelper.Create(currentData);
        }
        if (currentData.MaskDtoList != null)
        {
            TutorialMaskBuildHelper.Create(currentData.MaskDtoList);
        }

        if(currentData.ProxyButtonPosition != null)
        {
            // 代理チュートリアルボタンの設置
            if (ProxyOnClickAction != null)
            {
                // The handler goes into the step's DTO before the button is built from that DTO,
                // and clearing it keeps it from carrying over to a later step.
                currentData.OnClickAction = ProxyOnClickAction;
                // 一応Nullにしておこう
                ProxyOnClickAction = null;
                TutorialProxyButtonBuildHelper.Create(currentData);
            }
            else
            {
                // With no pending handler, no proxy button is built for this step.
                Debug.Log("Tutorial Error : 代理ボタンのActionが指定されていません");
            }
        }
    }

    /// <summary>
    /// TD05 table with three linked entries: start, then Popup1, then finish.
    /// </summary>
    private static IDictionary<TutorialSelection, TutorialDto> CreateTutorialDicTD05()
    {
        var dictionary = new Dictionary<TutorialSelection, TutorialDto>();
        dictionary.Add(TutorialSelection.TD05WaitTutorialStart, CreateTD05WaitTutorialStart());
        dictionary.Add(TutorialSelection.TD05Popup1, CreateTD05Popup1());
        dictionary.Add(TutorialSelection.TD05WaitTutorialFinish, CreateTD05WaitTutorialFinish());
        return dictionary;
    }

    /// <summary>
    /// TD07 table: start, then Popup1_1 with an OK dialog, then Popup1_2 with a picture, highlight
    /// and mask, then finish.
    /// </summary>
    private static IDictionary<TutorialSelection, TutorialDto> CreateTutorialDicTD07()
    {
        var dictionary = new Dictionary<TutorialSelection, TutorialDto>();
        dictionary.Add(TutorialSelection.TD07WaitTutorialStart, CreateTD07WaitTutorialStart());
        dictionary.Add(TutorialSelection.TD07Popup1_1, CreateTD07Popup1_1());
        dictionary.Add(TutorialSelection.TD07Popup1_2, CreateTD07Popup1_2());
        dictionary.Add(TutorialSelection.TD07WaitTutorialFinish, CreateTD07WaitTutorialFinish());
        return dictionary;
    }

    /// <summary>
    /// TD13 table: start, then one OK-dialog step, then finish.
    /// </summary>
    private static IDictionary<TutorialSelection, TutorialDto> CreateTutorialDicTD13()
    {
        var dictionary = new Dictionary<TutorialSelection, TutorialDto>();
        dictionary.Add(TutorialSelection.TD13WaitTutorialStart, CreateTD13WaitTutorialStart());
        dictionary.Add(TutorialSelection.TD13Popup1, CreateTD13Popup1());
        dictionary.Add(TutorialSelection.TD13WaitTutorialFinish, CreateTD13WaitTutorialFinish());
        return dictionary;
    }

    // ◆◆◆ ===================================================== ◆◆◆
    // TD05
    // ◆◆◆ ===================================================== ◆◆◆
    private static TutorialDto CreateTD05WaitTutorialStart()
    {
        // Start entries hold only their own number and their successor, so building one shows
        // nothing.
        var myDto = new TutorialDto();

        myDto.TutorialNumber = TutorialSelection.TD05WaitTutorialStart;
        myDto.NextTutorialNumber = TutorialSelection.TD05Popup1;

        return myDto;
    }

    private static TutorialDto CreateTD05Popup1()
    {
        var myDto = new TutorialDto();

        myDto.TutorialNumber = TutorialSelection.TD05Popup1;
        myDto.NextTutorialNumber = TutorialSelection.TD05WaitTutorialFinish;

        // This step has no Message, so no dialog is built. It shows a picture with no collider, a
        // highlight effect and one 480×96 mask centred at y −385.
        myDto.NormalPic = TutorialTexture.StoryDrumScrollMiniPopup;
        myDto.NormalPicPosition = new VFPosition(13.0f, 14.0f, 0.0f);
        myDto.NormalPicHasCollider = false;

        myDto.EffectPic = TutorialTexture.StorySelectionCheckHilite;
        myDto.EffectPosition = new VFPosition(-167.0f, 28.0f, 0.0f);

        var myDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0.0f, -385.0f, 0.0f);
        maskDto.MaskWidth = 480;
        maskDto.MaskHeight = 96;
        myDtoList.Add(maskDto);
        myDto.MaskDtoList = myDtoList;

        // Runs when SetTutorialNumber leaves this step and destroys what the popup, effect and
        // mask helpers built.
        myDto.StepEndAction = () =>
        {
            TutorialPopupBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };

        return myDto;
    }

    /**
     * チュートリアル処理の終了
     */
    private static TutorialDto CreateTD05WaitTutorialFinish()
    {
        var myDto = new TutorialDto();

        myDto.TutorialNumber = TutorialSelection.TD05WaitTutorialFinish;
        // A null successor ends the chain, which is where the skip loop in GoNextStepTutorial
        // stops.
        myDto.NextTutorialNumber = null;

        var myDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto();
        // Finish step shows a single 480×70 mask centred at y 392.
        maskDto.MaskPosition = new VFPosition(0.0f, 392.0f, 0.0f);
        maskDto.MaskWidth = 480;
        maskDto.MaskHeight = 70;
        myDtoList.Add(maskDto);
        myDto.MaskDtoList = myDtoList;

        return myDto;
    }

    // ◆◆◆ ===================================================== ◆◆◆
    // TD07
    // ◆◆◆ ===================================================== ◆◆◆
    /**
     * TD07 ストーリー選択処理開始
     */
    private static TutorialDto CreateTD07WaitTutorialStart()
    {
        var myDto = new TutorialDto();

        myDto.TutorialNumber = TutorialSelection.TD07WaitTutorialStart;
        myDto.NextTutorialNumber = TutorialSelection.TD07Popup1_1;

        return myDto;
    }

    /**
     * ポップアップ1.1
     */
    private static TutorialDto CreateTD07Popup1_1()
    {
        var myDto = new TutorialDto();

        myDto.TutorialNumber = TutorialSelection.TD07Popup1_1;
        myDto.NextTutorialNumber = TutorialSelection.TD07Popup1_2;

        myDto.Message = TutorialMessage.TD07Popup1_1;
        // The lambda captures myDto, so it reads NextTutorialNumber (TD07Popup1_2) when the OK
        // button is pressed. SetTutorialNumber then runs this step's end action, which is null
        // here, and builds Popup1_2.
        myDto.OkButtonCallback = () =>
        {
            SetTutorialNumber((TutorialSelection)myDto.NextTutorialNumber);
        };

        return myDto;
    }

    /**
     * ポップアップ1.2
     */
    private static TutorialDto CreateTD07Popup1_2()
    {
        var myDto = new TutorialDto();

        myDto.TutorialNumber = TutorialSelection.TD07Popup1_2;
        myDto.NextTutorialNumber = TutorialSelection.TD07WaitTutorialFinish;

        // Same layout as TD05Popup1; only the picture texture differs.
        myDto.NormalPic = TutorialTexture.StorySelectionMiniPopup;
        myDto.NormalPicPosition = new VFPosition(13.0f, 14.0f, 0.0f);
        myDto.NormalPicHasCollider = false;

        myDto.EffectPic = TutorialTexture.StorySelectionCheckHilite;
        myDto.EffectPosition = new VFPosition(-167.0f, 28.0f, 0.0f);

        var myDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0.0f, -385.0f, 0.0f);
        maskDto.MaskWidth = 480;
        maskDto.MaskHeight = 96;
        myDtoList.Add(maskDto);
        myDto.MaskDtoList = myDtoList;

        // Popup1_1 has no end action, so this is the first teardown in the TD07 chain.
        myDto.StepEndAction = () =>
        {
            TutorialPopupBuildHelper.Destroy();
            TutorialEffectBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };

        return myDto;
    }

    /**
     * チュートリアル処理の終了
     */
    private static TutorialDto CreateTD07WaitTutorialFinish()
    {
        var myDto = new TutorialDto();

        myDto.TutorialNumber = TutorialSelection.TD07WaitTutorialFinish;
        myDto.NextTutorialNumber = null;

        var myDtoList = new List<TutorialMaskDto>();
        var maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0.0f, 392.0f, 0.0f);
        maskDto.MaskWidth = 480;
        maskDto.MaskHeight = 70;
        myDtoList.Add(maskDto);
        myDto.MaskDtoList = myDtoList;

        return myDto;
    }

    // ◆◆◆ ===================================================== ◆◆◆
    // TD13
    // ◆◆◆ ===================================================== ◆◆◆
    private static TutorialDto CreateTD13WaitTutorialStart()
    {
        var myDto = new TutorialDto();

        myDto.TutorialNumber = TutorialSelection.TD13WaitTutorialStart;
        myDto.NextTutorialNumber = TutorialSelection.TD13Popup1;

        return myDto;
    }

    private static TutorialDto CreateTD13Popup1()
    {
        var myDto = new TutorialDto();

        myDto.TutorialNumber = TutorialSelection.TD13Popup1;
        myDto.NextTutorialNumber = TutorialSelection.TD13WaitTutorialFinish;

        myDto.Message = TutorialMessage.TD13Popup1;
        myDto.OkButtonCallback = () =>
        {
            // Same pattern as TD07Popup1_1: pressing OK advances to TD13WaitTutorialFinish, and
            // this step has no end action.
            SetTutorialNumber((TutorialSelection)myDto.NextTutorialNumber);
        };

        return myDto;
    }

    private static TutorialDto CreateTD13WaitTutorialFinish()
    {
        var myDto = new TutorialDto();

        // This finish step sets no visual fields, so reaching it builds nothing and ends the
        // chain.
        myDto.TutorialNumber = TutorialSelection.TD13WaitTutorialFinish;
        myDto.NextTutorialNumber = null;

        return myDto;
    }

}
