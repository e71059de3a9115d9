/*
 * Builds and sequences the appeal-time start, selection and result animations, with static fields
 * as the state they share. LoadAndStartInitialAnimation clears the session's balloon, character
 * and choice slots. It then builds the selection animation off screen, the selection panel and the
 * start animation, and queues a coroutine that swaps in a fresh selection helper after 2.5
 * seconds. When the start animation ends, it hands the session's balloon, character and choices to
 * SelectionAnimationController and plays the choices. When that animation ends,
 * ResultAnimationController plays a result, so LoadResultAnimation has to have assigned that
 * controller by then. Each root is torn down when its static destroy flag turns true, and its
 * AfterDestroy handler resets the flag and any controller.
 */
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 推理2のアピールタイムでのアニメーションの生成用ビルダー
/// </summary>
public class DoubtTwoAppealTimeAnimationBuildHelper 
{
    /// <summary>
    /// Only the ordinals from declaration order reach the builders through NameAndDepth:
    /// ResultAnimation is 1, SelectionAnimation 2 and StartAnimation 3.
    /// </summary>
    private enum Depth
    {
        Background,              // 背景
        ResultAnimation,         // 結果表示アニメーション
        SelectionAnimation,      // 選択肢アニメーション
        StartAnimation,          // 開始アニメーション
        Button,                  // ボタン
    }

    /// <summary>
    /// 選択肢アニメーションのコントローラー
    /// </summary>
    public static DoubtTwoAppealTimeSelectAnimationController SelectionAnimationController;

    /// <summary>
    /// 結果アニメーションのコントローラー
    /// </summary>
    public static DoubtTwoAppealTimeResultAnimationController ResultAnimationController;

    /// <summary>
    /// 初期開始アニメーションの破棄フラグ
    /// </summary>
    private static bool IsInitialAnimationDestroy { get; set; }

    /// <summary>
    /// 選択支アニメーションの破棄フラグ
    /// </summary>
    private static bool IsSelectionAnimationDestroy { get; set; }

    /// <summary>
    /// 結果表示アニメーションの破棄フラグ
    /// </summary>
    public static bool IsResultAnimationDestroy { get; set; }

    #region StartAnimation

    /// <summary>
    /// 初期開始アニメーションのロードと開始
    /// </summary>
    public static void LoadAndStartInitialAnimation()
    {
        //初期開始アニメーションを生成する際に必要な情報の初期化
        IsInitialAnimationDestroy = false;
        // These slots are copied into the selection controller when the start animation ends, so
        // clearing them keeps values from an earlier appeal time from reaching it.
        SessionManager.DoubtTwoAppealTime.Balloon = null;
        SessionManager.DoubtTwoAppealTime.Character = null;
        SessionManager.DoubtTwoAppealTime.ChoiceA = null;
        SessionManager.DoubtTwoAppealTime.ChoiceB = null;
        SessionManager.DoubtTwoAppealTime.ChoiceC = null;

        // One helper instance is used for the selection animation root and the panels built next.
        DoubtTwoAppealTimeSelectionBuildHelper helper = new DoubtTwoAppealTimeSelectionBuildHelper();
        //見せ掛けの為の選択支アニメーションの生成
        LoadSelectionAnimation(helper);
        // The selection panel and animation are built here, under the start animation, so they
        // already exist when the start animation finishes.
        helper.CreateAppealTimeSelectionPanel().Create();
        // Only QuestionType 2 adds the appeal target panel, while the prefab choices below treat
        // every value other than 1 as the strong-detective case.
        if (SessionManager.DoubtTwoAppealTime.QuestionType == 2)
        {//強気探偵の場合
            helper.CreateAppealTargetSwfPanelBuilder().Create();
        }

        //開始アニメーションの生成
        CreateInitialAnimationPanel().Create();

        // The 2.5 second wait is counted from this call, so it runs alongside the start animation,
        // whose own playback is delayed by 0.5 seconds.
        VFSceneManager.SceneController.StartCoroutine(SwitchBackBuildHelper());
    }

    /// <summary>
    /// 選択支アニメーションを生成する
    /// </summary>
    /// <param name="selectionBuildHelper">選択支アニメーション生成補助クラス</param>
    public static void LoadSelectionAnimation(DoubtTwoAppealTimeSelectionBuildHelper selectionBuildHelper)
    {
        //フラグや中身の初期化
        IsSelectionAnimationDestroy = false;
        // The prefab callback assigns the controller again once the new selection prefab exists.
        SelectionAnimationController = null;

        // Create is called on the builder at once; the root is removed only after
        // IsSelectionAnimationDestroy becomes true.
        CreateSelectionAnimationRoot(selectionBuildHelper).Create();
    }

