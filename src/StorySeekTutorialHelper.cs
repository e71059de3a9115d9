/*
 * Drives a linear, run-once sequence of detective-mode tutorial steps. Create builds a dictionary
 * of five TutorialDto steps keyed by TutorialSeek, chained through NextTutorialNumber from
 * TD03WaitTutorialStart to TD03WaitTutorialFinish, and sets the current step to the start.
 * SetTutorialNumber runs the current step's end action, moves to the requested step and shows it;
 * a step that has already started is skipped forward along the chain. Create must run before any
 * other call, because every method reads the dictionary and it stays null until then.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


// 2022.11.27 : 探偵モードで使用するチュートリアルのヘルパー。
public static class StorySeekTutorialHelper
{
    /// <summary>
    /// Public and writable, so assigning it directly skips the end action and the display that
    /// SetTutorialNumber performs.
    /// </summary>
    public static TutorialSeek CurrentTutorialNumber;
    /// <summary>
    /// Handed to the next step that has a proxy button position and then cleared, so one action
    /// serves one button.
    /// </summary>
    private static Action ProxyOnClickAction;

    /// <summary>
    /// Stays null until Create runs; any other method called before then fails on the first lookup.
    /// </summary>
    private static IDictionary<TutorialSeek, TutorialDto> TutorialDic = null;

    public static void Create()
    {
        TutorialDic = CreateStorySnsTutorialDic();

        //（現状、TD03WaitTutorialStart から開始できた方が良い。TD01ループからは開始できる否妥当性がない）
        CurrentTutorialNumber = (TutorialSeek)TutorialDic[TutorialSeek.TD03WaitTutorialStart].TutorialNumber;
    }

    public static void SetTutorialNumber(TutorialSeek newNumber)
    {
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
        {
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }
        CurrentTutorialNumber = newNumber;
        Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber.ToString() + "  " + CurrentTutorialNumber.GetHashCode());
        // The end action belongs to the step being left, so it runs before the number changes.
        GoNextStepTutorial();
    }

    public static void SetOnClickAction(TutorialSeek tutorialNumber, Action onClickAction)
    {
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    private static void GoNextStepTutorial()
    {
        // １度実行したチュートリアル番号を指定された場合、再生位置を先に進める　⇒　１度実行したチュートリアルがないところまでCurrentを進める
        if (TutorialDic[CurrentTutorialNumber].IsExecStarted)
        {
            // Example: if TD03Popup1 and TD03WaitTriggerBagTap have both started and TD03Popup1 is
            // requested again, the loop moves to TD03WaitTriggerBagTap, sees it started, then
            // stops at TD03Popup2, which is shown.
            Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");
            // 1度も通ってないところまで飛ばす
            while (true)
            {
                // 終端まで到達してもチュートリアルが未実行の然るべきポイントがなかった場合
                if (TutorialDic[CurrentTutorialNumber].NextTutorialNumber == null)
                {
                    // TD03WaitTutorialFinish ends the chain, so if every step has started, that
                    // final step is shown again.
                    break;
                }
                // NextTutorialNumber holds null only at the chain's end, and the check above has
                // already left the loop in that case, so the cast always has a value.
                CurrentTutorialNumber = (TutorialSeek)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;
                if (!TutorialDic[CurrentTutorialNumber].IsExecStarted)
                {
                    break;
                }
                Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
            }
        }

        // 現在のチュートリアルを実行 
        var cdto = TutorialDic[CurrentTutorialNumber];

        // チュートリアル 1度は通った印をつける
        cdto.IsExecStarted = true;

        // Each part below is built only when its DTO field is set. The wait steps created further
        // down set only step numbers, so they display nothing and simply wait for the next
        // SetTutorialNumber call.
        if (cdto.Message != null)
        {
            TutorialPopupBuildHelper.CreateTutorialOKPopup(
                cdto.DialogPosition, cdto.DialogHeight, cdto.Message, 20, cdto.OkButtonCallback);
        }

        // 指カーソル
        if (cdto.FingerAnimeDto != null)
        {
            TutorialArrowBuildHelper.Create(cdto.FingerAnimeDto);
        }

        // エフェクト
        if (cdto.EffectPic != null)
        {
            TutorialEffectBuildHelper.Create(cdto);
        }

        // マスク
        if (cdto.MaskDtoList != null)
        {
            TutorialMaskBuildHelper.Create(cdto.MaskDtoList);
        }

        // 代理ボタン
        if (cdto.ProxyButtonPosition != null)
        {
            // Without a pending proxy action the button isn't built and only a log line is
            // written; the step's other parts are still shown.
            if (ProxyOnClickAction != null)
            {
                cdto.OnClickAction = ProxyOnClickAction;
                ProxyOnClickAction = null;
                TutorialProxyButtonBuildHelper.Create(cdto);
            }
            else
            {
                Debug.Log("Tutorial StorySeekTutorialHelper Error : 代理ボタンのActionが指定されていません");
            }
        }
    }

    // --------------- DICデータ生成 ---------------
    private static IDictionary<TutorialSeek, TutorialDto> CreateStorySnsTutorialDic()
    {
        // Insertion order here doesn't set play order, which comes only from each step's
        // NextTutorialNumber. Adding the same key twice would throw ArgumentException.
        var Dic = new Dictionary<TutorialSeek, TutorialDto>();
        Dic.Add(TutorialSeek.TD03WaitTutorialStart, CreateTD03WaitTutorialStart());
        Dic.Add(TutorialSeek.TD03Popup1, CreateTD03Popup1());
        Dic.Add(TutorialSeek.TD03WaitTriggerBagTap, CreateTD00WaitTriggerBagTap());
        Dic.Add(TutorialSeek.TD03Popup2, CreateTD03Popup2());
        Dic.Add(TutorialSeek.TD03WaitTutorialFinish, CreateTD00WaitTutorialFinish());
        return Dic;
    }

    private static TutorialDto CreateTD03WaitTutorialStart()
    {
        return new TutorialDto
        {
            TutorialNumber = TutorialSeek.TD03WaitTutorialStart,
            NextTutorialNumber = TutorialSeek.TD03Popup1,
        };
    }

    private static TutorialDto CreateTD03Popup1()
    {
        return new TutorialDto
        {
            TutorialNumber = TutorialSeek.TD03Popup1,
            Message = TutorialMessage.TD03Popup1,
            NextTutorialNumber = TutorialSeek.TD03WaitTriggerBagTap,
        };
    }

    /// <summary>
    /// The method name says TD00, but it builds the TD03WaitTriggerBagTap step.
    /// </summary>
    private static TutorialDto CreateTD00WaitTriggerBagTap()
    {
        return new TutorialDto
        {
            TutorialNumber = TutorialSeek.TD03WaitTriggerBagTap,
            NextTutorialNumber = TutorialSeek.TD03Popup2,
        };
    }

    private static TutorialDto CreateTD03Popup2()
    {
        return new TutorialDto
        {
            TutorialNumber = TutorialSeek.TD03Popup2,
            Message = TutorialMessage.TD03Popup2,
            NextTutorialNumber = TutorialSeek.TD03WaitTutorialFinish,
        };
    }

    private static TutorialDto CreateTD00WaitTutorialFinish()
    {
        return new TutorialDto
        {
            TutorialNumber = TutorialSeek.TD03WaitTutorialFinish,
            // TD03WaitTutorialFinish の時点でチュートリアル終了
            NextTutorialNumber = null,
        };
    }

    /// <summary>
    /// Declared inside the helper, so outside code writes StorySeekTutorialHelper.TutorialSeek.
    /// </summary>
    public enum TutorialSeek
    {
        TD03WaitTutorialStart,
        TD03Popup1,
        TD03WaitTriggerBagTap,
        TD03Popup2,
        TD03WaitTutorialFinish,
    }
}
