/*
 * Builds the story-map event tab: a parent object with background, header and footer art, an
 * explanation button, and an item-possession panel whose button opens a count popup. Once the
 * parent GameObject exists, a coroutine on the scene controller lays out one thumbnail button per
 * entry in SessionManager.StoryMap.EventTab.EventList, three to a row inside a scroll view.
 * Tapping the thumbnail of the session's current open event runs an entry request and texture
 * downloads before changing scene. Other thumbnails open a detail popup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapEventPartBuildHelper
{
	private enum Depth
	{
		EventParent,
		Background,
		Button,
		TabLine,
		HeaderLetter,
		FooterLetter,
		EventExplanation,
		FileThumbNailViewBase,
		FileThumbNail,
		OpenFrame
	}

	/// <summary>
	/// Returns the builder without creating anything. The thumbnail scroll view is started only
	/// from AddSetting, so it is built under a parent GameObject that already exists.
	/// </summary>
	public static IVFGameObjectBuilder Create()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.Name = "EventParent";
		vFGameObjectBuilder.Children.Add(CreateBackgroundBuilder());
		vFGameObjectBuilder.Children.Add(CreateHeaderLetterBuilder());
		vFGameObjectBuilder.Children.Add(CreateFooterLetterBuilder());
		vFGameObjectBuilder.Children.Add(CreateEventExplanationBuilder());
		vFGameObjectBuilder.Children.Add(CreateItemPosessionPanelBuilder());
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameobject)
		{
			VFSceneManager.SceneController.StartCoroutine(StoryMapEventPartBuildHelper.CreateFileThumbNailScrollViewBuilder(gameobject));
		};
		return vFGameObjectBuilder;
	}

	private static IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Texture = new DlTexture("bg_event_common.png"),
			Position = new VFPosition(-0.1f, -133f, 0f)
		};
	}

	private static IVFGameObjectBuilder CreateItemPosessionPanelBuilder()
	{
		return new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.Foreground,
			Children = { CreateItemPosessionBackgroundBuilder() }
		};
	}

	private static IVFGameObjectBuilder CreateItemPosessionBackgroundBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Sprite = EventStorymapAtlas.BgStorymapEventAppealItemPossession,
			LocalPosition = new VFPosition(0f, -289f, 0f),
			Children = { CreateItemPosessionButtonBuilder() }
		};
	}

	private static IVFGameObjectBuilder CreateItemPosessionButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder
		{
			NameAndDepth = Depth.Button,
			SE = ResourceSE.SE_01,
			Sprite = StoryMapEventPartAtlas.ButtonStorymapEventAppealItemPossession
		};
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.OnClick += delegate
		{
			AppealItemCountPopupBuildHelper.Create();
		};
		return vFButtonBuilder;
	}

	private static VFGameObjectBuilder CreateHeaderLetterBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.HeaderLetter,
			Sprite = StoryMapEventPartAtlas.ObjectStorymapEventHeader,
			Position = new VFPosition(0f, 254f, 0f)
		};
	}

	private static VFGameObjectBuilder CreateFooterLetterBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.FooterLetter,
			Sprite = StoryMapEventPartAtlas.ObjectStorymapEventLowerMessage,
			Position = new VFPosition(0f, -312f, 0f)
		};
	}

	private static VFGameObjectBuilder CreateEventExplanationBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.EventExplanation;
		vFButtonBuilder.Sprite = StoryMapEventPartAtlas.ButtonStorymapEventWhatsEvent;
		vFButtonBuilder.Position = new VFPosition(174f, 252f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		vFButtonBuilder.OnClick += delegate
		{
			StoryMapEventExplainBuildHelper.Create();
		};
		return vFButtonBuilder;
	}

	/// <summary>
	/// Creates the scroll view under the given parent, then adds one thumbnail per event. Before
	/// every 21st item it yields a frame, so a long list is built over several frames.
	/// </summary>
	private static IEnumerator CreateFileThumbNailScrollViewBuilder(GameObject PanelRootObject)
	{
		// Set by the scroll view's AddSetting callback during builder.Create. The loop below uses
		// it as the parent of every thumbnail.
		GameObject ThumbNailBaseObject = null;
		VFScrollViewBuilder builder = new VFScrollViewBuilder
		{
			NameAndDepth = PanelDepth.ScrollView,
			LocalPosition = new VFPosition(0f, -6f, 0f),
			Width = VFSettingManager.Config.BaseWidth,
			Height = 443,
			Softness = new Vector2(4f, 12f),
			Offset = new Vector2(0f, -5f),
			DragEffect = UIScrollView.DragEffect.Momentum
		};
		builder.AddSetting += delegate(GameObject gameobject)
		{
			ThumbNailBaseObject = gameobject;
		};
		builder.Create(PanelRootObject);
		// index is 1-based, so index % 3 == 1 marks the first item of a row and index % 3 == 0
		// marks the last.
		int index = 1;
		int row = 0;
		int column = 0;
		foreach (StoryMapEventDto ThumbNailDto in SessionManager.StoryMap.EventTab.EventList)
		{
			if (index % 21 == 0)
			{
				yield return null;
			}
			IVFGameObjectBuilder scrollBackground = null;
			// Only the first item of each row carries a background strip. With 7 events, index 7
			// gives 7 - 7 = 0 < 3, a last row, while index 4 gives 3, not last. With 6 events,
			// index 4 gives 2, so the second row is last.
			if (index % 3 == 1)
			{
				bool isLastRow = SessionManager.StoryMap.EventTab.EventList.Count - index < 3;
				scrollBackground = StoryMapEventPartBuildHelper.CreateScrollBackground(isLastRow);
			}
			else
			{
				scrollBackground = null;
			}
			// Columns sit at x = -159, -0.5 and 158. Rows start at y = 140 and step down by 140,
			// so row 2 is at y = -140.
			VFPosition position = new VFPosition(column * 158.5f - 159f, row * -140f + 140f, 0f);
			CreateEventThumbNailBuilder(ThumbNailBaseObject, ThumbNailDto, position, scrollBackground);
			column++;
			if (index % 3 == 0)
			{
				row++;
				column = 0;
			}
			index++;
		}
		yield break;
	}

	/// <summary>
	/// Builds and creates one thumbnail button under ThumbNailBaseObject straight away. Its name is
	/// the FileThumbNail name with the file name appended.
	/// </summary>
	private static void CreateEventThumbNailBuilder(GameObject ThumbNailBaseObject, StoryMapEventDto ThumbNailDto, VFPosition position, IVFGameObjectBuilder scrollBackground)
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.FileThumbNail;
		vFButtonBuilder.Name += ThumbNailDto.ThumbNailFileName;
		vFButtonBuilder.LocalPosition = position;
		vFButtonBuilder.SE = ResourceSE.SE_01;
		if (!string.IsNullOrEmpty(ThumbNailDto.ThumbNailFileName))
		{
			vFButtonBuilder.Texture = new VFTexture("TransparencyBG.png");
			vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
			{
				string url = string.Format("{0}/{1}", SrcServer.EventInfo, ThumbNailDto.ThumbNailFileName);
				UITexture component = gameObject.GetComponent<UITexture>();
				VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImageWithSize(url, component, null));
			};
		}
		// Only a tap on an event that is both open and the session's current event goes through
		// entry and downloads. Every other case opens EventStorymapDetailPopup directly.
		vFButtonBuilder.OnClick += delegate
		{
			if (SessionManager.Event.IsEventOpen)
			{
				if (SessionManager.Event.EventId == ThumbNailDto.EventId)
				{
					// count is shared by every texture callback. The scene changes only after
					// callback has run once per entry in TextureList.
					int count = 0;
					System.Action callback = delegate
					{
						count++;
						if (count == SessionManager.Event.TextureList.Count)
						{
							SessionManager.Event.IsEventSceneDisplay = true;
							StorySnsPrefs.ResetPrefs();
							EvidenceBarPrefs.ResetPrefs();
							SessionManager.Story.SeasonId = SeasonId.Event;
							long eventLastUpdate = DownloadPrefs.GetEventLastUpdate();
							// An event last-update of 0, or one older than the session's
							// LastUpdate, goes through the InitDownload scene with EventMypage as
							// the next scene. Otherwise the detail popup opens.
							if (eventLastUpdate == 0L)
							{
								SessionManager.Download.NextSceneName = "EventMypage";
								Scene.InitDownload.Move();
							}
							else if (eventLastUpdate < SessionManager.Download.LastUpdate)
							{
								SessionManager.Download.NextSceneName = "EventMypage";
								Scene.InitDownload.Move();
							}
							else
							{
								EventStorymapDetailPopup.Create(ThumbNailDto.EventId);
							}
						}
					};
					SessionManager.Event.EntryExecuteFlag = false;
					new EventEntryDao(delegate(bool result)
					{
						// On success, needsDownload uses the same last-update test as the
						// callback. A texture counts at once if no download is needed or it is
						// already present. Otherwise it counts when its download finishes,
						// whatever the result.
						if (result)
						{
							long eventLastUpdate = DownloadPrefs.GetEventLastUpdate();
							bool needsDownload = false;
							if (eventLastUpdate == 0L || eventLastUpdate < SessionManager.Download.LastUpdate)
							{
								needsDownload = true;
							}
							foreach (IVFTexture texture in SessionManager.Event.TextureList)
							{
								if (needsDownload && !texture.IsExist)
								{
									new VFDownloadDao(texture, delegate(IVFResource resource, bool ret)
									{
										callback();
									}).Execute();
								}
								else
								{
									callback();
								}
							}
						}
						else
						{
							// A failed entry shows EventEntryPopup and never reaches the callback.
							new EventEntryPopup().Create();
						}
					}).Execute();
				}
				else
				{
					EventStorymapDetailPopup.Create(ThumbNailDto.EventId);
				}
			}
			else
			{
				EventStorymapDetailPopup.Create(ThumbNailDto.EventId);
			}
		};
		// An open event gets a now-open frame child, and the first thumbnail of a row also owns
		// that row's background.
		if (ThumbNailDto.IsOpen)
		{
			vFButtonBuilder.Children.Add(CreateOpenFrameBuilder(ThumbNailDto));
		}
		if (scrollBackground != null)
		{
			vFButtonBuilder.Children.Add(scrollBackground);
		}
		vFButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		vFButtonBuilder.AddSetting += delegate(GameObject childGameObject)
		{
			childGameObject.AddComponent<UIDragScrollView>();
		};
		vFButtonBuilder.Create(ThumbNailBaseObject);
	}

	private static IVFGameObjectBuilder CreateOpenFrameBuilder(StoryMapEventDto ThumbNailDto)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.OpenFrame,
			Sprite = StoryMapEventPartAtlas.ObjectStorymapEventNowOpen,
			Height = 133,
			Width = 158,
			HasBoxCollider = false
		};
	}

	/// <summary>
	/// Returns a sliced strip as wide as the display that forwards drags to the scroll view. A last
	/// row uses y offset 0 and height 133 instead of -7.5 and 139.
	/// </summary>
	private static IVFGameObjectBuilder CreateScrollBackground(bool isLastRow)
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.FileThumbNailViewBase;
		vFGameObjectBuilder.LocalPosition = new VFPosition(164f, -7.5f, 0f);
		vFGameObjectBuilder.SpriteType = UIBasicSprite.Type.Sliced;
		vFGameObjectBuilder.Height = 139;
		if (isLastRow)
		{
			vFGameObjectBuilder.LocalPosition = new VFPosition(164f, 0f, 0f);
			vFGameObjectBuilder.Height = 133;
		}
		vFGameObjectBuilder.Width = (int)ScreenUtil.DisplayWidth;
		vFGameObjectBuilder.AddSetting += delegate(GameObject gameobject)
		{
			gameobject.AddComponent<UIDragScrollView>();
		};
		return vFGameObjectBuilder;
	}
}
