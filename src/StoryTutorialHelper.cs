/*
 * Drives the story tutorials as a linked chain of steps. Create picks the TD01 or TD04 chain from
 * the user's RegStep, and each TutorialDto names its next step and what to show. SetTutorialNumber
 * runs the leaving step's StepEndAction, then starts a coroutine that waits the step's WaitSec and
 * builds whatever the step specifies: popup, finger arrow, effect, masks, proxy button or tap
 * picture. Popup steps advance from their OK button, while wait steps advance only when other code
 * calls SetTutorialNumber. All state is static, so Create must run before any other call.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
///チュートリアルヘルパー
/// </summary>
public static class StoryTutorialHelper
{
    /// <summary>
    ///ストーリーチュートリアル番号
    /// </summary>
    public enum TutorialStory
    {
        // TD01

        /// <summary>
        /// 01-01 : 開始待機
        /// </summary>
        TD01WaitTutorialStart,

        /// <summary>
        /// 01-02 : ポップアップ案内①
        /// </summary>
        TD01Popup1,

        /// <summary>
        /// 01-03 : ボタンを指差す矢印／画面暗転①
        /// </summary>
        TD01Arrow1,

        /// <summary>
        /// 01-04 : 終了待機
        /// </summary>
        TD01WaitTutorialFinish,

        // TD04

        /// <summary>
        /// 04-01 : 開始待機
        /// </summary>
        TD04WaitTutorialStart,

        /// <summary>
        /// 04-02 : ポップアップ案内①_1
        /// </summary>
        TD04Popup1_1,

        /// <summary>
        /// 04-02 : ポップアップ案内①_2
        /// </summary>
        TD04Popup1_2,

        /// <summary>
        /// 04-03 : ボタンを指差す矢印／画面暗転①
        /// </summary>
        TD04Arrow1,

        /// <summary>
        /// 04-04 : ボタンを指差す矢印発動待ち／画面暗転②
        /// </summary>
        TD04WaitTriggerArrow2,

        /// <summary>
        /// 04-05 : ボタンを指差す矢印／画面暗転②
        /// </summary>
        TD04Arrow2,

        /// <summary>
        /// 04-07 : ポップアップ案内②_1
        /// </summary>
        TD04Popup2_1,

        /// <summary>
        /// 04-07 : ポップアップ案内②_2
        /// </summary>
        TD04Popup2_2,

        /// <summary>
        /// 04-08 : 終了待機
        /// </summary>
        TD04WaitTutorialFinish
    }

    /// <summary>
    /// 現在のチュートリアルストーリー番号
    /// </summary>
    public static TutorialStory CurrentTutorialNumber;

    ///<summary>プロキシボタンのアクション</summary>
    private static System.Action ProxyOnClickAction;

    /// <summary>
    ///チュートリアル用DICTIONARY
    /// </summary>
    private static IDictionary<TutorialStory, TutorialDto> TutorialDic = null;

    /// <summary>
    /// チュートリアル用ストーリー作成
    /// </summary>
    public static void Create()
    {
        // Only TD01 and TD04 have chains. For any other RegStep, TutorialDic and
        // CurrentTutorialNumber keep their previous values; on a first run these are null and the
        // first enum member.
        switch (SessionManager.UserStatus.RegStep)
        {
            case UStatusRegStep.TUTORIAL_TD01:
                TutorialDic = CreateTutorialDicTD01();
                // Create only records the start step. Nothing is shown until a caller invokes
                // SetTutorialNumber.
                CurrentTutorialNumber = (TutorialStory)TutorialDic[TutorialStory.TD01WaitTutorialStart].TutorialNumber;
                break;
            case UStatusRegStep.TUTORIAL_TD04:
                TutorialDic = CreateTutorialDicTD04();
                CurrentTutorialNumber = (TutorialStory)TutorialDic[TutorialStory.TD04WaitTutorialStart].TutorialNumber;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// チュートリアル番号セットと次のステップに進む処理
    /// </summary>
    /// <param name="newNumber">新しいチュートリアル番号</param>
    public static void SetTutorialNumber(TutorialStory newNumber)
    {
        //ステップの終了処理があれば実行する
        if (TutorialDic[CurrentTutorialNumber].StepEndAction != null)
        {
            // The end action belongs to the step being left. For example, an arrow step's arrow
            // and mask are destroyed before the new step is built.
            TutorialDic[CurrentTutorialNumber].StepEndAction();
        }

        CurrentTutorialNumber = newNumber;
        // GetHashCode on an enum yields its underlying int, so the log shows the step's position
        // in TutorialStory.
        UnityEngine.Debug.Log("▪ SetCurrentTutorialNumber : " + CurrentTutorialNumber + "  " + CurrentTutorialNumber.GetHashCode());

        // The new step is built by a coroutine on the scene controller, so its UI appears after
        // WaitSec rather than within this call.
        VFSceneManager.SceneController.StartCoroutine(GoNextStepTutorial());
    }

    /// <summary>
    /// 共通ボタンに指定アクションを上書き
    /// </summary>
    public static void SetOnClickAction(TutorialStory tutorialNumber, System.Action onClickAction)
    {
        // The dictionary indexer throws if the step is not in the current chain. For a step with
        // ProxyButtonPosition, GoNextStepTutorial replaces this action with the pending proxy
        // action when the step starts.
        TutorialDic[tutorialNumber].OnClickAction = onClickAction;
    }

    /// <summary>
    /// 次のステップに進む処理
    /// </summary>
    private static System.Collections.IEnumerator GoNextStepTutorial()
    {
        // Re-entering a started step skips forward along NextTutorialNumber to the first step not
        // yet started. If every later step has started, it stops on the chain's last step and runs
        // it again. Example: in TD01 with steps through TD01Arrow1 started, asking for TD01Popup1
        // moves to TD01Arrow1 and then to TD01WaitTutorialFinish, which has not started.
        if (TutorialDic[CurrentTutorialNumber].IsExecStarted)
        {
            UnityEngine.Debug.Log("TutorialHelper Warning：すでに実行済みのチュートリアル番号が再度指定されました。再生ポイントを最終再生箇所に修正します。");

            while (TutorialDic[CurrentTutorialNumber].NextTutorialNumber != null)
            {
                CurrentTutorialNumber = (TutorialStory)TutorialDic[CurrentTutorialNumber].NextTutorialNumber;
                if (!TutorialDic[CurrentTutorialNumber].IsExecStarted)
                {
                    break;
                }
                UnityEngine.Debug.Log("▪強制スキップ中：CurrentTutorialNumber.GetHashCode() : " + CurrentTutorialNumber.GetHashCode());
            }
        }

        TutorialDto dto = TutorialDic[CurrentTutorialNumber];
        // The step is marked as started before the wait, so a request for it during WaitSec is
        // already treated as a repeat.
        dto.IsExecStarted = true;

        yield return new UnityEngine.WaitForSeconds(dto.WaitSec);

        //メッセージ指定があればポップアップ生成
        if (dto.Message != null)
        {
            // The OK callback set by each popup step's factory is what advances to the next step.
            TutorialPopupBuildHelper.CreateTutorialOKPopup(dto.DialogPosition, dto.DialogHeight, dto.Message, 20, dto.OkButtonCallback);
        }

        //指アニメ指定があるか
        if (dto.FingerAnimeDto != null)
        {
            TutorialArrowBuildHelper.Create(dto.FingerAnimeDto);
        }

        //エフェクト画像指定があるか
        if (dto.EffectPic != null)
        {
            TutorialEffectBuildHelper.Create(dto);
        }

        //黒マスク指定があるか
        if (dto.MaskDtoList != null)
        {
            TutorialMaskBuildHelper.Create(dto.MaskDtoList);
        }

        // プロキシボタン生成
        if (dto.ProxyButtonPosition != null)
        {
            // The pending proxy action is consumed here, so each one drives a single proxy button.
            // Without one, no button is built and only a log line is written.
            if (ProxyOnClickAction != null)
            {
                dto.OnClickAction = ProxyOnClickAction;
                ProxyOnClickAction = null;
                TutorialProxyButtonBuildHelper.Create(dto);
            }
            else
            {
                UnityEngine.Debug.Log("Tutorial Error : 代理ボタンのActionが指定されていません");
            }
        }

        // タップ通知スプライト生成
        if (dto.NormalPicTapCallback != null)
        {
            TutorialPictureBuildHelper.Create(dto);
        }
    }

    /// <summary>
    /// TutorialDicのCreate
    /// </summary>
    private static IDictionary<TutorialStory, TutorialDto> CreateTutorialDicTD01()
    {
        // Every step of a chain must be in its dictionary, because SetTutorialNumber and the skip
        // loop index it by NextTutorialNumber and throw on a missing key.
        Dictionary<TutorialStory, TutorialDto> tutorialDic = new Dictionary<TutorialStory, TutorialDto>();
        tutorialDic.Add(TutorialStory.TD01WaitTutorialStart, CreateTD01WaitTutorialStart());
        tutorialDic.Add(TutorialStory.TD01Popup1, CreateTD01Popup1());
        tutorialDic.Add(TutorialStory.TD01Arrow1, CreateTD01Arrow1());
        tutorialDic.Add(TutorialStory.TD01WaitTutorialFinish, CreateTD01WaitTutorialFinish());
        return tutorialDic;
    }

    /// <summary>
    /// TutorialDicのCreate
    /// </summary>
    private static IDictionary<TutorialStory, TutorialDto> CreateTutorialDicTD04()
    {
        // The TD04 chain runs popups 1_1 and 1_2, arrow 1, a wait for arrow 2, arrow 2, popups 2_1
        // and 2_2, then the finish wait.
        Dictionary<TutorialStory, TutorialDto> tutorialDic = new Dictionary<TutorialStory, TutorialDto>();
        tutorialDic.Add(TutorialStory.TD04WaitTutorialStart, CreateTD04WaitTutorialStart());
        tutorialDic.Add(TutorialStory.TD04Popup1_1, CreateTD04Popup1_1());
        tutorialDic.Add(TutorialStory.TD04Popup1_2, CreateTD04Popup1_2());
        tutorialDic.Add(TutorialStory.TD04Arrow1, CreateTD04Arrow1());
        tutorialDic.Add(TutorialStory.TD04WaitTriggerArrow2, CreateTD04WaitTriggerArrow2());
        tutorialDic.Add(TutorialStory.TD04Arrow2, CreateTD04Arrow2());
        tutorialDic.Add(TutorialStory.TD04Popup2_1, CreateTD04Popup2_1());
        tutorialDic.Add(TutorialStory.TD04Popup2_2, CreateTD04Popup2_2());
        tutorialDic.Add(TutorialStory.TD04WaitTutorialFinish, CreateTD04WaitTutorialFinish());
        return tutorialDic;
    }

    /// <summary>
    /// TDD01-01
    /// </summary>
    private static TutorialDto CreateTD01WaitTutorialStart()
    {
        // Start wait steps only link to the next step and carry no content.
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD01WaitTutorialStart;
        dto.NextTutorialNumber = TutorialStory.TD01Popup1;
        return dto;
    }

    /// <summary>
    /// TDD01-02
    /// </summary>
    private static TutorialDto CreateTD01Popup1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD01Popup1;
        dto.NextTutorialNumber = TutorialStory.TD01Arrow1;
        dto.Message = TutorialMessage.TD01Popup1;
        // The lambda captures dto, so it reads NextTutorialNumber at click time.
        dto.OkButtonCallback = () => {
            SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
        };
        return dto;
    }

    /// <summary>
    /// TDD01-03
    /// </summary>
    private static TutorialDto CreateTD01Arrow1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD01Arrow1;
        dto.NextTutorialNumber = TutorialStory.TD01WaitTutorialFinish;
        dto.FingerAnimeDto = new FingerDto()
        {
            Direction = FingerDirection.Bottom,
            LocalPosition = new VFPosition(-12f, -298f, 0f),
        };
        var maskDtoList = new List<TutorialMaskDto>();
        maskDtoList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0, 50, 0),
            MaskWidth = 480,
            MaskHeight = 756
        });
        dto.MaskDtoList = maskDtoList;
        dto.MaskDtoList = maskDtoList;
        // This footer change runs while Create builds the dictionary, not when the step starts.
        FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.EvidenceBoxDisplayState);

        // Leaving this step removes both the arrow and the mask.
        dto.StepEndAction = () => {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };
        return dto;
    }

    /// <summary>
    /// TDD01-04
    /// </summary>
    private static TutorialDto CreateTD01WaitTutorialFinish()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD01WaitTutorialFinish;
        // A null next step ends the chain and stops the skip loop in GoNextStepTutorial.
        dto.NextTutorialNumber = null;
        return dto;
    }

    /// <summary>
    /// TDD04-01
    /// </summary>
    private static TutorialDto CreateTD04WaitTutorialStart()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD04WaitTutorialStart;
        dto.NextTutorialNumber = TutorialStory.TD04Popup1_1;
        return dto;
    }

    /// <summary>
    /// TDD04-02_1
    /// </summary>
    private static TutorialDto CreateTD04Popup1_1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD04Popup1_1;
        dto.NextTutorialNumber = TutorialStory.TD04Popup1_2;
        dto.Message = TutorialMessage.TD04Popup1_1;
        dto.OkButtonCallback = () => {
            SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
        };
        return dto;
    }

    /// <summary>
    /// TDD04-02_2
    /// </summary>
    private static TutorialDto CreateTD04Popup1_2()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD04Popup1_2;
        dto.NextTutorialNumber = TutorialStory.TD04Arrow1;
        dto.Message = TutorialMessage.TD04Popup1_2;
        dto.OkButtonCallback = () => {
            SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
        };
        return dto;
    }

    /// <summary>
    /// TDD04-03
    /// </summary>
    private static TutorialDto CreateTD04Arrow1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD04Arrow1;
        dto.NextTutorialNumber = TutorialStory.TD04WaitTriggerArrow2;
        dto.FingerAnimeDto = new FingerDto()
        {
            Direction = FingerDirection.Bottom,
            LocalPosition = new VFPosition(-106f, -298f, 0f),
        };
        var maskDtoList = new List<TutorialMaskDto>();
        maskDtoList.Add(new TutorialMaskDto() {
            MaskPosition = new VFPosition(0, 50, 0),
            MaskWidth = 480,
            MaskHeight = 756
        });
        dto.MaskDtoList = maskDtoList;
        dto.MaskDtoList = maskDtoList;
        // As in TD01, the footer state is set when the dictionary is built; here it is
        // MobileMenuDisplayState.
        FooterBuildHelper.ChangeFooterButtonsState(FooterBuildHelper.MobileMenuDisplayState);

        dto.StepEndAction = () => {
            TutorialArrowBuildHelper.Destroy();
            TutorialMaskBuildHelper.Destroy();
        };
        return dto;
    }

    /// <summary>
    /// TDD04-04
    /// </summary>
    private static TutorialDto CreateTD04WaitTriggerArrow2()
    {
        // This wait step shows nothing, so another caller must call SetTutorialNumber to reach
        // TD04Arrow2.
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD04WaitTriggerArrow2;
        dto.NextTutorialNumber = TutorialStory.TD04Arrow2;
        return dto;
    }

    /// <summary>
    /// TDD04-05
    /// </summary>
    private static TutorialDto CreateTD04Arrow2()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD04Arrow2;
        dto.NextTutorialNumber = TutorialStory.TD04Popup2_1;
        dto.FingerAnimeDto = new FingerDto()
        {
            Direction = FingerDirection.TopLeft,
            LocalPosition = new VFPosition(181f, -207f, 0f),
            IsHideAttention = true
        };
        // The step uses three mask rectangles. The last one's width follows the display width; the
        // other two are fixed.
        var maskDtoList = new List<TutorialMaskDto>();
        maskDtoList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(-81f, -242f, 0f),
            MaskWidth = 318,
            MaskHeight = 370
        });
        maskDtoList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0f, 153f, 0f),
            MaskWidth = 480,
            MaskHeight = 464
        });
        maskDtoList.Add(new TutorialMaskDto()
        {
            MaskPosition = new VFPosition(0f, -372f, 0f),
            MaskWidth = (int)ScreenUtil.DisplayWidth,
            MaskHeight = 328
        });
        dto.MaskDtoList = maskDtoList;
        // Only the arrow is removed here. The masks stay up through TD04Popup2_1, whose end action
        // calls TutorialMaskBuildHelper.Destroy.
        dto.StepEndAction = () => {
            TutorialArrowBuildHelper.Destroy();
        };
        return dto;
    }

    /// <summary>
    /// TDD04-07_1
    /// </summary>
    private static TutorialDto CreateTD04Popup2_1()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD04Popup2_1;
        dto.NextTutorialNumber = TutorialStory.TD04Popup2_2;
        dto.Message = TutorialMessage.TD04Popup2_1;
        // The popup appears 1.5 seconds after the step starts, while the arrow 2 masks are still
        // shown.
        dto.WaitSec = 1.5f;
        dto.OkButtonCallback = () => {
            SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
        };
        dto.StepEndAction = () => {
            TutorialMaskBuildHelper.Destroy();
        };

        return dto;
    }

    /// <summary>
    /// TDD04-07_2
    /// </summary>
    private static TutorialDto CreateTD04Popup2_2()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD04Popup2_2;
        dto.NextTutorialNumber = TutorialStory.TD04WaitTutorialFinish;
        dto.Message = TutorialMessage.TD04Popup2_2;
        dto.OkButtonCallback = () => {
            SetTutorialNumber((TutorialStory)dto.NextTutorialNumber);
        };
        return dto;
    }

    /// <summary>
    /// TDD04-08
    /// </summary>
    private static TutorialDto CreateTD04WaitTutorialFinish()
    {
        var dto = new TutorialDto();
        dto.TutorialNumber = TutorialStory.TD04WaitTutorialFinish;
        // Like TD01, the TD04 chain ends here, and reaching this step shows nothing.
        dto.NextTutorialNumber = null;
        return dto;
    }

}
