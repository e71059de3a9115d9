using LANNEZO.Core;

/// <summary>
/// シーン遷移のユーティリティ
/// </summary>
public static class SceneMoveUtil
{
	/// <summary>
	/// The story season picks which My Page opens.
	/// </summary>
	public static void MyPageSceneMove()
	{
		if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
		{
			Scene.DoubtTwoMypage.Move();
		}
		else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
		{
			Scene.DoubtThreeMyPage.Move();
		}
		else
		{
			Scene.MyPage.Move();
		}
	}

	/// <summary>
	/// イベントから通常のマイページへ
	/// </summary>
	public static void MyPageSceneMoveFromEvent()
	{
		SessionManager.Event.IsEventSceneDisplay = false;
		MyPageSceneMove();
	}

	/// <summary>
	/// ジャッジから通常のマイページへ
	/// </summary>
	public static void MyPageSceneMoveFromJudge()
	{
		SessionManager.Judge.IsJudgeSceneDisplay = false;
		MyPageSceneMove();
	}

	/// <summary>
	/// The map season set in SessionManager.StoryMap picks which story map opens.
	/// </summary>
	public static void StoryMapSceneMove()
	{
		if (SessionManager.StoryMap.SeasonId == SeasonId.DoubtTwo)
		{
			Scene.DoubtTwoStoryMap.Move();
		}
		else if (SessionManager.StoryMap.SeasonId == SeasonId.DoubtThree)
		{
			Scene.DoubtThreeStoryMap.Move();
		}
		else
		{
			Scene.StoryMap.Move();
		}
	}
}