    /// <summary>
    /// 結果アニメーションの生成
    /// </summary>
    public static void LoadResultAnimation()
    {
        //フラグや中身の初期化
        IsResultAnimationDestroy = false;
        // It stays null until the result prefab's callback runs, and the selection animation's end
        // handler reads it.
        ResultAnimationController = null;

        CreateResultAnimationRoot().Create();
    }

    /// <summary>
    /// 開始時アニメーションの親生成
    /// </summary>
    /// <returns>開始時アニメーションの親生成パネルビルダー</returns>
    private static IVFPanelBuilder CreateInitialAnimationPanel()
    {
        // The panel's depth comes from PanelDepth.AppealTimeStartAnimationPanel, so it stacks
        // apart from the Depth values used inside this class.
        VFPanelBuilder panelBuilder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.AppealTimeStartAnimationPanel,
            Children =
            {
                CreateStartAnimationPrefabBuilder(),
            },
        };

        // The panel reads the flag through this delegate, which becomes true only when the start
        // animation fires OnAnimationEnd.
        panelBuilder.IsDestroy += () => IsInitialAnimationDestroy;
        // Resetting the flag after destruction means the next LoadAndStartInitialAnimation begins
        // with false.
        panelBuilder.AfterDestroy += () => IsInitialAnimationDestroy = false;

