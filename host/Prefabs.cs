// What each prefab file would hold: the components and named children the game looks up after it
// instantiates the prefab. Prefab files are engine assets and are not written.
using System;
using System.Collections.Generic;
using System.Reflection;
using LANNEZO.Core;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Static class with no state of its own; GameHost.Start hooks Fill in as
	/// Resources.PrefabBuilder, so Fill is called with each loaded asset path and the fresh
	/// GameObject that stands for that prefab.
	/// </summary>
	public static class Prefabs
	{
		/// <summary>
		/// Picks what to add by path prefix, in order: "Atlas/" gets a UIAtlas, "Font/" a UIFont,
		/// and "Prefabs/" strips those 8 characters and looks up the rest in Table, so
		/// "Prefabs/OfferAnimation" runs the "OfferAnimation" entry. Any other path, or a prefab
		/// name not in Table, leaves the object as it came.
		/// </summary>
		public static void Fill(string path, GameObject prefab)
		{
			if (path.StartsWith("Atlas/"))
			{
				prefab.AddComponent<UIAtlas>();
			}
			else if (path.StartsWith("Font/"))
			{
				prefab.AddComponent<UIFont>();
			}
			else if (path.StartsWith("Prefabs/") && Table.TryGetValue(path.Substring(8), out Action<GameObject> fill))
			{
				fill(prefab);
			}
		}

		/// <summary>
		/// Shared by the Achievement and DoubtTwoAchievement entries; EventAchievement names only
		/// the last four of these.
		/// </summary>
		static readonly string[] AchievementSlots = { "PopupBase", "DoubtNumber", "DoubtMiss", "DoubtMilume", "EarlyBonusMilume", "AppliBonusMilume", "Rank", "Pattern", "EndDetailButton", "EndSelectButton" };
		/// <summary>
		/// Paths with '/' are built as nested children by Child. "SelectButton" is the same object
		/// that Select has just given a UIPanel, so SelectA to SelectC end up under that panel.
		/// </summary>
		static readonly string[] SelectSlots = { "SelectButton/SelectA", "SelectButton/SelectB", "SelectButton/SelectC", "Balloon", "Chara" };

		/// <summary>
		/// Keyed by the prefab name after "Prefabs/". Each value adds the components and children
		/// to the object it is given. Normal/Special and Excellent/Good pairs share one builder.
		/// </summary>
		static readonly Dictionary<string, Action<GameObject>> Table = new Dictionary<string, Action<GameObject>>
		{
			["Achievement"] = go => { go.AddComponent<AchievementAnimationController>(); Children(go, AchievementSlots); },
			["DoubtTwoAchievement"] = go => { go.AddComponent<DoubtTwoAchievementAnimationController>(); Children(go, AchievementSlots); },
			["EventAchievement"] = go => { go.AddComponent<EventAchievementAnimationController>(); Children(go, "Rank", "Pattern", "EndDetailButton", "EndSelectButton"); },
			["AppealTimeResultExcellent"] = Result<AppealTimeResultAnimationController>,
			["AppealTimeResultGood"] = Result<AppealTimeResultAnimationController>,
			["DoubtTwoAppealTimeResultExcellent"] = Result<DoubtTwoAppealTimeResultAnimationController>,
			["DoubtTwoAppealTimeResultGood"] = Result<DoubtTwoAppealTimeResultAnimationController>,
			["DoubtThreeAppealTimeResultExcellent"] = Result<DoubtThreeAppealTimeResultAnimationController>,
			["DoubtThreeAppealTimeResultGood"] = Result<DoubtThreeAppealTimeResultAnimationController>,
			["EventAppealTimeResultExcellent"] = go => { Result<AppealTimeResultAnimationController>(go); Child(go, "BackgroundTexture").AddComponent<UITexture>(); },
			["EventAppealTimeResultGood"] = go => { Result<AppealTimeResultAnimationController>(go); Child(go, "BackgroundTexture").AddComponent<UITexture>(); },
			["AppealTimeSelectNormal"] = Select<AppealTimeSelectAnimationController>,
			["AppealTimeSelectSpecial"] = Select<AppealTimeSelectAnimationController>,
			["DoubtTwoAppealTimeSelectNormal"] = Select<DoubtTwoAppealTimeSelectAnimationController>,
			["DoubtTwoAppealTimeSelectSpecial"] = Select<DoubtTwoAppealTimeSelectAnimationController>,
			["DoubtThreeAppealTimeSelectNormal"] = Select<DoubtThreeAppealTimeSelectAnimationController>,
			["DoubtThreeAppealTimeSelectSpecial"] = Select<DoubtThreeAppealTimeSelectAnimationController>,
			["EventAppealTimeSelectNormal"] = EventSelect,
			["EventAppealTimeSelectSpecial"] = EventSelect,
			["AppealTimeStartNormal"] = StartClip,
			["AppealTimeStartSpecial"] = StartClip,
			["DoubtTwoAppealTimeStartNormal"] = StartClip,
			["DoubtTwoAppealTimeStartSpecial"] = StartClip,
			["DoubtThreeAppealTimeStartNormal"] = StartClip,
			["DoubtThreeAppealTimeStartSpecial"] = StartClip,
			["CompleteEffect"] = EndClip,
			["MotedoMissionStart"] = EndClip,
			["MotedoMissionClear"] = EndClip,
			["DoubtTwoMotedoMissionStart"] = EndClip,
			["DoubtTwoMotedoMissionClear"] = EndClip,
			["EventMotedoMissionStart"] = EndClip,
			["EventMotedoMissionClear"] = EndClip,
			["JudgeMypageOpeningEffect"] = go => { go.AddComponent<VFAnimationController>(); Clip(go, true, true); },
			["JudgeResultTitleEffect"] = go => { go.AddComponent<VFAnimationController>(); Clip(go, true, true); },
			["OtokoFileGainEffect"] = go => { go.AddComponent<UIPanel>(); Clip(go, true, false); },
			["DoubtCharaSelect"] = go => go.AddComponent<CharaSelectAnimationController>(),
			["DoubtCharaSelectScroll"] = go => { go.AddComponent<CharaSelectScrollAnimationController>(); ScrollView(go); },
			["EventCharaSelect"] = go => go.AddComponent<EventCharaSelectAnimationController>(),
			["EventCharaSelectScroll"] = go => { go.AddComponent<EventCharaSelectScrollAnimationController>(); ScrollView(go); },
			["DoubtStart"] = go => go.AddComponent<DoubtStartAnimationController>(),
			["DoubtTwoStart"] = go => go.AddComponent<DoubtStartAnimationController>(),
			["ComebackAnimation"] = go =>
			{
				// The controller is kept because its two texture fields are filled by reflection
				// below rather than found by name.
				var controller = go.AddComponent<ComebackAnimationController>();
				EndClip(go);
				// Field needs these exact names of instance non-public fields on
				// ComebackAnimationController; if a name is not found, GetField returns null and
				// SetValue throws.
				Field(controller, "ItemTexture", Child(go, "ItemTexture").AddComponent<UITexture>());
				Field(controller, "DoubtynaTexture", Child(go, "DoubtynaTexture").AddComponent<UITexture>());
			},
			["OfferAnimation"] = go => { go.AddComponent<OfferAnimationController>(); EndClip(go); Textures(go, "Item00", "Item01", "Doubtyna"); },
			["DoubtMapClear"] = go => { go.AddComponent<UIPanel>(); go.AddComponent<DoubtMapClearAnimationController>(); go.AddComponent<VFAnimationController>(); },
			["DoubtTwoMapClear"] = go => { go.AddComponent<UIPanel>(); go.AddComponent<DoubtMapClearAnimationController>(); go.AddComponent<VFAnimationController>(); },
			["DoubtThreeMapClear"] = go => { go.AddComponent<DoubtThreeMapClearAnimationController>(); go.AddComponent<VFAnimationController>(); Textures(go, "Gate", "Gate2", "DoorA", "DoorA2", "DoorB", "DoorB2"); },
			["MypageEffect"] = go => { go.AddComponent<MypageAnimationController>(); go.AddComponent<VFAnimationController>(); },
			["DoubtTwoMypageEffect"] = go => { go.AddComponent<DoubtTwoMypageAnimationController>(); go.AddComponent<VFAnimationController>(); },
			["DoubtThreeMypageEffect"] = go => { go.AddComponent<DoubtThreeMypageAnimationController>(); go.AddComponent<VFAnimationController>(); },
			["MypageEventNoticeEffect"] = go => go.AddComponent<MypageEventNoticeAnimationController>(),
			["DoubtTwoStoryMapPrologueCusp"] = go => go.AddComponent<DoubtTwoStoryMapPrologueCuspAnimationController>(),
			["InitDownload"] = Download,
			["DoubtTwoInitDownload"] = Download,
			["EventAppealTimeItemEffect"] = go =>
			{
				// The panel, item controller and VFAnimationController go on the root; Mask is an
				// empty child.
				go.AddComponent<UIPanel>();
				go.AddComponent<EventAppealTimeItemAnimationController>();
				go.AddComponent<VFAnimationController>();
				Child(go, "Mask");
				// These effect children are made and then set inactive, so the prefab starts with
				// every one of them hidden.
				foreach (string name in new[] { "TimerEffect", "ChoiceEffect", "Fever3Effect", "Fever10Effect" })
				{
					Child(go, name).SetActive(false);
				}
			},
			["EventAppealTimeStartNormal"] = EventStart,
			["EventAppealTimeStartSpecial"] = EventStart,
			["JudgeApproachCharaEffect"] = go => { go.AddComponent<VFAnimationController>(); go.AddComponent<JudgeApproachCharaAnimationController>(); Textures(go, "Theme", "Chara", "Name"); },
			["JudgeResultCharaEffect"] = go =>
			{
				go.AddComponent<JudgeResultCharaAnimationController>();
				go.AddComponent<VFAnimationController>();
				Textures(go, "CharaName", "CharaBustUp", "ApproachTitle");
				Labels(go, "VoteRank", "VoteNum", "CharaComment");
			},
			["JudgeResultMiss"] = go => { go.AddComponent<JudgeResultRankMissAnimationController>(); Textures(go, "ZukanThumb"); Labels(go, "ZukanRarity"); },
			["JudgeResultSuccess"] = go => { go.AddComponent<JudgeResultRankSuccessAnimationController>(); Textures(go, "ZukanThumb"); Labels(go, "ZukanRarity"); },
			["JudgeStoryCommentBad"] = go => { go.AddComponent<JudgeStoryCommentAnimationController>(); Labels(go, "Comment", "Profile"); },
			["JudgeStoryCommentGood"] = go => { go.AddComponent<JudgeStoryCommentAnimationController>(); Labels(go, "Comment", "Profile"); },
			["VerticalScrollBar"] = go => { go.AddComponent<UISprite>(); go.AddComponent<UIScrollBar>(); Child(go, "Foreground").AddComponent<UISprite>(); },
			["LoginBonusEffect"] = go => go.AddComponent<UIPanel>(),
			["OtokoZukanLvUpEffect"] = go => { go.AddComponent<UIPanel>(); go.AddComponent<OtokoZukanAnimationController>(); Child(go, "LabelBeforeRoot"); },
		};

		/// <summary>
		/// Used by the appeal-time result entries: a UIPanel on the root and on its Mask child, the
		/// controller T on the root, and empty Chara and Letter children.
		/// </summary>
		static void Result<T>(GameObject go) where T : Component
		{
			go.AddComponent<UIPanel>();
			go.AddComponent<T>();
			Child(go, "Mask").AddComponent<UIPanel>();
			Children(go, "Chara", "Letter");
		}

		/// <summary>
		/// UIPanel, T and VFAnimationController go on the root, then panels on SelectButton and
		/// Footer. SelectSlots runs last so its SelectButton/... paths reuse the existing
		/// SelectButton instead of making a second one.
		/// </summary>
		static void Select<T>(GameObject go) where T : Component
		{
			go.AddComponent<UIPanel>();
			go.AddComponent<T>();
			go.AddComponent<VFAnimationController>();
			Child(go, "SelectButton").AddComponent<UIPanel>();
			Child(go, "Footer").AddComponent<UIPanel>();
			Children(go, SelectSlots);
		}

		/// <summary>
		/// Builds on Select and adds to the same tree. Children first makes AnimRoot/Timer/Base,
		/// and the later Gage sprite and two labels are put under that same Base because Child
		/// finds existing names before it makes any.
		/// </summary>
		static void EventSelect(GameObject go)
		{
			Select<EventAppealTimeSelectAnimationController>(go);
			Children(go, "SelectButton/SelectD", "Genre", "EffectNormal", "AnimRoot/Timer/Base");
			Textures(go, "HeaderTexture", "FooterTexture", "BackgroundTexture", "AnimRoot/Footer/Back");
			// Both fever effects start inactive.
			Child(go, "EffectFever3").SetActive(false);
			Child(go, "EffectFever10").SetActive(false);
			Child(go, "AnimRoot/Timer/Base/Gage").AddComponent<UISprite>();
			Labels(go, "AnimRoot/Timer/Base/Label1", "AnimRoot/Timer/Base/Label2");
		}

		/// <summary>
		/// Not auto-played; like StartClip it uses StartLength for its clip, and it also gets the
		/// five box and letter textures.
		/// </summary>
		static void EventStart(GameObject go)
		{
			go.AddComponent<VFAnimationController>();
			go.AddComponent<EventAppealTimeStartAnimationController>();
			// The end event sits at 3.5 s, the clip's end.
			Clip(go, false, true, StartLength);
			Textures(go, "BoxTop", "BoxBottom", "LetterOpen", "LetterClose", "LetterHeart");
		}

		/// <summary>A VFAnimationController and a clip that the game plays itself.</summary>
		static void EndClip(GameObject go)
		{
			// Not auto-played, 1 s long, with the end event at 1 s.
			go.AddComponent<VFAnimationController>();
			Clip(go, false, true);
		}

		/// <summary>The appeal-time start clips outlast the 2.5 s after which the game builds the selection
		/// screen, whose controller their end uses.</summary>
		const float StartLength = 3.5f;

		/// <summary>
		/// Same as EndClip except for the 3.5 s length.
		/// </summary>
		static void StartClip(GameObject go)
		{
			go.AddComponent<VFAnimationController>();
			Clip(go, false, true, StartLength);
		}

		/// <summary>An Animation whose default clip sends EndEvent at its end when endEvent is set.</summary>
		static void Clip(GameObject go, bool auto, bool endEvent, float length = 1f)
		{
			// The clip takes the GameObject's name and is registered under it. A length of 1 s is
			// used unless a caller gives one.
			var clip = new AnimationClip { name = go.name, length = length };
			if (endEvent)
			{
				// The event time equals the clip length, so it fires at the very end. The function
				// name is the one VFAnimationController defines, the same one AnimatorFinish
				// sends.
				clip.AddEvent(new AnimationEvent { functionName = VFAnimationController.EndEventFunctionName, time = clip.length });
			}
			var animation = go.AddComponent<Animation>();
			// Only JudgeMypageOpeningEffect, JudgeResultTitleEffect and OtokoFileGainEffect pass
			// true; every other Clip caller leaves playing to the game. OtokoFileGainEffect alone
			// has no end event.
			animation.playAutomatically = auto;
			animation.AddClip(clip, clip.name);
		}

		/// <summary>The download animation: its controller goes to the finish state once IsFinish is set.</summary>
		static void Download(GameObject go)
		{
			// The Animator must be on this same object, because AnimatorFinish looks it up with
			// GetComponent each frame.
			go.AddComponent<Animator>();
			go.AddComponent<VFAnimationController>();
			go.AddComponent<AnimatorFinish>();
		}

		static void ScrollView(GameObject go)
		{
			// The ScrollView child holds both the UIPanel and the UIScrollView.
			GameObject view = Child(go, "ScrollView");
			view.AddComponent<UIPanel>();
			view.AddComponent<UIScrollView>();
		}

		static void Textures(GameObject go, params string[] paths)
		{
			// Each path goes through Child, so shared parents are reused; naming a path twice adds
			// a second UITexture to the same object.
			foreach (string path in paths)
			{
				Child(go, path).AddComponent<UITexture>();
			}
		}

		static void Labels(GameObject go, params string[] paths)
		{
			// As with Textures, a repeated path adds a second UILabel to one object.
			foreach (string path in paths)
			{
				Child(go, path).AddComponent<UILabel>();
			}
		}

		static void Children(GameObject go, params string[] paths)
		{
			foreach (string path in paths)
			{
				// Makes any missing objects along each path and adds no components.
				Child(go, path);
			}
		}

		/// <summary>The child at path under go, made (with its parents) when missing.</summary>
		static GameObject Child(GameObject go, string path)
		{
			// Walks one '/'-separated name at a time, with go moving down as the cursor. On a
			// fresh prefab, "AnimRoot/Timer/Base" makes three nested objects, and a later
			// "AnimRoot/Timer/Base/Gage" reuses them and adds only Gage.
			foreach (string name in path.Split('/'))
			{
				// Transform.Find with a single name looks only among the current object's direct
				// children.
				Transform found = go.transform.Find(name);
				if (found == null)
				{
					var child = new GameObject(name);
					child.transform.parent = go.transform;
					found = child.transform;
				}
				go = found.gameObject;
			}
			return go;
		}

		/// <summary>Sets a [SerializeField] field as the prefab file would.</summary>
		static void Field(object target, string name, object value)
		{
			// Finds only instance fields that are not public. A public or static field, or a wrong
			// name, gives null here and SetValue throws.
			target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}
	}

	/// <summary>
	/// The download prefab's animator controller: once the game sets "IsFinish", the finish state's
	/// clip plays for a second and sends EndEvent.
	/// </summary>
	public class AnimatorFinish : MonoBehaviour
	{
		/// <summary>
		/// -1 means IsFinish has not been seen yet; a time means EndEvent is due then;
		/// float.MaxValue means it has been sent.
		/// </summary>
		private float finishAt = -1f;

		private void Update()
		{
			// Checks the bool every frame until it turns true. If it is seen at Time.time 10.0,
			// finishAt becomes 11.0 and the first Update at or after 11.0 sends the event.
			if (finishAt < 0f && GetComponent<Animator>().GetBool("IsFinish"))
			{
				finishAt = Time.time + 1f;
			}
			else if (finishAt >= 0f && Time.time >= finishAt)
			{
				// Setting MaxValue first keeps both branches false from then on, so EndEvent goes
				// out once per instance.
				finishAt = float.MaxValue;
				// SendMessage reaches every component on this object, including the
				// VFAnimationController that Download adds.
				SendMessage(VFAnimationController.EndEventFunctionName);
			}
		}
	}
}
