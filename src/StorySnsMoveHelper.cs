/*
 * Each public method first changes the scene history in SessionManager.StorySns, then calls
 * BeforeMove to clear the build helpers' static layout state and restart scrolling, and only then
 * moves to a scene.
 */
using LANNEZO.Core;

public static class StorySnsMoveHelper
{
    public static void ToLink(StorySnsSceneDto dto)
    {
        // Saves the scroll offset on the scene being left, before the new scene is added to the
        // history.
        SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY = StorySnsScrollBuildHelper.OffsetY;
        UnityEngine.Debug.Log("SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY : " + SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY);
        SessionManager.StorySns.AddSceneHistory(dto);
        BeforeMove();
        Scene.StorySns.Move();
    }
    
    public static void ToBack()
    {
        SessionManager.StorySns.RemoveSceneHistory();
        BeforeMove();
        Scene.StorySns.Move();
    }

    public static void ToHome()
    {
        SessionManager.StorySns.InitSceneHistory();
        // Runs after InitSceneHistory, so it zeroes the offset of whichever scene is current after
        // the reset.
        SessionManager.StorySns.CurrentSceneDto.ScrolledOffsetY = 0;
        BeforeMove();
        Scene.StorySns.Move();
    }

    public static void ToOther(IVFScene scene = null)
    {
        // An explicit scene takes precedence over BackScene; if both are null, nothing happens,
        // and the history is not cleared either.
        if (scene != null)
        {
            SessionManager.StorySns.ClearSceneHistory();
            BeforeMove();
            scene.Move();
        }
        else if (SessionManager.StorySns.BackScene != null)
        {
            SessionManager.StorySns.ClearSceneHistory();
            BeforeMove();
            SessionManager.StorySns.BackScene.Move();
        }
    }

    private static void BeforeMove()
    {
        StorySnsProfileBuildHelper.Reset();
        StorySnsTimelineLinkBuildHelper.Reset();
        StorySnsPostBuildHelper.Reset();
        StorySnsCommentBuildHelper.Reset();
        StorySnsScrollBuildHelper.Start();
    }
}
