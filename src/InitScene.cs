/*
 * Entry scene that marks the story as playable and runs a startup request only when a policy
 * version is stored. It then reports install and start events through AdjustSettings and routes to
 * the start or movie scene based on registration progress.
 */
using UnityEngine;
using LANNEZO.Core;

public class InitScene : AbstractVFScene
{
    public InitScene() { }

    private static readonly int MegaByte = 1024 * 1024;

    private const long NeedDiskSpace = 400L;
    private const int LastRegStepId = 226;
    private bool IsUnsupported;

    public override void Init()
    {
        SessionManager.Story.PlayableFlag = true;

        // With no stored policy version, the request is skipped and the scene moves on at once.
        if (!string.IsNullOrEmpty(UserPrefs.PolicyVersion))
        {
            var topDao = new TopDao(
                isUnsupported =>
                {
                    IsUnsupported = isUnsupported;
                },
                (operation, retryCount, arg3) =>
                {
                    // Tries one through five offer a retry; from the sixth on, a restart popup is
                    // shown instead.
                    if (retryCount <= 5)
                    {
                        ErrorPopupBuildHelper.CreateRetryPopup(operation);
                    }
                    else
                    {
                        ErrorPopupBuildHelper.CreateApplicationRestartPopup(operation);
                    }
                });

            topDao.Execute(result =>
            {
                // On a false result, neither the events nor the scene move happen.
                if (!result)
                {
                    return;
                }
                InformSDK();
                MoveScene();
            });
        }
        else
        {
            InformSDK();
            MoveScene();
        }
    }

    private void InformSDK()
    {

        // The stored flag keeps the install event from firing again, while the start event fires
        // on every pass.
        if (!UserPrefs.IsAdjustInformInstall)
        {
            AdjustSettings.TrackEventInstall();
            UserPrefs.IsAdjustInformInstall = true;
        }
        AdjustSettings.TrackEventStart();
    }

    private void MoveScene()
    {
        // A step of 226 or more goes to Start; for example, 225 still plays the movie.
        if ((int)SessionManager.UserStatus.RegStep >= LastRegStepId)
        {
            Scene.Start.Move();
        }
        else
        {
            Scene.Movie.Move();
        }
    }
}
