/*
 * Drives a step-by-step tutorial for the TD14 registration step as a linked chain of TutorialDto
 * entries keyed by Achievement. Create builds the chain and points CurrentTutorialNumber at its
 * first entry. After that, SetTutorialNumber runs the leaving step's StepEndAction, moves to the
 * requested step and calls GoNextStepTutorial, which builds that step's popup, arrow, effect, mask
 * and proxy button from whichever DTO fields are set. The OK callbacks built into the popup and
 * arrow steps call SetTutorialNumber with their own NextTutorialNumber, so each confirmation moves
 * the chain forward by one. TutorialDic and CurrentTutorialNumber are static state shared by every
 * caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class AchievementTutorialHelper
{
    public enum Achievement
    {
        TD14WaitTutorialStart,      //チュートリアル開始待機
        TD14Popup1_1,               //TD14ポップアップ1_1
        TD14Popup1_2,               //TD14ポップアップ1_2
        TD14Arrow1,                 //TD14矢印1
        TD14WaitTriggerEndSelectButton, //チュートリアル終了ステップ待機
        TD14WaitTutorialFinish,     //チュートリアル終了待機
    }

    /// <summary>
    /// Key of the step last selected; it is also the step whose StepEndAction runs on the next
    /// SetTutorialNumber call.
    /// </summary>
    public static Achievement CurrentTutorialNumber;
    static Action ProxyOnClickAction;
    /// <summary>
    /// Stays null until Create sees RegStep TUTORIAL_TD14, and every other method indexes it
    /// directly, so Create must run first.
    /// </summary>
    static IDictionary<Achievement, TutorialDto> TutorialDic = null;

    public static void Create()
    {
        switch (SessionManager.UserStatus.RegStep)
        {
            case UStatusRegStep.TUTORIAL_TD14:
                TutorialDic = CreateTutorialDicTD14();
                // The start entry's TutorialNumber is TD14WaitTutorialStart, so the chain begins
                // there; nothing is shown until SetTutorialNumber is called.
                CurrentTutorialNumber  = (Achievement)TutorialDic[Achievement.TD14WaitTutorialStart].TutorialNumber; //先頭のチュートリアルを指定
                break;
        }
    }
    //再生するチュートリアル番号を指定する事で次のステップを実行します
    public static void SetTutorialNumber(Achievement newNumber)
    {
        // The end action belongs to the step being left, so it has to run before
        // CurrentTutorialNumber is overwritten; for TD14Arrow1 it removes the arrow and the mask.
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null) {
            TutorialDic[CurrentTutorialNumber].StepEndAction.Invoke();
        }
        CurrentTutorialNumber = newNumber;

        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber.ToString() + "  " + CurrentTutorialNumber.GetHashCode());
        GoNextStepTutorial();
    }

    /// <summary>
    /// Replaces any action already stored on that step's DTO; the dictionary indexer throws
    /// KeyNotFoundException for a step that is not in TutorialDic.
    /// </summary>
    public static void SetOnClickAction(Achievement tutorialNumber, Action onClickAction)
    {
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>
    /// Shows the current step. Each UI part is built only when its DTO field is non-null, so the
    /// wait steps show nothing and only mark themselves started.
    /// </summary>
    static void GoNextStepTutorial()
    {
        // A repeat request walks the NextTutorialNumber links to the first step not yet started,
        // or to the last step. Example: with TD14WaitTutorialStart through TD14Popup1_2 started, a
        // new request for TD14Popup1_1 passes TD14Popup1_2 and stops at TD14Arrow1, which is then
        // shown. If every step has started, the walk stops at TD14WaitTutorialFinish and shows it
        // again.
        if (TutorialDic[CurrentTutorialNumber].IsExecStarted == true) {

            Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
            //最終再生位置チュートリアル番通知があった場合は最終チュートリアルまで移動します
            while (true) {
                if (TutorialDic[CurrentTutorialNumber].NextTutorialNumber == null) {
                    break;  //現時点最終チュートリアルの為while終了
                }

                //再生済みチュートリアルの場合はチュートリアルを強制的に飛ばします
                CurrentTutorialNumber = (Achievement)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;

                //次の再生番号が最終再生位置の場合も移動終了
                if (TutorialDic[CurrentTutorialNumber].IsExecStarted == false) {
                    break;
                }

                Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
            }
        }

        TutorialDto dto = TutorialDic[CurrentTutorialNumber];
        // Marked before any UI is built, so a later callback asking for this step again takes the
        // skip path above.
        dto.IsExecStarted = true;

        //指示文の生成
        if (dto.Message != null) {
            TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback);
        }
        //指示矢印の生成
        if (dto.FingerAnimeDto != null) {
            TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
        }

        if (dto.EffectPic != null) {
            TutorialEffectBuildHelper.Create(dto);
        }

        //指定箇所以外タップ無効マスクの生成
        if (dto.MaskDtoList != null) {
            TutorialMaskBuildHelper.Create(dto.MaskDtoList);
        }

        //次のステップへ移動させるボタン生成
        if (dto.ProxyButtonPosition != null) {
            TutorialProxyButtonBuildHelper.Create(dto);
        }
    }

    /// <summary>
    /// Each key is added once, since Dictionary.Add throws on a duplicate. The links set by the
    /// factories give the order TD14WaitTutorialStart, TD14Popup1_1, TD14Popup1_2, TD14Arrow1,
    /// TD14WaitTriggerEndSelectButton, TD14WaitTutorialFinish.
    /// </summary>
    static IDictionary<Achievement, TutorialDto> CreateTutorialDicTD14() {
        Dictionary<Achievement, TutorialDto> dic = new Dictionary<Achievement, TutorialDto>();
        dic.Add(Achievement.TD14WaitTutorialStart, CreateTD14WaitTutorialStart());
        dic.Add(Achievement.TD14Popup1_1, CreateTD14Popup1_1());
        dic.Add(Achievement.TD14Popup1_2, CreateTD14Popup1_2());
        dic.Add(Achievement.TD14Arrow1, CreateTD14Arrow1());
        dic.Add(Achievement.TD14WaitTriggerEndSelectButton, CreateTD14WaitTriggerEndSelectButton());
        dic.Add(Achievement.TD14WaitTutorialFinish, CreateTD14WaitTutorialFinish());
        return dic;
    }

    static TutorialDto CreateTD14WaitTutorialStart()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = Achievement.TD14WaitTutorialStart;
        dto.NextTutorialNumber = Achievement.TD14Popup1_1;
        return dto;
    }

    static TutorialDto CreateTD14Popup1_1()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = Achievement.TD14Popup1_1;
        dto.NextTutorialNumber = Achievement.TD14Popup1_2;

        var message = TutorialMessage.TD14Popup1_1;
        dto.Message = message;

        // The lambda captures dto and reads NextTutorialNumber when it is clicked, so pressing OK
        // here moves to TD14Popup1_2.
        Action callback = () => {
            SetTutorialNumber((Achievement)dto.NextTutorialNumber);
        };
        dto.OkButtonCallback = callback;
        return dto;
    }

    static TutorialDto CreateTD14Popup1_2()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = Achievement.TD14Popup1_2;
        dto.NextTutorialNumber = Achievement.TD14Arrow1;

        var message = TutorialMessage.TD14Popup1_2;
        dto.Message = message;

        Action callback = () => {
            SetTutorialNumber((Achievement)dto.NextTutorialNumber);
        };
        dto.OkButtonCallback = callback;
        return dto;
    }

    static TutorialDto CreateTD14Arrow1()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = Achievement.TD14Arrow1;
        dto.NextTutorialNumber = Achievement.TD14WaitTriggerEndSelectButton;

        //FingerアニメーションDto（表示箇所の指定）
        FingerDto fingerDto = new FingerDto { Direction = FingerDirection.TopLeft, LocalPosition = new VFPosition(120, -369, 0)};
        dto.FingerAnimeDto = fingerDto;


        // マスクの解放可能箇所の指定します（複数個指定できるリスト型）
        List<TutorialMaskDto> maskDtoList = new List<TutorialMaskDto>();
        // A single open area, 480 wide and 712 tall, centred at (0, 72).
        TutorialMaskDto maskDto = new TutorialMaskDto();
        maskDto.MaskPosition = new VFPosition(0, 72, 0);
        maskDto.MaskWidth = 480;
        maskDto.MaskHeight = 712;
        maskDtoList.Add(maskDto);
        dto.MaskDtoList = maskDtoList;

        // マスクボタンクリック時の反応
        Action OkButtonCallback = () => {
            SetTutorialNumber((Achievement)dto.NextTutorialNumber);
        };
        dto.OkButtonCallback = OkButtonCallback;

        // チュートリアル終了終了の反応
        Action actionA = () => {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };
        // SetTutorialNumber runs this when it leaves the step, so the arrow and the mask stay on
        // screen until the next step is requested.
        dto.StepEndAction = actionA;

        return dto;
    }
    
    static TutorialDto CreateTD14WaitTriggerEndSelectButton()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = Achievement.TD14WaitTriggerEndSelectButton;
        dto.NextTutorialNumber = Achievement.TD14WaitTutorialFinish;
        return dto;
    }

    static TutorialDto CreateTD14WaitTutorialFinish()
    {
        TutorialDto dto = new TutorialDto();
        dto.TutorialNumber = Achievement.TD14WaitTutorialFinish;
        // A null link ends the chain; the skip loop in GoNextStepTutorial stops here.
        dto.NextTutorialNumber = null;
        return dto;
    }

}
