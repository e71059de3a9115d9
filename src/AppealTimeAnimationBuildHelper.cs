/*
 * Runs the appeal-time animation sequence as three separately built roots: a start-animation
 * panel, a selection-animation root and a result-animation root. Each root's IsDestroy predicate
 * reads its own static flag, and its AfterDestroy resets that flag. When the start animation ends,
 * it passes the session's choice data to the selection controller and starts it. When the
 * selection animation ends, it plays the result animation and flags the selection root one second
 * later. The controllers are stored by the prefab callbacks, so each later stage needs the
 * matching Load method to have built its root first.
 */
using UnityEngine;
using System.Collections;
using LANNEZO.Core;

public class AppealTimeAnimationBuildHelper
{

	/// <summary>
	/// Set by the selection prefab callback and nulled on load and after destruction; the start
	/// animation's end handler reads it, so it stays null until the selection prefab is built.
	/// </summary>
	public static AppealTimeSelectAnimationController SelectionAnimationController;
	public static AppealTimeResultAnimationController ResultAnimationController;

	private static bool IsInitialAnimationDestroy { get; set; }
	private static bool IsSelectionAnimationDestroy { get; set; }
	/// <summary>
	/// Public, unlike the other two flags, so code outside this class can flag the result root for
	/// destruction.
	/// </summary>
	public static bool IsResultAnimationDestroy { get; set; }

	/// <summary>
	/// Depth
	/// </summary>
	private enum Depth
	{
		/// <summary>
		/// Values run from 0 to 4 in declaration order; each prefab builder passes one as
		/// NameAndDepth, e.g. StartAnimation gives 3.
		/// </summary>
		Background = 0,
		ResultAnimation,
		SelectionAnimation,
		StartAnimation,
		Button
	}

	/// <summary>
	/// Loads the and start initial animation.
	/// </summary>
	public static void LoadAndStartInitialAnimation()
	{
		// Cleared before building so the new panel's IsDestroy predicate reads false until the
		// start animation's end handler sets it.
		IsInitialAnimationDestroy = false;
		CreateInitialAnimationPanel().Create();
		// Runs on a fixed 2.5 s delay, whether or not the start animation has ended.
		VFSceneManager.SceneController.StartCoroutine (SwitchBackBuildHelper ());
	}

	/// <summary>
	/// Loads the selection animation.
	/// </summary>
	public static void LoadSelectionAnimation ()
	{
		IsSelectionAnimationDestroy = false;
		// Cleared so a controller from an earlier run is not reused; the prefab callback assigns
		// the new one.
		SelectionAnimationController = null;
		CreateSelectionAnimationRoot ().Create ();
	}

	/// <summary>
	/// Loads the result animation.
	/// </summary>
	public static void LoadResultAnimation ()
	{
		IsResultAnimationDestroy = false;
		ResultAnimationController = null;
		CreateResultAnimationRoot ().Create ();
	}

	/// <summary>
	/// Creates the initial animation panel.
	/// </summary>
	/// <returns>The initial animation panel.</returns>
	private static IVFPanelBuilder CreateInitialAnimationPanel()
	{
		var panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.AppealTimeStartAnimationPanel;
		panelBuilder.Children.Add(CreateStartAnimationPrefabBuilder());
		panelBuilder.IsDestroy += () => IsInitialAnimationDestroy;
		panelBuilder.AfterDestroy += () => 
		{
			IsInitialAnimationDestroy = false;
		};
		return panelBuilder;
	}

	/// <summary>
	/// Creates the start animation prefab builder.
	/// </summary>
	/// <returns>The start animation prefab builder.</returns>
	private static IVFGameObjectBuilder CreateStartAnimationPrefabBuilder ()
	{
		var builder = new VFPrefabBuilder (gameObject => {

			var controller = gameObject.GetComponentInChildren<VFAnimationController>();
			// Added with +=, so any existing end handlers are kept. It needs
			// SelectionAnimationController to be non-null before this animation ends.
			controller.OnAnimationEnd += () =>
			{
				IsInitialAnimationDestroy = true;

				SelectionAnimationController.Balloon = SessionManager.AppealTime.Balloon;
				SelectionAnimationController.Chara = SessionManager.AppealTime.Character;
				SelectionAnimationController.SelectA = SessionManager.AppealTime.ChoiceA;
				SelectionAnimationController.SelectB = SessionManager.AppealTime.ChoiceB;
				SelectionAnimationController.SelectC = SessionManager.AppealTime.ChoiceC;
				SelectionAnimationController.PlayChoiceStart();
			};

			var animation = gameObject.GetComponentInChildren<Animation>();
			VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
		});
		// Normal question type picks the normal start prefab; any other value picks the special
		// one.
		if (SessionManager.AppealTime.QuestionType == (int)AppealTimeHelper.QuestionType.Normal) {
			var prefab = new AppealTimeStartNormalPrefab ();
			builder.Prefab = prefab;
		} else{
			var prefab = new AppealTimeStartSpecialPrefab ();
			builder.Prefab = prefab;
		}
		builder.NameAndDepth = Depth.StartAnimation;
		return builder;
	}

	/// <summary>
	/// アニメーション再生
	/// </summary>
	/// <returns>The coroutine.</returns>
	/// <param name="animation">Animation.</param>
	private static IEnumerator AnimationCoroutine(Animation animation)
	{
		yield return new WaitForSeconds(0.5f);
		// Plays the component's default clip by name, 0.5 s after the prefab callback started this
		// coroutine.
		animation.Play(animation.clip.name);
	}

