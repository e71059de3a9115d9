/*
 * Turns on story auto-forward when the web flag requests it, unless a fast-forward is continuing.
 * Any speed other than the three auto speeds is first reset to the normal auto speed.
 */
using ScriptEngine;

public class CommentStorySetting
{
    public static void CommentStoryStartAutoSetting()
    {
        if (SessionManager.Story.FastForwardContinueFlag)
        {
            return;
        }
        if (!SessionManager.JudgeStory.IsCommentStoryAutoFromWeb)
        {
            return;
        }
        if (SessionManager.Story.AutoForwardSpeed != TextSpeed.AUTO_LOW
            && SessionManager.Story.AutoForwardSpeed != TextSpeed.AUTO_NORMAL
            && SessionManager.Story.AutoForwardSpeed != TextSpeed.AUTO_HIGH)
        {
            SessionManager.Story.AutoForwardSpeed = TextSpeed.AUTO_NORMAL;
        }
        StorySettingsAutoForwardBuildHelper.IsAutoForwardNow = true;
        SessionManager.Story.AutoForwardContinueFlag = true;
    }
}
