/*
 * Runs the three animation stages of the doubt-three appeal scene in order: start, choice
 * selection, then result. Each stage is a builder tree whose IsDestroy delegate reads a static
 * flag, so setting that flag to true tears the stage down, and AfterDestroy resets it. When the
 * start animation ends, it fills and starts the selection controller. When the selection animation
 * ends, it plays the result through ResultAnimationController and, one second later, flags the
 * selection stage for teardown. Both controllers are static fields that are only assigned when
 * their prefabs are instantiated, so a stage must be loaded before another stage's callback uses
 * its controller.
 */
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 疑念３の想い時creator用
/// </summary>
public class DoubtThreeAppealTimeAnimationBuildHelper
{
    /// <summary> 選択演出 ルートオブジェクト コントローラー </summary>
    public static DoubtThreeAppealTimeSelectAnimationController SelectionAnimationController;

    /// <summary> 結果演出 ルートオブジェクト コントローラー </summary>
    public static DoubtThreeAppealTimeResultAnimationController ResultAnimationController;

    /// <summary>
    /// 開始演出 破棄フラグ
    /// </summary>
    private static bool IsInitialAnimationDestroy { get; set; }

    /// <summary>
    /// 選択演出 破棄フラグ
    /// </summary>
    private static bool IsSelectionAnimationDestroy { get; set; }

    /// <summary>
    /// 結果演出 破棄フラグ
    /// </summary>
    public static bool IsResultAnimationDestroy { get; set; }

    /// <summary>
    /// 表示深度
    /// </summary>
    private enum Depth
    {
        Background,
        ResultAnimation,
        SelectionAnimation,
        StartAnimation,
        Button
    };

    /// <summary> 開始演出生成 </summary>
    public static void LoadAndStartInitialAnimation()
    {
        // The flag is reset before building so that a true value left from an earlier run does not
        // destroy the new panel at once.
        IsInitialAnimationDestroy = false;
        CreateInitialAnimationPanel().Create();
        // This runs alongside the start animation: after 2.5 seconds it removes the top and result
        // panels and builds the selection panel.
        VFSceneManager.SceneController.StartCoroutine(SwitchBackBuildHelper());
    }

    /// <summary> 選択演出生成 </summary>
    public static void LoadSelectionAnimation()
    {
        SelectionAnimationController = null;
        IsSelectionAnimationDestroy = false;
        CreateSelectionAnimationRoot().Create();
    }

    /// <summary> 結果演出生成 </summary>
    public static void LoadResultAnimation()
    {
        ResultAnimationController = null;
        IsResultAnimationDestroy = false;
        CreateResultAnimationRoot().Create();
    }

    #region 開始演出
    /// <summary>
    /// 開始演出パネル（自身）
    /// </summary>
    /// <returns>開始演出パネル（自身）</returns>
    private static IVFPanelBuilder CreateInitialAnimationPanel()
    {
        VFPanelBuilder panel = new VFPanelBuilder();
        panel.NameAndDepth = PanelDepth.AppealTimeStartAnimationPanel;
        panel.Children.Add(CreateStartAnimationPrefabBuilder());

        // The panel polls this flag; it becomes true only when the start animation's
        // OnAnimationEnd handler fires.
        panel.IsDestroy += () => IsInitialAnimationDestroy;
        panel.AfterDestroy += () =>
        {
            IsInitialAnimationDestroy = false;
        };
        return panel;
    }

