/*
 * Installs a site-specific particle config and reroutes story-engine callbacks to StoryManager.
 * Awake replaces ParticleConfig.Instance with a variant whose spark preset differs only in
 * SpeedSlow. Start registers the StoryHandler singleton's handlers with StoryManager.InitAtEngine,
 * then overrides several Engine2Site delegates for movies, milestones, alarms, selectors and scene
 * changes.
 */
using System;

namespace ScriptEngine.Site
{
	public class SiteDoubtParticleConfig : ParticleConfig {
		public SiteDoubtParticleConfig()
		{
			// The base constructor has already put the default spark here; this swaps in the
			// nested variant and leaves the other four slots as the base set them.
			this.Spark = new ParticleSpark ();
		}
		public class ParticleSpark : IParticleEffect {
			public float Size { get { return 0.05f; } }
			public float VolumeLittle { get { return 20; } }
			public float VolumeNormal { get { return 50; } }
			public float VolumeMuch { get { return 100; } }
			public float SpeedSlow { get { return -0.02f; } }
			public float SpeedNormal { get { return -0.1f; } }
			public float SpeedFast { get { return -0.2f; } }
		}
	}


	/// <summary>
	/// Dの告白専用の他サイトとスクリプト受け渡し用コントローラ
	/// </summary>
	public class SiteDoubtController
    {
        static ScriptMilestoneHandler milestone;
        static AlarmHandler alarm;
        static ShowSelectorHandler selector;
        static ConfigHandler config;

        public static void Awake()
        {
            ParticleConfig.Instance = new SiteDoubtParticleConfig ();
        }

        /// <summary>
        /// Start関数
        /// </summary>
        public static void Start()
        {
            var sh = StoryHandler.Singleton();
            StoryManager.InitAtEngine(new StoryDelegateDto()
            {
                FastForward = sh.OnFastForward,
                StopForward = sh.OnStopForward,
                SetTextSpeed = sh.OnSetTextSpeed,
                SetBgmSetting = sh.OnSetBgm,
                SetSeSetting = sh.OnSetSe,
                SetVibrationSetting = sh.OnSetVibration,
                PlayFromOthers = sh.OnLoadScript,
                RequestToShowHistory = sh.OnRequestToShowHistory,
            });

            //EngineDelegate上書きしたいやつ
            sh.Engine2Site.OnPlayMovie = (ArticleMovie m, Action h) => {
                // A null movie is dropped without calling h; otherwise text is hidden first and h
                // is handed to StartMovie.
                if (m == null) { return; }
                sh.Engine2Site.OnHidingText();
                StoryManager.StartMovie(m.Name, h);
            };

            sh.Engine2Site.OnMarkScriptMilestone = (scriptName, sheetNumber, label) => {
                // Only sheet number and label are saved; the script name is ignored.
                StoryManager.SaveScriptInfoAtHeadOfLine(sheetNumber, label);
            };

            sh.Engine2Site.OnCheckScriptAlarm = (alarm) => {
                if (alarm == null) { return; }
                StoryManager.CheckNoticeAtEndOfLine(alarm.Service, alarm.Uri);
            };


            // Uses += unlike the other hooks, so existing selector handlers still run; this one
            // only sets the auto-forward helper's IsDestroy flag.
            sh.Engine2Site.OnShowSelector += (selector, callback) => {
                StorySettingsAutoForwardBuildHelper.IsDestroy = true;
            };
            
            sh.Engine2Site.OnGotoAnotherScene = (config) => {
                StoryManager.ContinueStory(config.ToJson());
            };

            UnityEngine.Debug.Log("Overriden Doubt delegates");
        }
    }
}
