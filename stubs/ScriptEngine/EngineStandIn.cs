// Stand-in for the scenario engine's player (ScriptEngine): plays the downloaded scenario as plain text, one line a tap, and reports to the site through Engine2Site.
// Scenario file: {temp_dir}/{scenario_id}.bytes from the story settings in PermanentMemory["Story"]; UTF-8 text, one item a line:
//   @sheet N LABEL      milestone: sheet number N and its label, reported to the site; a resume starts at the one saved
//   @alarm SERVICE URI  end-of-line notice for the site, e.g. "@alarm EVIDENCE evidence01.png", "@alarm MEMO"
//   @movie NAME         plays the movie through the site and goes on when it has ended
//   @choice A|B|...     shows the choices as objects "Choice1", "Choice2"... and waits for a tap on one; its number
//                       (from 1) goes back in choice_answer under the current sheet number
//   # ...               comment; blank lines are skipped
//   any other line      text, shown in the label of the object "StoryText" until that is tapped (or forwarded);
//                       "Speaker: text" names the speaker in the history; {first_name} and {last_name} take the player's name
// After the last line the story leaves through the site's OnGotoAnotherScene.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using ScriptEngine.Site;
using UnityEngine;

namespace ScriptEngine
{
	public class EngineStandIn : MonoBehaviour
	{
		/// <summary>
		/// Creates what the Story scene file holds under root: the tappable text object that plays the
		/// story. Its Awake and Start run SiteDoubtController's, as the scene's objects would.
		/// </summary>
		public static void BuildScene(GameObject root)
		{
			StoryHandler.Singleton().Engine2Site = new Engine2Site();
			CreateClickable(root, "StoryText", string.Empty).AddComponent<EngineStandIn>();
		}

		private UILabel Label;
		private Config Settings;
		private List<string> Lines;
		private int Pos;
		private int Sheet;
		private string SheetLabel = string.Empty;
		private bool Showing;
		private bool Waiting;
		private bool Finished;
		private float Timer;
		private string[] Choices;
		private readonly List<GameObject> ChoiceObjects = new List<GameObject>();
		private readonly List<Dictionary<string, object>> History = new List<Dictionary<string, object>>();
		private readonly FinishSetting Finish = new FinishSetting();

		private static Engine2Site Site
		{
			get { return StoryHandler.Singleton().Engine2Site; }
		}

		void Awake()
		{
			Label = GetComponent<UILabel>();
			StoryHandler.Singleton().Player = this;
			Site.OnHidingText = () => Label.text = string.Empty;
			SiteDoubtController.Awake();
		}

		void Start()
		{
			SiteDoubtController.Start();
		}

		void Update()
		{
			if (Lines == null)
			{
				Load();
				return;
			}
			float interval = StoryHandler.Singleton().ForwardInterval;
			if (Showing && !Waiting && interval > 0f)
			{
				Timer += Time.deltaTime;
				if (Timer >= interval)
				{
					Next();
				}
			}
		}

		void OnClick()
		{
			Next();
		}

		/// <summary>
		/// Waits for the story settings, which the game puts in after the scenario has downloaded,
		/// and takes them so a later story waits for its own.
		/// </summary>
		private void Load()
		{
			string json = PermanentMemory.Singleton().Get("Story");
			if (json == null)
			{
				return;
			}
			PermanentMemory.Singleton().Set("Story", null);
			Settings = Config.FromJson(json);
			SiteDfaultDebug.ExtractForDebug(Settings);
			string path = Path.Combine(Settings.TempDir ?? string.Empty, Settings.ScenarioId + ".bytes");
			Lines = new List<string>();
			if (File.Exists(path))
			{
				Lines.AddRange(File.ReadAllLines(path, Encoding.UTF8));
			}
			else
			{
				Debug.LogError("Scenario not found: " + path);
			}
			Pos = Settings.SheetLabel != null ? FindSheet(Settings.SheetNumber, Settings.SheetLabel) : 0;
			Next();
		}

