/*
 * Builds and sequences the appeal-time event presentation in three stages: an opening animation, a
 * choice animation with an item effect nested inside it, and a result animation. The static
 * controller fields are filled when each prefab is instantiated. The static flags are polled by
 * each root's IsDestroy callback: setting one to true lets that object be torn down, and
 * AfterDestroy resets the flag and clears the controller. The choice animation's end handler reads
 * ResultAnimationController and bgTexture, which only the result builder sets, so
 * LoadResultAnimation has to have run before that animation ends.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public class EventAppealTimeAnimationBuildHelper
{
    /// <summary>
    /// Set when the selection prefab is instantiated and nulled on load and after teardown. The
    /// opening animation's end handler writes the choice objects into it.
    /// </summary>
    public static EventAppealTimeSelectAnimationController SelectionAnimationController;
    public static AppealTimeResultAnimationController ResultAnimationController;
    public static EventAppealTimeItemAnimationController ItemAnimationController;

    /// <summary>
    /// Each flag is returned by an IsDestroy callback; a root is torn down once its flag becomes
    /// true.
    /// </summary>
    private static bool IsInitialAnimationDestroy { get; set; }
    private static bool IsSelectionAnimationDestroy { get; set; }
    public static bool IsResultAnimationDestroy { get; set; }

    /// <summary>
    /// Values passed as NameAndDepth for the children built here. The item effect shares
    /// SelectionAnimation with the choice prefab.
    /// </summary>
    enum Depth
    {
        Background = 0,
        ResultAnimation = 1,
        SelectionAnimation = 2,
        StartAnimation = 3,
        Button = 4,
    }

    /// <summary>
    /// Chosen by EventSuccessType while the result prefab builder is set up, and applied to the
    /// result controller when the choice animation ends.
    /// </summary>
    private static Texture bgTexture;

    #region 初回アニメーション表示用

    /// <summary>
    /// Clears the six session objects that the opening animation's end handler later hands to the
    /// selection controller, so none from an earlier run carry over. The selection animation root
    /// is created before the opening panel, whose end handler writes into
    /// SelectionAnimationController.
    /// </summary>
    public static void LoadAndStartInitialAnimation()
    {
        IsInitialAnimationDestroy = false;

        SessionManager.EventAppealTime.EventBalloon = null;
        SessionManager.EventAppealTime.EventCharacter = null;
        SessionManager.EventAppealTime.EventChoiceA = null;
        SessionManager.EventAppealTime.EventChoiceB = null;
        SessionManager.EventAppealTime.EventChoiceC = null;
        SessionManager.EventAppealTime.EventChoiceD = null;

        EventAppealTimeSelectionBuildHelper selectionHelper = new EventAppealTimeSelectionBuildHelper();
        LoadSelectionAnimation(selectionHelper);
        selectionHelper.CreateEventAppealTimeSelectionPanel().Create();

        // Question type 2 adds a target panel on top of the selection panel.
        if (SessionManager.EventAppealTime.EventQuestionType == 2)
        {
            selectionHelper.CreateEventAppealTargetSwfPanelBuilder().Create();
        }

        CreateInitialAnimationPanel().Create();

        // The selection helper itself is created only after the delay in SwitchBackBuildHelper.
        VFSceneManager.SceneController.StartCoroutine(SwitchBackBuildHelper(selectionHelper));

        SessionManager.EventAppealTime.TutorialResultFlag = SessionManager.EventAppealTime.TutorialFlag;
    }

    /// <summary>
    /// Resets the flag and controller so a controller left from a previous run is not reused; the
    /// new one is assigned when the prefab is instantiated.
    /// </summary>
    public static void LoadSelectionAnimation(EventAppealTimeSelectionBuildHelper selectionHelper)
    {
        IsSelectionAnimationDestroy = false;
        SelectionAnimationController = null;

        CreateSelectionAnimationRoot(selectionHelper).Create();
    }

    public static void LoadResultAnimation()
    {
        IsResultAnimationDestroy = false;
        ResultAnimationController = null;

        CreateResultAnimationRoot().Create();
    }


    private static IVFPanelBuilder CreateInitialAnimationPanel()
    {
        VFPanelBuilder panel = new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.AppealTimeStartAnimationPanel,
            Children = { CreateStartAnimationPrefabBuilder() },
        };
        // The flag turns true in the opening animation's end handler. AfterDestroy puts it back to
        // false so the next run starts undestroyed.
        panel.IsDestroy += () => IsInitialAnimationDestroy;
        panel.AfterDestroy += () => IsInitialAnimationDestroy = false;
        return panel;
    }

    /// <summary>
    /// Question type 1 picks the normal prefab and any other value picks the special one. On
    /// instantiation the five box and letter textures are set, the end handler is hooked, and
    /// playback is deferred through a coroutine.
    /// </summary>
    private static IVFGameObjectBuilder CreateStartAnimationPrefabBuilder()
    {
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(
            gameObject =>
            {
                VFAnimationController vfAnimation = gameObject.GetComponentInChildren<VFAnimationController>();
                EventAppealTimeStartAnimationController startController = gameObject.GetComponentInChildren<EventAppealTimeStartAnimationController>();

                // テクスチャのセット
                startController.SetBoxTopTexture(EventAppealTimeTexture.BoxTop.GetTexture());
                startController.SetBoxBottomTexture(EventAppealTimeTexture.BoxBottom.GetTexture());
                startController.SetLetterOpenTexture(EventAppealTimeTexture.LetterOpen.GetTexture());
                startController.SetLetterCloseTexture(EventAppealTimeTexture.LetterClose.GetTexture());
                startController.SetLetterHeartTexture(EventAppealTimeTexture.LetterHeartNormal.GetTexture());

                // 初回アニメーション終了時
                vfAnimation.OnAnimationEnd += () =>
                    {
                        IsInitialAnimationDestroy = true;

                        SelectionAnimationController.Balloon = SessionManager.EventAppealTime.EventBalloon;
                        SelectionAnimationController.Chara = SessionManager.EventAppealTime.EventCharacter;
                        SelectionAnimationController.SelectA = SessionManager.EventAppealTime.EventChoiceA;
                        SelectionAnimationController.SelectB = SessionManager.EventAppealTime.EventChoiceB;
                        SelectionAnimationController.SelectC = SessionManager.EventAppealTime.EventChoiceC;
                        SelectionAnimationController.SelectD = SessionManager.EventAppealTime.EventChoiceD;

                        SelectionAnimationController.PlayChoiceStart();
                    };

                Animation animation = gameObject.GetComponentInChildren<Animation>();
                VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
            });

        // 設定によって、アニメーションを変える
        if (SessionManager.EventAppealTime.EventQuestionType == 1)
        {
            EventAppealTimeStartNormalPrefab prefab = new EventAppealTimeStartNormalPrefab();
            prefabBuilder.Prefab = prefab;
        }
        else
        {
            EventAppealTimeStartSpecialPrefab prefab = new EventAppealTimeStartSpecialPrefab();
            prefabBuilder.Prefab = prefab;
        }

        prefabBuilder.NameAndDepth = Depth.StartAnimation;
        return prefabBuilder;
    }

    /// <summary>
    /// Waits 0.5 s, then plays the Animation's default clip by name.
    /// </summary>
    private static IEnumerator AnimationCoroutine(Animation animation)
    {
        yield return new WaitForSeconds(0.5f);
        animation.Play(animation.clip.name);
    }

    /// <summary>
    /// After 2.5 s the top and result helpers are flagged for teardown before the selection helper
    /// is built.
    /// </summary>
    private static IEnumerator SwitchBackBuildHelper(EventAppealTimeSelectionBuildHelper selectionBuildHelper)
    {
        yield return new WaitForSeconds(2.5f);
        EventAppealTimeTopBuildHelper.IsDestroy = true;
        EventAppealTimeResultBuildHelper.IsDestroy = true;

        selectionBuildHelper.Create();
    }

    #endregion

    #region 選択肢アニメーション

    /// <summary>
    /// Torn down once IsSelectionAnimationDestroy is true, which DestroySelectionBuildHelper sets.
    /// </summary>
    private static IVFGameObjectBuilder CreateSelectionAnimationRoot(EventAppealTimeSelectionBuildHelper selectionHelper)
    {
        VFGameObjectBuilder root = new VFGameObjectBuilder(null)
        {
            Name = "SelectAnimationRoot",
            Children = { CreateSelectionAnimationPrefabBuilder(selectionHelper) },
        };
        root.IsDestroy += () => IsSelectionAnimationDestroy;
        root.AfterDestroy += () =>
        {
            IsSelectionAnimationDestroy = false;
            SelectionAnimationController = null;
        };
        return root;
    }

    private static IVFGameObjectBuilder CreateSelectionAnimationPrefabBuilder(EventAppealTimeSelectionBuildHelper selectionHelper)
    {
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(
            gameObject =>
            {
                // アタッチされている EventAppealTimeSelectAnimationController を取得
                SelectionAnimationController = gameObject.GetComponent<EventAppealTimeSelectAnimationController>();

                // Panel depths for the controller's parts. For comparison, the result controller
                // uses 57 and 63 and the item controller uses 63.
                SelectionAnimationController.BasePanelDepth = 59;
                SelectionAnimationController.SelectButtonPanelDepth = 61;
                SelectionAnimationController.FooterPanelDepth = 62;

                // 終了時リスナー取得
                VFAnimationController vfAnimation = gameObject.GetComponentInChildren<VFAnimationController>();

                // アニメ終了時
                vfAnimation.OnAnimationEnd = () =>
                {
                    // 結果アニメ開始
                    ResultAnimationController.SetBackgroundTexture(bgTexture);
                    // Runs when the choice animation ends and starts the result animation with the
                    // texture picked by EventSuccessType. ResultAnimationController must already
                    // be set here.
                    ResultAnimationController.PlayResult(EventAppealTimeImageBuildHelper.Character, EventAppealTimeImageBuildHelper.Letter);
 
                    // The selection objects are flagged for teardown only 1 s after the result
                    // starts.
                    VFSceneManager.SceneController.StartCoroutine(DestroySelectionBuildHelper());
                };

                // アイテムコントローラーの登録
                EventAppealTimeItemController controller = gameObject.AddComponent<EventAppealTimeItemController>();
                // A click on a selection button stops the item controller's timer.
                selectionHelper.SelectionButtonClickCallback = controller.StopTimer;
                controller.Init(SessionManager.EventAppealTime.EventItemInfo);
                SelectionAnimationController.ItemController = controller;

                // Header / Footer の追加
                SelectionAnimationController.SetHeaderTexture(EventAppealTimeTexture.EffectHeader.GetTexture());
                SelectionAnimationController.SetHFooterTexture(EventAppealTimeTexture.EffectFooter.GetTexture());

                // 設定によって、アニメーションを変える
                if (SessionManager.EventAppealTime.EventQuestionType == 1)
                {
                    // The genre texture is built only for question type 1.
                    CreateGenreBuilder();
                    SelectionAnimationController.SetBackgroundTexture(EventAppealTimeTexture.EffectBackgroundgNormal.GetTexture());
                }
                else
                {
                    SelectionAnimationController.SetBackgroundTexture(EventAppealTimeTexture.EffectBackgroundSpecial.GetTexture());
                }

                // When ItemFeverRateTop is a defined EventFeverRate value, the fever effect
                // replaces the normal one.
                if (Enum.IsDefined(typeof(EventAppealTimeHelper.EventFeverRate), SessionManager.EventAppealTime.ItemFeverRateTop))
                {
                    SelectionAnimationController.TurnOnEffectFever3();
                    SelectionAnimationController.TurnOffEffectNormal();
                }

            });

        // 設定によって、アニメーションを変える
        if (SessionManager.EventAppealTime.EventQuestionType == 1)
        {
            EventAppealTimeSelectNormalPrefab prefab = new EventAppealTimeSelectNormalPrefab();
            prefabBuilder.Prefab = prefab;
        }
        else
        {
            EventAppealTimeSelectSpecialPrefab prefab = new EventAppealTimeSelectSpecialPrefab();
            prefabBuilder.Prefab = prefab;
        }

        prefabBuilder.NameAndDepth = Depth.SelectionAnimation;

        prefabBuilder.Children.Add(CreateItemAnimationRoot());
        // The prefab is built off screen.
        prefabBuilder.LocalPosition = ScreenUtil.OffscreenPosition;
        return prefabBuilder;
    }

    /// <summary>
    /// Creates the genre texture object immediately instead of returning a builder. It is called
    /// from inside the selection prefab callback, after SelectionAnimationController is assigned,
    /// so AddSetting can store the object in Genre.
    /// </summary>
    private static void CreateGenreBuilder()
    {
        VFGameObjectBuilder texture = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.Background,
            Texture = new DlTexture(SessionManager.EventAppealTime.EventGenreFileName),
        };

        texture.AddSetting += (gameobject) => { SelectionAnimationController.Genre = gameobject; };

        texture.Create();
    }

    /// <summary>
    /// After 1 s, flags the selection root (and the item root, which polls the same flag) for
    /// teardown, marks the session selection as destroyed and turns off the full-screen mask.
    /// </summary>
    private static IEnumerator DestroySelectionBuildHelper()
    {
        yield return new WaitForSeconds(1f);

        IsSelectionAnimationDestroy = true;
        SessionManager.EventAppealTime.IsEventSelectionDestroy = true;
        SessionManager.EventAppealTime.EventMaskValidFlag = false;
    }

    #endregion

    #region 結果アニメーション

    private static IVFGameObjectBuilder CreateResultAnimationRoot()
    {
        VFGameObjectBuilder root = new VFGameObjectBuilder(null)
        {
            Name = "ResultAnimationRoot",
            Children = { CreateResultAnimationPrefabBuilder() },
        };
        root.IsDestroy += () => IsResultAnimationDestroy;
        root.AfterDestroy += () =>
        {
            IsResultAnimationDestroy = false;
            ResultAnimationController = null;
        };
        return root;
    }

    /// <summary>
    /// EventSuccessType 1 gives the good prefab with the normal background; any other value gives
    /// the excellent prefab with the special background. bgTexture is set here at build time, not
    /// when the prefab is instantiated.
    /// </summary>
    private static IVFGameObjectBuilder CreateResultAnimationPrefabBuilder()
    {
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(
            gameObject =>
            {
                // アタッチされている AppealTimeResultAnimationController を取得
                ResultAnimationController = gameObject.GetComponent<AppealTimeResultAnimationController>();

                ResultAnimationController.BasePanelDepth = 57;
                ResultAnimationController.MaskPanelDepth = 63;
            });

        // 演出良否で背景色を変更する
        if (SessionManager.EventAppealTime.EventSuccessType == 1)
        {
            EventAppealTimeResultGoodPrefab prefab = new EventAppealTimeResultGoodPrefab();
            prefabBuilder.Prefab = prefab;
            bgTexture = EventAppealTimeTexture.EffectBackgroundgNormal.GetTexture();
        }
        else
        {
            EventAppealTimeResultExcellentPrefab prefab = new EventAppealTimeResultExcellentPrefab();
            prefabBuilder.Prefab = prefab;
            bgTexture = EventAppealTimeTexture.EffectBackgroundSpecial.GetTexture();
        }

        prefabBuilder.NameAndDepth = Depth.ResultAnimation;
        return prefabBuilder;
    }

    #endregion

    #region Item アニメーション

    /// <summary>
    /// Polls the same flag as the selection root, so both are torn down together. Its AfterDestroy
    /// also resets that flag and clears SelectionAnimationController.
    /// </summary>
    private static IVFGameObjectBuilder CreateItemAnimationRoot()
    {
        VFGameObjectBuilder root = new VFGameObjectBuilder(null)
        {
            Name = "ItemAnimationRoot",
            Children = { CreateItemAnimationPrefabBuilder() },
        };
        root.IsDestroy += () => IsSelectionAnimationDestroy;
        root.AfterDestroy += () =>
        {
            IsSelectionAnimationDestroy = false;
            SelectionAnimationController = null;
        };
        return root;
    }

    private static IVFGameObjectBuilder CreateItemAnimationPrefabBuilder()
    {
        VFPrefabBuilder prefabBuilder = new VFPrefabBuilder(
            gameObject =>
            {
                // アタッチされている EventAppealTimeItemAnimationController を取得
                ItemAnimationController = gameObject.GetComponent<EventAppealTimeItemAnimationController>();

                ItemAnimationController.BasePanelDepth = 63;

                // 終了時リスナー取得
                VFAnimationController vfAnimation = gameObject.GetComponentInChildren<VFAnimationController>();
                // Replaces any end handler with one that does nothing.
                vfAnimation.OnAnimationEnd = () => { };
            });

        prefabBuilder.Prefab = new EventAppealTimeItemEffectPrefab();
        prefabBuilder.NameAndDepth = Depth.SelectionAnimation;
        return prefabBuilder;
    }

    #endregion
}
