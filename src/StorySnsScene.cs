/*
 * Runs the story SNS screen. Before loading, it resets the section builders, makes sure a screen
 * history entry exists, and picks a data access object from the current entry's type and ids; that
 * object stores its result in BuildDto through a callback. The panel list then adds the story
 * header, either the footer and close button or, in search mode, a call to the evidence bar
 * helper, a splash until first initialization, the SNS header, and the scroll content once data is
 * loaded. A display flag hides the close button while the splash is up, and a coroutine restores
 * it after 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySnsScene : AbstractVFScene
{
    public const float CloseFooterHeight = 87f;

    /// <summary>
    /// Used as NameAndDepth for the game objects built in this scene.
    /// </summary>
    private enum Depth
    {
        CloseFooterBackground,
        CloseFooterButton,

        Splash,

        SceneMoveButton
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM02; }
    }

    /// <summary>
    /// BeforeDao must run first because it may create or trim the history entry this getter reads.
    /// Without it, CurrentSceneDto could be null and reading TimelineId from it would throw.
    /// </summary>
    protected override IVFDao Dao
    {
        get
        {
            BeforeDao();

            // The chosen data access object hands its loaded result to this callback, which is how
            // BuildDto becomes non-null for PanelList.
            System.Action<StorySnsBuildDto> successAction =
                delegate(StorySnsBuildDto buildDto) { BuildDto = buildDto; };

            // An entry with no timeline id loads the base timeline whatever its type. The home
            // entry created in BeforeDao has no timeline id, so a first visit takes this path.
            if (SessionManager.StorySns.CurrentSceneDto.TimelineId == null)
            {
                return new StorySnsBaseTimelineDao(ResourceSqlite.StorySns, successAction);
            }

            var timelineId = (int)SessionManager.StorySns.CurrentSceneDto.TimelineId;

            // Example: a Comment entry with timeline 4 and post 9 loads the comments of post 9.
            // The timeline id is only passed on by the other cases.
            switch (SessionManager.StorySns.CurrentSceneDto.Type)
            {
                case StorySnsType.Timeline:
                    {
                        return new StorySnsTimelineDao(ResourceSqlite.StorySns, successAction, timelineId);
                    }
                case StorySnsType.Comment:
                    {
                        // Before this runs, BeforeDao trims away a later comment entry that has no
                        // post id.
                        var postId = (int)SessionManager.StorySns.CurrentSceneDto.PostId;
                        return new StorySnsCommentDao(ResourceSqlite.StorySns, successAction, postId);
                    }
                case StorySnsType.TimelineLink:
                    {
                        return new StorySnsTimelineLinkDao(ResourceSqlite.StorySns, successAction, timelineId);
                    }
                case StorySnsType.Profile:
                    {
                        return new StorySnsProfileDao(ResourceSqlite.StorySns, successAction, timelineId);
                    }
                default:
                    {
                        return new StorySnsBaseTimelineDao(ResourceSqlite.StorySns, successAction);
                    }
            }
        }
    }

    /// <summary>
    /// Rebuilt on each read. The scroll content appears only after the data access callback has set
    /// BuildDto.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            var panelList = new List<IVFPanelBuilder>();

            panelList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());

            if (SessionManager.StorySns.IsSearch)
            {
                EvidenceBarBuildHelper.CreateStorySnsBar();
            }
            else
            {
                panelList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.AllButtonsDisableState));
                panelList.Add(CreateCloseFooterPanelBuilder());
            }

            // IsInit is set in the splash's AfterDestroy, so the splash is added on every build
            // until that has run.
            if (!SessionManager.StorySns.IsInit)
            {
                panelList.Add(CreateSplashPanelBuilder());
            }

            panelList.Add(StorySnsHeaderBuildHelper.CreatePanelBuilder());

            if (BuildDto != null)
            {
                panelList.Add(StorySnsScrollBuildHelper.CreatePanelBuilder(BuildDto));
            }

            return panelList;
        }
    }

    /// <summary>
    /// Null until the data access callback delivers the loaded data.
    /// </summary>
    private StorySnsBuildDto BuildDto;

    /// <summary>
    /// Controls both visibility and the enabled state of the close button. It is cleared when the
    /// splash panel is built and set again by DestroySplash.
    /// </summary>
    private bool DisplayFlag = true;

    /// <summary>
    /// Polled by the splash builder's IsDestroy check and set by DestroySplash after its delay.
    /// </summary>
    private bool IsSplashDestroy = false;

    public override void Init()
    {
        SessionManager.Story.LoveMeterStartAngle = 0;
    }

    /// <summary>
    /// Order matters here. The tutorial reset may clear the history through ResetPrefs, then
    /// StorySnsPrefs.Init rebinds the flags to the current story, and the history entry is created
    /// or trimmed last so that Dao can read it.
    /// </summary>
    private void BeforeDao()
    {
        if (SessionManager.StorySns.CurrentSceneDto == null)
        {
            // In these tutorial steps, entering with no current entry wipes the SNS and
            // evidence-bar preferences and creates the tutorial helper.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00 || SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD11)
            {
                Debug.Log("チュートリアルの為、プリファレンスをリセット");

                StorySnsPrefs.ResetPrefs();

                EvidenceBarPrefs.ResetPrefs();

                StorySnsTutorialHelper.Create();
            }
        }

        // Runs on every load, so flags saved under another story id are discarded here.
        StorySnsPrefs.Init();

        // Resets the static layout state of the section builders, such as the link list's running
        // offset back to 0, so each screen lays out from just below the header.
        StorySnsProfileBuildHelper.Reset();
        StorySnsTimelineLinkBuildHelper.Reset();
        StorySnsPostBuildHelper.Reset();
        StorySnsCommentBuildHelper.Reset();

        // Creates a fresh home entry: Timeline type with the base flag set and no timeline id,
        // which makes Dao load the base timeline.
        if (SessionManager.StorySns.CurrentSceneDto == null)
        {
            var dto = new StorySnsSceneDto();
            dto.BaseFlag = true;
            dto.HeaderTitle = Message.StorySnsHeaderHome;
            dto.Type = StorySnsType.Timeline;
            SessionManager.StorySns.AddSceneHistory(dto);
        }
        // コメント画面復旧時の例外処理
        else if (SessionManager.StorySns.CurrentSceneDto.TimelineId == null
            || (SessionManager.StorySns.CurrentSceneDto.PostId == null && SessionManager.StorySns.CurrentSceneDto.Type == StorySnsType.Comment))
        {
            // Reached when an entry has no timeline id, or a comment entry has no post id. Falling
            // back to the first entry keeps Dao from casting a null id.
            SessionManager.StorySns.InitSceneHistory();
        }
    }

    /// <summary>
    /// Building the splash hides and disables the close button until DestroySplash sets the flag
    /// again.
    /// </summary>
    private IVFPanelBuilder CreateSplashPanelBuilder()
    {
        DisplayFlag = false;

        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Splash,
            Children = { CreateSplashBuilder() }
        };
    }

    private IVFGameObjectBuilder CreateSplashBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Splash,
            Texture = StorySnsTexture.Splash,
            Position = new VFPosition(0, 0, 0)
        };

        // The coroutine starts when the builder is created, so the 1.5 second delay counts from
        // panel building.
        VFSceneManager.SceneController.StartCoroutine(DestroySplash());

        // Decides when the splash is removed: it becomes true once DestroySplash has run.
        builder.IsDestroy += () => IsSplashDestroy;

        // Marks the session so that later panel lists leave out the splash.
        builder.AfterDestroy += delegate
        {
            SessionManager.StorySns.IsInit = true;
        };

        return builder;
    }

    private IEnumerator DestroySplash()
    {
        yield return new WaitForSeconds(1.5f);

        DisplayFlag = true;
        IsSplashDestroy = true;

        // Only in the first tutorial step does the tutorial popup sequence start, once the splash
        // is gone.
        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD00)
        {
            StorySnsTutorialHelper.SetTutorialNumber(StorySnsTutorialHelper.TutorialSns.TD00Popup1_1);
        }
    }

    private IVFPanelBuilder CreateCloseFooterPanelBuilder()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Footer,
            Children = { CreateCloseFooterBackgroundBuilder() },
        };
    }

    private IVFGameObjectBuilder CreateCloseFooterBackgroundBuilder()
    {
        // The footer reuses the chat atlas's footer sprite at y -296.5, and the close button panel
        // is nested inside it.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.CloseFooterBackground,
            Sprite = StoryChatAtlas.Footer,
            LocalPosition = new VFPosition(0, -296.5f, 0),
            Children = { CreateCloseButtonPanel() },
        };
    }

    private IVFPanelBuilder CreateCloseButtonPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.CloseButton,
            Children = { CreateCloseButtonBuilder() },
        };
    }

    private IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseFooterButton,
            Sprite = StorySnsAtlas.ButtonClose,
            LocalPosition = new VFPosition(-180, 0, 0),
        };

        // Closing clears the SNS flags and, through ResetPrefs, the screen history before
        // returning to the story.
        builder.OnClick += delegate
        {
            StorySnsPrefs.ResetPrefs();

            StoryManager.BackToStory();
        };

        // Enabled and visible both follow DisplayFlag, so the button cannot be pressed during the
        // splash.
        builder.IsEnabled += delegate
        {
            return DisplayFlag;
        };

        builder.IsVisible += delegate
        {
            return DisplayFlag;
        };

        // ディスェーブル時の色を指定するため
        builder.Disabled = Color.white;

        return builder;
    }
}