		/// <summary>
		/// Runs the lines up to the next text, choice or movie; after the last line the story leaves.
		/// </summary>
		public void Next()
		{
			if (Lines == null || Waiting || Finished)
			{
				return;
			}
			Showing = false;
			Timer = 0f;
			while (Pos < Lines.Count)
			{
				string line = Lines[Pos++].Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				string[] words = line.Split(new[] { ' ' }, 3);
				switch (words[0])
				{
					case "@sheet":
						int.TryParse(words[1], out Sheet);
						SheetLabel = words.Length > 2 ? words[2] : string.Empty;
						if (Site.OnMarkScriptMilestone != null)
						{
							Site.OnMarkScriptMilestone(Settings.ScenarioId, Sheet, SheetLabel);
						}
						break;
					case "@alarm":
						if (Site.OnCheckScriptAlarm != null)
						{
							Site.OnCheckScriptAlarm(new ArticleAlarm { Service = words[1], Uri = words.Length > 2 ? words[2] : null });
						}
						break;
					case "@movie":
						if (Site.OnPlayMovie != null)
						{
							Waiting = true;
							Site.OnPlayMovie(new ArticleMovie { Name = words[1] }, () => {
								Waiting = false;
								Next();
							});
							return;
						}
						break;
					case "@choice":
						ShowChoices(line.Substring("@choice".Length).Trim().Split('|'));
						return;
					default:
						ShowText(line.Replace("{first_name}", Settings.UserFirstName).Replace("{last_name}", Settings.UserLastName));
						return;
				}
			}
			Finished = true;
			Label.text = string.Empty;
			if (Site.OnGotoAnotherScene != null)
			{
				Site.OnGotoAnotherScene(Finish);
			}
		}

		/// <summary>
		/// Goes back to a sheet, as the history asks.
		/// </summary>
		public void Jump(int sheetNumber, string label)
		{
			if (Lines == null)
			{
				return;
			}
			ClearChoices();
			Waiting = false;
			Finished = false;
			Pos = FindSheet(sheetNumber, label);
			Next();
		}

		public void Choose(int index)
		{
			if (Choices == null || index < 0 || index >= Choices.Length)
			{
				return;
			}
			Finish.ChoiceAnswer[Sheet.ToString()] = index + 1;
			History.Add(new Dictionary<string, object> { { "sheet", Sheet }, { "label", SheetLabel }, { "choice", index + 1 }, { "text", Choices[index] } });
			ClearChoices();
			Waiting = false;
			Next();
		}

		public string HistoryJson()
		{
			return JsonSerializer.Serialize(History);
		}

		private void ShowText(string text)
		{
			int colon = text.IndexOf(": ");
			History.Add(new Dictionary<string, object> {
				{ "sheet", Sheet },
				{ "label", SheetLabel },
				{ "speaker", colon > 0 ? text.Substring(0, colon) : string.Empty },
				{ "text", colon > 0 ? text.Substring(colon + 2) : text }
			});
			Label.text = text;
			Showing = true;
		}

		private void ShowChoices(string[] choices)
		{
			Waiting = true;
			Choices = choices;
			if (Site.OnShowSelector != null)
			{
				Site.OnShowSelector(new ArticleSelector { Choices = choices }, Choose);
			}
			for (int i = 0; i < choices.Length; i++)
			{
				var choice = CreateClickable(transform.parent.gameObject, "Choice" + (i + 1), choices[i].Trim());
				choice.AddComponent<ChoiceStandIn>().Index = i;
				ChoiceObjects.Add(choice);
			}
		}

		private void ClearChoices()
		{
			foreach (var choice in ChoiceObjects)
			{
				UnityEngine.Object.Destroy(choice);
			}
			ChoiceObjects.Clear();
			Choices = null;
		}

		// Line number of the sheet with the label (or, with no label, the number); the start when none has it.
		private int FindSheet(int sheetNumber, string label)
		{
			for (int i = 0; i < Lines.Count; i++)
			{
				string[] words = Lines[i].Trim().Split(new[] { ' ' }, 3);
				int number;
				if (words[0] == "@sheet" && words.Length > 1 && int.TryParse(words[1], out number)
					&& (string.IsNullOrEmpty(label) ? number == sheetNumber : words.Length > 2 && words[2] == label))
				{
					return i;
				}
			}
			return 0;
		}

		private static GameObject CreateClickable(GameObject parent, string name, string text)
		{
			var gameObject = new GameObject(name);
			gameObject.transform.parent = parent.transform;
			gameObject.AddComponent<UILabel>().text = text;
			gameObject.AddComponent<BoxCollider>();
			return gameObject;
		}
	}

	/// <summary>
	/// One shown choice; a tap picks it.
	/// </summary>
	public class ChoiceStandIn : MonoBehaviour
	{
		public int Index;

		void OnClick()
		{
			StoryHandler.Singleton().Player.Choose(Index);
		}
	}
}