        return panelBuilder;
    }

    /// <summary>
    /// 開始時アニメーションのプレハブを生成
    /// </summary>
    /// <returns>開始時アニメーションのプレハブを生成したビルダー</returns>
    private static IVFGameObjectBuilder CreateStartAnimationPrefabBuilder()
    {
        // The callback receives the created prefab instance and wires its animation end and
        // delayed playback.
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(gameObject =>
            {
                VFAnimationController animationController = gameObject.GetComponentInChildren<VFAnimationController>();
                // Adding with += keeps any handler the controller already has.
                animationController.OnAnimationEnd += () =>
                    {
                        // Raising the flag first lets the start panel be destroyed on the panel's
                        // next check.
                        IsInitialAnimationDestroy = true;
                        //選択支アニメーションに必要な情報を入力
                        SelectionAnimationController.Balloon = SessionManager.DoubtTwoAppealTime.Balloon;
                        SelectionAnimationController.Chara = SessionManager.DoubtTwoAppealTime.Character;
                        SelectionAnimationController.SelectA = SessionManager.DoubtTwoAppealTime.ChoiceA;
                        SelectionAnimationController.SelectB = SessionManager.DoubtTwoAppealTime.ChoiceB;
                        SelectionAnimationController.SelectC = SessionManager.DoubtTwoAppealTime.ChoiceC;
                        // SelectionAnimationController is read here, so the selection prefab's
                        // callback has to have run before the start animation ends.
                        SelectionAnimationController.PlayChoiceStart();
                    };
                // The legacy Animation component found in the children is the one the coroutine
                // plays after its delay.
                Animation animation = gameObject.GetComponentInChildren<Animation>();
                // The coroutine runs on the scene controller, so it is not tied to the life of the
                // prefab object.
                VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
            });

        // QuestionType 1 picks the normal start prefab; any other value picks the special one.
        if (SessionManager.DoubtTwoAppealTime.QuestionType == 1)
        {//通常探偵の場合
            prefabBuilder.Prefab = new DoubtTwoAppealTimeStartNormalPrefab();
        }
        else
        {//強気探偵の場合
            prefabBuilder.Prefab = new DoubtTwoAppealTimeStartSpecialPrefab();
        }

        // The start prefab takes the highest ordinal in Depth (3), above the selection animation
        // (2) and the result animation (1).
        prefabBuilder.NameAndDepth = Depth.StartAnimation;

        return prefabBuilder;
    }

    /// <summary>
    /// アニメーション時間確保の為のコルーチン
    /// </summary>
    /// <param name="animation">開始アニメーションのアニメーションコンポーネント</param>
    /// <returns>アニメーション時間確保の為のコルーチン</returns>
    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        // The half-second wait holds back the start animation's playback after the prefab is
        // created.
        yield return new WaitForSeconds(0.5f);
        // Playing by clip name starts the component's default clip, so the Animation must have a
        // clip set.
        animation.Play(animation.clip.name);
    }

    /// <summary>
    /// After 2.5 seconds, flags the top and result helpers for destruction and creates a new
    /// selection helper in their place.
    /// </summary>
    private static IEnumerator SwitchBackBuildHelper()
    {
        //使い終わったものの消去
        yield return new WaitForSeconds(2.5f);

        // Both helpers are only flagged here, and their objects are removed when each one checks
        // its IsDestroy.
        DoubtTwoAppealTimeTopBuildHelper.IsDestroy = true;
        DoubtTwoAppealTimeResultBuildHelper.IsDestroy = true;

        // This instance is separate from the helper created in LoadAndStartInitialAnimation.
        DoubtTwoAppealTimeSelectionBuildHelper selectionBuildHelper = new DoubtTwoAppealTimeSelectionBuildHelper();
        selectionBuildHelper.Create();
    }

    #endregion StartAnimation

    #region SelectionAnimation

    /// <summary>
    /// 選択肢アニメーションの親生成
    /// </summary>
    /// <param name="selectionBuildHelper">選択支アニメーション生成補助クラス</param>
    /// <returns>選択支アニメーションの親生成パネルビルダー</returns>
    private static IVFGameObjectBuilder CreateSelectionAnimationRoot(
        DoubtTwoAppealTimeSelectionBuildHelper selectionBuildHelper)
    {
        // The root is a plain named object with no depth, and the selection prefab is its only
        // child.
        VFGameObjectBuilder rootBuilder = new VFGameObjectBuilder()
        {
            Name = "SelectAnimationRoot",
        };

        rootBuilder.Children.Add(CreateSelectionAnimationPrefabBuilder(selectionBuildHelper));

        // The root stays until DestroySelectionBuildHelper sets the flag, one second after the
        // selection animation ends.
        rootBuilder.IsDestroy += () => IsSelectionAnimationDestroy;

        // Clearing the controller here means later code sees null instead of a destroyed
        // component.
        rootBuilder.AfterDestroy += () =>
            {
                IsSelectionAnimationDestroy = false;
                SelectionAnimationController = null;
            };

        return rootBuilder;
    }

    /// <summary>
    /// 選択支アニメーションのプレハブ生成
    /// </summary>
    /// <param name="selectionBuildHelper">選択支アニメーション生成補助クラス</param>
    /// <returns>選択支アニメーションのプレハブを生成したビルダー</returns>
    private static IVFGameObjectBuilder CreateSelectionAnimationPrefabBuilder(
        DoubtTwoAppealTimeSelectionBuildHelper selectionBuildHelper)
    {
        // The callback stores the created prefab's controller in the static field that the start
        // animation's end handler reads.
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(gameObject =>
            {
                SelectionAnimationController
                    = gameObject.GetComponent<DoubtTwoAppealTimeSelectAnimationController>();
                // Panel depths are fixed numbers: base 59, select buttons 61, footer 62, between
                // the result panels' base 57 and mask 63.
                SelectionAnimationController.BasePanelDepth = 59;
                //深さの調整
                SelectionAnimationController.SelectButtonPanelDepth = 61;
                SelectionAnimationController.FooterPanelDepth = 62;
                //選択支アニメーション終了時に結果アニメーションを開始
                VFAnimationController animationController = gameObject.GetComponentInChildren<VFAnimationController>();
                // Plain assignment replaces any handler already on this controller, whereas the
                // start animation adds its handler with +=.
                animationController.OnAnimationEnd = () =>
                    {
                        // The choice is normal detective (QuestionType 1) with SuccessType 1
                        // giving Good; QuestionType 1 with any other SuccessType, or any other
                        // QuestionType, gives Excellent.
                        if (SessionManager.DoubtTwoAppealTime.QuestionType == 1)
                        {
                            if (SessionManager.DoubtTwoAppealTime.SuccessType == 1)
                            {//タップされたアイテムとクエスチョン情報が合っていた場合
                                ResultAnimationController.PlayResultGood(
                                    DoubtTwoAppealTimeImageBuildHelper.Character,
                                    DoubtTwoAppealTimeImageBuildHelper.Letter);
                            }
                            else
                            {//タップされたアイテムとクエスチョン情報が違う場合
                                ResultAnimationController.PlayResultExcellent(
                                    DoubtTwoAppealTimeImageBuildHelper.Character,
                                    DoubtTwoAppealTimeImageBuildHelper.Letter);
                            }
                        }
                        else
                        {//強気探偵の場合
                            ResultAnimationController.PlayResultExcellent(
                                DoubtTwoAppealTimeImageBuildHelper.Character,
                                DoubtTwoAppealTimeImageBuildHelper.Letter);
                        }
                        // The one-second delay before the flags are raised lets the result start
                        // before the selection is removed.
                        VFSceneManager.SceneController.StartCoroutine(DestroySelectionBuildHelper());
                    };
            });

        // Chosen the same way as the start prefab: QuestionType 1 is normal, anything else
        // special.
        if (SessionManager.DoubtTwoAppealTime.QuestionType == 1)
        {//通常探偵の場合
            prefabBuilder.Prefab = new DoubtTwoAppealTimeSelectNormalPrefab();
        }
        else
        {//強気探偵の場合
            prefabBuilder.Prefab = new DoubtTwoAppealTimeSelectSpecialPrefab();
        }
        prefabBuilder.NameAndDepth = Depth.SelectionAnimation;
        // The prefab starts off screen, since it is built early and only shown after the start
        // animation.
        prefabBuilder.LocalPosition = ScreenUtil.OffscreenPosition;

        return prefabBuilder;
    }

    /// <summary>
    /// 選択肢生成補助クラスの破棄
    /// </summary>
    /// <returns>破棄を遅延させるコルーチン</returns>
    private static IEnumerator DestroySelectionBuildHelper()
    {
        // After one second, raises the flags that remove the selection animation root and the
        // selection UI, and lifts the input mask.
        yield return new WaitForSeconds(1f);
        IsSelectionAnimationDestroy = true;
        // The session flag is separate from this class's own flag and is read by the selection
        // helper, not here.
        SessionManager.DoubtTwoAppealTime.IsSelectionDestroy = true;
        // Turning this off makes the base scene's full-screen mask scale back to zero, so the
        // screen takes input again.
        SessionManager.DoubtTwoAppealTime.MaskValidFlag = false;
    }
    #endregion SelectionAnimation

    #region ResultAnimation

    /// <summary>
    /// 結果アニメーションの親生成
    /// </summary>
    /// <returns>結果アニメーションの親生成パネルビルダー</returns>
    private static IVFGameObjectBuilder CreateResultAnimationRoot()
    {
        // Set up like the selection root: a named parent with one prefab child, removed when its
        // flag turns true.
        VFGameObjectBuilder rootBuilder = new VFGameObjectBuilder()
        {
            Name = "ResultAnimationRoot",
        };

        rootBuilder.Children.Add(CreateResultAnimationPrefabBuilder());

        // Only code outside this class can raise this flag, since it is public and nothing here
        // sets it true.
        rootBuilder.IsDestroy += () => IsResultAnimationDestroy;

        // Clearing the controller lets LoadResultAnimation start again from null.
        rootBuilder.AfterDestroy += () =>
            {
                IsResultAnimationDestroy = false;
                ResultAnimationController = null;
            };

        return rootBuilder;
    }

    /// <summary>
    /// 結果アニメーションのプレハブ生成
    /// </summary>
    /// <returns>結果アニメーションのプレハブを生成したビルダー</returns>
    private static IVFGameObjectBuilder CreateResultAnimationPrefabBuilder()
    {
        // The callback stores the result controller that the selection animation's end handler
        // then uses.
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(gameObject =>
            {
                ResultAnimationController = gameObject.GetComponent<DoubtTwoAppealTimeResultAnimationController>();
                // Result base 57 sits below the selection base 59, and its mask 63 sits above the
                // selection footer 62.
                ResultAnimationController.BasePanelDepth = 57;
                //深さを調整
                ResultAnimationController.MaskPanelDepth = 63;
            });

        // The prefab depends only on SuccessType: 1 picks Good, any other value Excellent.
        if (SessionManager.DoubtTwoAppealTime.SuccessType == 1)
        {//アイテムと答えが合っていた場合
            prefabBuilder.Prefab = new DoubtTwoAppealTimeResultGoodPrefab();
        }
        else
        {//アイテムと答えが合っていなかった場合
            prefabBuilder.Prefab = new DoubtTwoAppealTimeResultExcellentPrefab();
        }
        prefabBuilder.NameAndDepth = Depth.ResultAnimation;


        return prefabBuilder;
    }
    #endregion ResultAnimation
}