	/// <summary>
	/// シーン切り替え
	/// </summary>
	private static IEnumerator SwitchBackBuildHelper()
	{
		yield return new WaitForSeconds(2.5f);
		// Both helpers are flagged before the selection helper is created.
		AppealTimeTopBuildHelper.IsDestroy = true;
		AppealTimeResultBuildHelper.IsDestroy = true;

		AppealTimeSelectionBuildHelper selectionBuildHelper = new AppealTimeSelectionBuildHelper();
		selectionBuildHelper.Create();
	}

	/// <summary>
	/// Creates the selection animation root.
	/// </summary>
	/// <returns>The selection animation root.</returns>
	private static IVFGameObjectBuilder CreateSelectionAnimationRoot()
	{
		var builder = new VFGameObjectBuilder();

		builder.Name = "SelectAnimationRoot";
		builder.Children.Add (CreateSelectionAnimationPrefabBuilder ());

		builder.IsDestroy += () => IsSelectionAnimationDestroy;
		builder.AfterDestroy += () => 
		{
			IsSelectionAnimationDestroy = false;
			SelectionAnimationController = null;
		};
		return builder;
	}

	/// <summary>
	/// Creates the selection animation prefab builder.
	/// </summary>
	/// <returns>The selection animation prefab builder.</returns>
	private static IVFGameObjectBuilder CreateSelectionAnimationPrefabBuilder()
	{
		var builder = new VFPrefabBuilder(gameObject => 
		{
			SelectionAnimationController = gameObject.GetComponent<AppealTimeSelectAnimationController>();
			SelectionAnimationController.BasePanelDepth = (int)PanelDepth.AppealTimeSelection;
			SelectionAnimationController.SelectButtonPanelDepth = (int)PanelDepth.AppealTimeSelectButton;
			SelectionAnimationController.FooterPanelDepth = (int)PanelDepth.AppealTimeSelectionFooter;

			var controller = gameObject.GetComponentInChildren<VFAnimationController>();
			// Assigned with = rather than +=, so it replaces any handler already set. It needs
			// ResultAnimationController, so LoadResultAnimation must have built its prefab first.
			controller.OnAnimationEnd = () =>
			{
				ResultAnimationController.PlayResult(
					AppealTimeImageBuildHelper.Character,
					AppealTimeImageBuildHelper.Letter);

				// Flags the selection root 1 s after PlayResult is called, not at the same moment.
				VFSceneManager.SceneController.StartCoroutine (DestroySelectionBuildHelper ());
			};
		});
		if(SessionManager.AppealTime.QuestionType == (int)AppealTimeHelper.QuestionType.Normal){
			var prefab = new AppealTimeSelectNormalPrefab();
			builder.Prefab = prefab;
		}
		else{
			var prefab = new AppealTimeSelectSpecialPrefab();
			builder.Prefab = prefab;
		}
		builder.NameAndDepth = Depth.SelectionAnimation;
		return builder;
	}

	/// <summary>
	/// Destroys the selection animation build helper.
	/// </summary>
	/// <returns>The selection animation build helper.</returns>
	private static IEnumerator DestroySelectionBuildHelper ()
	{
		yield return new WaitForSeconds (1.0f);
		IsSelectionAnimationDestroy = true;

		// With MaskValidFlag false, the base scene's mask scale update returns zero.
		SessionManager.AppealTime.IsSelectionDestroy = true;
		SessionManager.AppealTime.MaskValidFlag = false;
	}

	/// <summary>
	/// Creates the result animation root.
	/// </summary>
	/// <returns>The result animation root.</returns>
	private static IVFGameObjectBuilder CreateResultAnimationRoot ()
	{
		var builder = new VFGameObjectBuilder();

		builder.Name = "ResultAnimationRoot";
		builder.Children.Add (CreateResultAnimationPrefabBuilder ());

		builder.IsDestroy += () => IsResultAnimationDestroy;
		builder.AfterDestroy += () => 
		{
			IsResultAnimationDestroy = false;
			ResultAnimationController = null;
		};
		return builder;
	}

	/// <summary>
	/// Creates the result animation prefab builder.
	/// </summary>
	/// <returns>The result animation prefab builder.</returns>
	private static IVFGameObjectBuilder CreateResultAnimationPrefabBuilder ()
	{
		var builder = new VFPrefabBuilder (gameObject => 
		{
			ResultAnimationController = gameObject.GetComponent<AppealTimeResultAnimationController>();
			ResultAnimationController.BasePanelDepth = (int)PanelDepth.AppealTimeResultAnimation;
			ResultAnimationController.MaskPanelDepth = (int)PanelDepth.AppealTimeResultMask;
		});
		// Good success type picks the good result prefab; any other value picks the excellent one.
		if(SessionManager.AppealTime.SuccessType == (int)AppealTimeHelper.SuccessType.Good){
			var prefab = new AppealTimeResultGoodPrefab();
			builder.Prefab = prefab;
		}else{
			var prefab = new AppealTimeResultExcellentPrefab();
			builder.Prefab = prefab;
		}
		builder.NameAndDepth = Depth.ResultAnimation;
		return builder;
	}
}
