/*
 * Shows the queued judge comments in SessionManager.JudgeStory.CurrentJudgeCommentList as animated
 * prefabs. Each panel is built from the head entry of that list. The delegate given to the panel
 * builder removes the head entry when the panel invokes it. Every frame, the panel counts down two
 * timers. Once 0.4 seconds have passed, it calls Create again, but only while the head entry still
 * has the captured line number. As a result, comments on one line appear in a staggered chain, and
 * a new line number stops the chain. Each panel is destroyed when its display time runs out.
 */
using UnityEngine;
using LANNEZO.Core;

public static class JudgeCommentBuildHelper
{
	public static void Create()
	{
		CreateCommentPanel().Create(null);
	}

	private static IVFPanelBuilder CreateCommentPanel ()
	{
		// Captured once for this panel, then compared against the current head entry in Update to
		// decide whether to chain.
		int displayCommentLine = SessionManager.JudgeStory.CurrentJudgeCommentList[0].CommentLineNumber;
		// Delay before the next comment on the same line is created.
		float waitCreateNextCommentTimer = 0.4f;
		// Guarantees that each panel chains at most one further Create.
		bool isNextCreate = false;

		VFPanelBuilder panelBuilder = new VFPanelBuilder(delegate (GameObject gameObject)
		{
			if (SessionManager.JudgeStory.CurrentJudgeCommentList != null && SessionManager.JudgeStory.CurrentJudgeCommentList.Count > 0)
			{
				SessionManager.JudgeStory.CurrentJudgeCommentList.RemoveAt(0);
			}
		});
		
		// A float copy; this copy drives the panel's IsDestroy, while the background receives its
		// own copy that counts down separately.
		var currentJudgeCommentTimer = SessionManager.JudgeStory.CurrentJudgeCommentList[0].CommentDisplayTime;

		panelBuilder.NameAndDepth = PanelDepth.JudgeComment;
		panelBuilder.LocalScale = Vector3.one;

		panelBuilder.Children.Add(CreateJudgeCommentBackground(currentJudgeCommentTimer));
		if (SessionManager.JudgeStory.CurrentJudgeCommentList == null || SessionManager.JudgeStory.CurrentJudgeCommentList.Count == 0)
		{
			return null;
		}
		panelBuilder.Update += delegate {

			// Both timers keep decreasing every frame, even after the chain has fired.
			currentJudgeCommentTimer -= Time.deltaTime;
			waitCreateNextCommentTimer -= Time.deltaTime;

			if (isNextCreate)
			{
				return;
			}

			if (SessionManager.JudgeStory.CurrentJudgeCommentList == null || SessionManager.JudgeStory.CurrentJudgeCommentList.Count == 0)
			{
				return;
			}

			if (displayCommentLine != SessionManager.JudgeStory.CurrentJudgeCommentList[0].CommentLineNumber)
			{
				return;
			}
			if (waitCreateNextCommentTimer < 0f && isNextCreate == false)
			{
				isNextCreate = true;
				Create();
			}
		};

		// With a CommentDisplayTime of 3, the panel is destroyed about 3 seconds after it starts
		// updating.
		panelBuilder.IsDestroy += () => currentJudgeCommentTimer < 0;

		return panelBuilder;
	}

	private enum Depth
	{
		Background,
		Label,
	}

	/// <summary>
	/// Builds the prefab for the head comment. The parameter is a private copy of the display time,
	/// used to start the fade-out when less than one second remains.
	/// </summary>
	private static IVFGameObjectBuilder CreateJudgeCommentBackground(float currentJudgeCommentTimer)
	{
		// The closures capture this variable, not its value, so they see the size that the switch
		// below assigns.
		float judgeCommentSize = 0f;
		var isFedeout = false;
		JudgeStoryCommentAnimationController controller = null;
		var prefab = new VFPrefabBuilder(delegate (GameObject gameObject)
		{
			controller = gameObject.GetComponentInChildren<JudgeStoryCommentAnimationController>();
			controller.CommentText = SessionManager.JudgeStory.CurrentJudgeCommentList[0].CommentSentence;
			controller.ProfileText = SessionManager.JudgeStory.CurrentJudgeCommentList[0].CommentProfile;
			controller.Scale = judgeCommentSize;
			controller.PlayStart();
		});

		prefab.NameAndDepth = Depth.Background;

		// Only Bad picks the bad prefab; Good and any other type use the good prefab.
		switch (SessionManager.JudgeStory.CurrentJudgeCommentList[0].CommentType)
		{
			case CommentType.Good:
				prefab.Prefab = new JudgeStoryCommentGoodPrefab();
				break;
			case CommentType.Bad:
				prefab.Prefab = new JudgeStoryCommentBadPrefab();
				break;
			default:
				prefab.Prefab = new JudgeStoryCommentGoodPrefab();
				break;
		}

		prefab.Position = new VFPosition (SessionManager.JudgeStory.CurrentJudgeCommentList[0].CommentPositionX, SessionManager.JudgeStory.CurrentJudgeCommentList[0].CommentPositionY, 0);

		// Large maps to 1.2, Middle to 0.8, Small to 0.63, and anything else falls back to 1.2.
		switch (SessionManager.JudgeStory.CurrentJudgeCommentList[0].CommentLargeScale)
		{
			case JudgeCommentLargeType.Large:
				judgeCommentSize = 1.2f;
				break;
			case JudgeCommentLargeType.Middle:
				judgeCommentSize = 0.8f;
				break;
			case JudgeCommentLargeType.Small:
				judgeCommentSize = 0.63f;
				break;
			default:
				judgeCommentSize = 1.2f;
				break;
		}

		prefab.Update += () =>
		{
			{
				currentJudgeCommentTimer -= Time.deltaTime;

				// With a display time of 3, PlayEnd fires at about 2 seconds. isFedeout keeps it
				// from firing again.
				if (currentJudgeCommentTimer < 1 && isFedeout == false)
				{
					controller.PlayEnd();
					isFedeout = true;
				}
			}
		};

		prefab.UpdateScale += () => new Vector2(judgeCommentSize, judgeCommentSize);

		// Also removed immediately when comment display is switched off in the session.
		prefab.IsDestroy += () => SessionManager.JudgeStory.IsJudgeStoryCommentDisplay == false;

		return prefab;
	}
}