    /// <summary>
    /// プレハブビルダー（開始演出）
    /// </summary>
    /// <returns></returns>
    private static IVFGameObjectBuilder CreateStartAnimationPrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder((gameObject) =>
        {
            VFAnimationController animationController = gameObject.GetComponentInChildren<VFAnimationController>();
            animationController.OnAnimationEnd += () =>
            {
                // The assignments below dereference SelectionAnimationController, so
                // LoadSelectionAnimation must have instantiated the selection prefab before the
                // start animation ends.
                IsInitialAnimationDestroy = true;
                SelectionAnimationController.Balloon = SessionManager.DoubtThreeAppealTime.Balloon;
                SelectionAnimationController.Chara = SessionManager.DoubtThreeAppealTime.Character;
                SelectionAnimationController.SelectA = SessionManager.DoubtThreeAppealTime.ChoiceA;
                SelectionAnimationController.SelectB = SessionManager.DoubtThreeAppealTime.ChoiceB;
                SelectionAnimationController.SelectC = SessionManager.DoubtThreeAppealTime.ChoiceC;

                SelectionAnimationController.PlayChoiceStart();
            };
            Animation animation = gameObject.GetComponentInChildren<Animation>();
            // The child Animation's default clip is played after a 0.5 second delay rather than
            // immediately on instantiation.
            VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
        });
        // QuestionType is stored as an int. Only 1 (Normal) selects the normal prefab; any other
        // value, including 2 (Special), selects the special one.
        if (SessionManager.DoubtThreeAppealTime.QuestionType == (int)DoubtThreeAppealTimeHelper.QuestionType.Normal)
        {
            builder.Prefab = new DoubtThreeAppealTimeStartNormalPrefab();
        }
        else
        {
            builder.Prefab = new DoubtThreeAppealTimeStartSpecialPrefab();
        }
        builder.NameAndDepth = Depth.StartAnimation;
        return builder;
    }

    /// <summary>
    /// アニメーション再生コルーチン
    /// </summary>
    /// <param name="animation">pat変更用Animation</param>
    /// <returns>IEnumerator</returns>
    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        yield return new WaitForSeconds(0.5f);
        // Plays the component's default clip by name. The clip must be set on the prefab's
        // Animation.
        animation.Play(animation.clip.name);
    }

    /// <summary>
    /// バックでの前パネルBuilder処理コルーチン
    /// </summary>
    /// <returns>IEnumerator</returns>
    private static IEnumerator SwitchBackBuildHelper()
    {
        // 2.5 seconds into the start animation, the previous screens are replaced behind it.
        yield return new WaitForSeconds(2.5f);
        DoubtThreeAppealTimeTopBuildHelper.IsDestroy = true;    // top破棄
        DoubtThreeAppealTimeResultBuildHelper.IsDestroy = true; // result破棄
        var selectionBuildHelper = new DoubtThreeAppealTimeSelectionBuildHelper();  // selection生成
        selectionBuildHelper.Create();
    }
    #endregion
    #region 選択演出
    /// <summary> 選択演出ルートオブジェクト（自身） </summary>
    private static IVFGameObjectBuilder CreateSelectionAnimationRoot()
    {
        var builder = new VFGameObjectBuilder();
        builder.Name = "SelectAnimationRoot";
        builder.Children.Add(CreateSelectionAnimationPrefabBuilder());

        builder.IsDestroy += () => IsSelectionAnimationDestroy;
        builder.AfterDestroy += () =>
        {
            IsSelectionAnimationDestroy = false;
            SelectionAnimationController = null;
        };
        return builder;
    }
    /// <summary> プレハブビルダー（選択演出） </summary>
    private static IVFGameObjectBuilder CreateSelectionAnimationPrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder((gameObject) =>
        {
            // Depths 59, 61 and 62 place the selection base above the result base (57) and below
            // the result mask (63).
            SelectionAnimationController = gameObject.GetComponent<DoubtThreeAppealTimeSelectAnimationController>(); // Controllerをコンポーネント取得・格納しておく
            SelectionAnimationController.BasePanelDepth = 59;
            SelectionAnimationController.SelectButtonPanelDepth = 61;
            SelectionAnimationController.FooterPanelDepth = 62;

            VFAnimationController animationController = gameObject.GetComponentInChildren<VFAnimationController>();
            // This uses plain assignment rather than +=, so it replaces any end handler already on
            // the component.
            animationController.OnAnimationEnd = () =>
            {   // アニメーション終了時の処理を格納
                // ResultAnimationController is only set once LoadResultAnimation has instantiated
                // its prefab. GetResultOfAppeal loads it before starting the choice animation that
                // ends here.
                ResultAnimationController.PlayResult(DoubtThreeAppealTimeImageBuildHelper.Character, DoubtThreeAppealTimeImageBuildHelper.Letter);  // 結果のアニメーション
                VFSceneManager.SceneController.StartCoroutine(DestroySelectionBuildHelper());    // selectionBuildHelperを破棄
            };
        });

        if (SessionManager.DoubtThreeAppealTime.QuestionType == (int)DoubtThreeAppealTimeHelper.QuestionType.Normal)
        {
            builder.Prefab = new DoubtThreeAppealTimeSelectNormalPrefab();   // 通常
        }
        else
        {
            builder.Prefab = new DoubtThreeAppealTimeSelectSpecialPrefab();   // 特殊
        }
        builder.NameAndDepth = Depth.SelectionAnimation;
        return builder;
    }
    /// <summary> 演出終了時処理遅延コルーチン </summary>
    private static IEnumerator DestroySelectionBuildHelper()
    {
        // The one second wait lets the result animation start before the selection stage and its
        // data are torn down.
        yield return new WaitForSeconds(1.0f);
        IsSelectionAnimationDestroy = true;                    // selectionBuildHelper破棄
        SessionManager.DoubtThreeAppealTime.IsSelectionDestroy = true; // Selectionデータ破棄
        // With MaskValidFlag false, the scene's mask updater returns a zero scale and hides the
        // mask.
        SessionManager.DoubtThreeAppealTime.MaskValidFlag = false;     // マスクScale0で非表示
    }
    #endregion
    #region 結果演出
    /// <summary> 結果演出ルートオブジェクト（自身） </summary>
    private static IVFGameObjectBuilder CreateResultAnimationRoot()
    {
        var builder = new VFGameObjectBuilder();
        builder.Name = "ResultAnimationRoot";
        builder.Children.Add(CreateResultAnimationPrefabBuilder());

        builder.IsDestroy += () => IsResultAnimationDestroy;
        builder.AfterDestroy += () =>
        {
            // Clearing the controller after teardown means a later stage load starts from null
            // rather than reusing a destroyed component.
            IsResultAnimationDestroy = false;
            ResultAnimationController = null;
        };
        return builder;
    }
    /// <summary> プレハブビルダー（結果演出） </summary>
    private static IVFGameObjectBuilder CreateResultAnimationPrefabBuilder()
    {
        VFPrefabBuilder builder = new VFPrefabBuilder((gameObject) =>
        {
            ResultAnimationController = gameObject.GetComponent<DoubtThreeAppealTimeResultAnimationController>(); // Controllerをコンポーネント取得・格納しておく
            ResultAnimationController.BasePanelDepth = 57;
            ResultAnimationController.MaskPanelDepth = 63;
        });

        // Only SuccessType 1 (Good) selects the Good prefab; every other value selects Excellent.
        if (SessionManager.DoubtThreeAppealTime.SuccessType == (int)DoubtThreeAppealTimeHelper.SuccessType.Good)
        {
            builder.Prefab = new DoubtThreeAppealTimeResultGoodPrefab();   // Ｇｏｏｄ
        }
        else
        {
            builder.Prefab = new DoubtThreeAppealTimeResultExcellentPrefab();   // Ｅｘｃｅｌｌｅｎｔ
        }
        builder.NameAndDepth = Depth.ResultAnimation;
        return builder;
    }
    #endregion
}
