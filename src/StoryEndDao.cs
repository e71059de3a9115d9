/*
 * Calls the StoryEnd CGI through AbstractStoryDao. The constructor captures the session's
 * IsShowIndicator before forcing it to true. Both indicator properties report the captured value
 * rather than the new one.
 */
using System;
using LANNEZO.Core;

public class StoryEndDao : AbstractStoryDao
{
    bool IndicatorFlag;
    public StoryEndDao(Action<bool> callback)
        : base(callback)
    {
        IndicatorFlag = SessionManager.Story.IsShowIndicator;
        SessionManager.Story.IsShowIndicator = true;
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.StoryEnd; } 
    }

    protected override bool IsShowIndicator
    {
        get
        {
            return IndicatorFlag;
        }
    }
    protected override bool IsHideIndicator
    {
        get
        {
            return IndicatorFlag;
        }
    }
}
