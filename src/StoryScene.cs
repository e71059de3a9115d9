/*
 * Builds the story screen. Init creates the story header and footer, then either shows the love
 * meter, whose callback resumes the story, or resumes the story directly. It then raises the first
 * tutorial popup for the TD01 or TD04 registration step. The static wake flags are set once and
 * never cleared here, so each popup is raised at most once per app session even if Init runs
 * again. The single panel holds a full-screen mask whose scale follows IsMaskCreated.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StoryScene : AbstractVFScene
{
    #region private

    enum Depth
    {
        Mask
    }

    /// <summary>
    /// Static, so these survive scene reloads; once true, the matching tutorial popup is never
    /// raised again by Init.
    /// </summary>
    static bool isTD01Popup1Wake = false;
    static bool isTD04Popup1Wake;

    #endregion

    public override string Name
    {
        get { return "Story"; }
    }

    public override string CameraName
    {
        get { return "camera_ui"; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get {
            IList<IVFPanelBuilder> list = new List<IVFPanelBuilder>();
            list.Add(CreateMaskPanel());
            return list; 
        }
    }

    /// <summary>
    /// マスクの動きのオンオフ
    /// </summary>
    public static bool IsMaskCreated { get; set; }

    public override void Init()
    {
		HeaderBuildHelper.CreateStoryHeaderPanel().Create();
		FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsEnableState).Create();
        // 愛情度画面を出してから、開始 or 再開させる
        if (SessionManager.Story.LoveMeterDisplayFlag)
		{
            // Resuming is deferred to the love meter's completion callback instead of running
            // here; this branch does not touch the fast-forward or auto-forward flags.
            LoveMeterBuildHelper.Create(SessionManager.Story.LoveScore, () =>StoryManager.CheckAndContinueForward());
        }
        else
        {
            // In the TD01 and TD04 tutorial steps, fast-forward and auto-forward continuation are
            // cleared before the story resumes.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD01 ||
                SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04)
            {
				SessionManager.Story.FastForwardContinueFlag = false;
				SessionManager.Story.AutoForwardContinueFlag = false;
            }
            StoryManager.CheckAndContinueForward();
        }

        // 名探偵部にチュートリアル登録と設定
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD01 && !isTD01Popup1Wake)
        {
            StoryTutorialHelper.Create();
            StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD01Popup1);
            isTD01Popup1Wake = true;
        }

        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD04 && !isTD04Popup1Wake)
        {
            StoryTutorialHelper.Create();
            StoryTutorialHelper.SetTutorialNumber(StoryTutorialHelper.TutorialStory.TD04Popup1_1);
            isTD04Popup1Wake = true;
        }
	}

    /* プライベート */
    private IVFPanelBuilder CreateMaskPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.PopupMask,
            Name = "Mask",
            Children = { 
                CreateMaskBuilder()
            }
        };
    }
    /// <summary>
    /// The mask is sized to the display and starts at zero scale. UpdateScale returns one while
    /// IsMaskCreated is true and zero otherwise, so setting that static property shows or hides the
    /// mask without rebuilding it.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        var scale = Vector3.zero;
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            LocalScale = scale,
            LocalPosition = new VFPosition(VFPositionType.Center, null, 0f),
            Height = (int)ScreenUtil.DisplayHeight,
            Width = (int)ScreenUtil.DisplayWidth,
            UpdateScale = () =>
            {
                // scale is captured by the lambda but always reassigned before it is returned, so
                // its earlier value never matters.
                if (IsMaskCreated)
                {
                    scale = Vector3.one;
                }
                else
                {
                    scale = Vector3.zero;
                }
                return scale;
            }
        };
    }
}
