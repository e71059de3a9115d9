// Stand-in for the scenario engine (namespace ScriptEngine): the settings, articles and delegates the game's site code hands to and takes from the engine; the player itself is EngineStandIn.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace ScriptEngine
{
	/// <summary>
	/// Settings kept across scenes by key; the game puts the story settings under "Story".
	/// </summary>
	public class PermanentMemory
	{
		private static readonly PermanentMemory Instance = new PermanentMemory();

		private readonly Dictionary<string, string> Values = new Dictionary<string, string>();

		public static PermanentMemory Singleton()
		{
			return Instance;
		}

		public void Set(string key, string value)
		{
			lock (Values)
			{
				Values[key] = value;
			}
		}

		public string Get(string key)
		{
			lock (Values)
			{
				string value;
				return Values.TryGetValue(key, out value) ? value : null;
			}
		}
	}

	/// <summary>
	/// The story settings, read from the JSON the game puts into PermanentMemory.
	/// </summary>
	public class Config
	{
		public string DlapUid { get; set; }
		public string BaseUrl { get; set; }
		public string UserFirstName { get; set; }
		public string UserLastName { get; set; }
		public string ScenarioId { get; set; }
		public string TempDir { get; set; }
		public int SheetNumber { get; set; }
		public string SheetLabel { get; set; }

		public static Config FromJson(string json)
		{
			using (var document = JsonDocument.Parse(json))
			{
				var root = document.RootElement;
				Func<string, string> text = key => {
					JsonElement value;
					return root.TryGetProperty(key, out value) && value.ValueKind != JsonValueKind.Null ? value.ToString() : null;
				};
				int sheetNumber;
				return new Config {
					BaseUrl = text("domain"),
					UserFirstName = text("first_name"),
					UserLastName = text("last_name"),
					ScenarioId = text("scenario_id"),
					TempDir = text("temp_dir"),
					SheetNumber = int.TryParse(text("sheet_number"), out sheetNumber) ? sheetNumber : 0,
					SheetLabel = text("sheet_label"),
				};
			}
		}
	}

	public class TextProgress
	{
	}

	public class PlaySetting
	{
	}

	/// <summary>
	/// How the story ended; ToJson gives what the game's ContinueStory reads.
	/// </summary>
	public class FinishSetting
	{
		public FinishDestination Destination { get; set; }

		/// <summary>
		/// Sheet number (as text) to the chosen answer, counted from 1.
		/// </summary>
		public Dictionary<string, int> ChoiceAnswer = new Dictionary<string, int>();

		public string ToJson()
		{
			return JsonSerializer.Serialize(new Dictionary<string, object> { { "choice_answer", ChoiceAnswer } });
		}
	}

	public class ArticleMovie
	{
		public string Name { get; set; }
	}

	public class ArticleAlarm
	{
		public string Service { get; set; }
		public string Uri { get; set; }
	}

	public class ArticleText
	{
	}

	public class ArticleSelector
	{
		public IList<string> Choices { get; set; }
	}

	public class BaseParticleConfig
	{
		public IParticleEffect Fire { get; protected set; }
		public IParticleEffect Smoke { get; protected set; }
		public IParticleEffect Rain { get; protected set; }
		public IParticleEffect Drop { get; protected set; }
		public IParticleEffect Spark { get; protected set; }
	}

	/// <summary>
	/// What the engine calls on the site; a site replaces or adds to these.
	/// </summary>
	public class Engine2Site
	{
		public PlayMovieHandler OnPlayMovie;
		public Action OnHidingText;
		public ScriptMilestoneHandler OnMarkScriptMilestone;
		public AlarmHandler OnCheckScriptAlarm;
		public ShowSelectorHandler OnShowSelector;
		public FinishHandler OnGotoAnotherScene;
	}

	/// <summary>
	/// The engine's side of the site's calls; it hands them to the playing EngineStandIn and keeps
	/// the forward speed between scenes.
	/// </summary>
	public class StoryHandler : DelegateSite2Engine
	{
		private static readonly StoryHandler Instance = new StoryHandler();

		public static StoryHandler Singleton()
		{
			return Instance;
		}

		public Engine2Site Engine2Site { get; internal set; }

		internal EngineStandIn Player;

		/// <summary>
		/// Seconds between lines when forwarding by itself; 0 waits for taps.
		/// </summary>
		internal float ForwardInterval;

		public void OnPressAnywhere()
		{
			if (Player != null)
			{
				Player.Next();
			}
		}

		public void OnFastForward()
		{
			ForwardInterval = 0.1f;
		}

		public void OnAutoForward()
		{
			OnSetTextSpeed(TextSpeed.AUTO_NORMAL);
		}

		public void OnStopForward()
		{
			ForwardInterval = 0f;
		}

		public void OnSetTextSpeed(TextSpeed speed)
		{
			switch (speed)
			{
				case TextSpeed.AUTO_LOW: ForwardInterval = 3f; break;
				case TextSpeed.AUTO_NORMAL: ForwardInterval = 2f; break;
				case TextSpeed.AUTO_HIGH: ForwardInterval = 1f; break;
				case TextSpeed.SKIP: ForwardInterval = 0.1f; break;
				default: ForwardInterval = 0f; break;
			}
		}

		public void OnReceiveTextProgress(TextProgress progress)
		{
		}

		public void OnLoadScript(string scriptName, int sheetNumber, string label)
		{
			if (Player != null)
			{
				Player.Jump(sheetNumber, label);
			}
		}

		public void OnSetBgm(bool flag)
		{
		}

		public void OnSetSe(bool flag)
		{
		}

		public void OnSetVoice(bool flag)
		{
		}

		public void OnSetVibration(bool flag)
		{
		}

		public void OnReceiveFinishSetting(FinishSetting finish)
		{
		}

		public void OnReceivePlaySetting(PlaySetting play)
		{
		}

		public void OnReceiveJumpOrder(StoryJumpType jump)
		{
		}

		public void OnRequestToShowHistory(ReadyToShowHistoryHandler callback)
		{
			callback(Player != null ? Player.HistoryJson() : "[]");
		}

		public void OnShownFullText()
		{
		}

		public void OnReceiveErrorAction(ErrorActionType error)
		{
		}
	}
}
