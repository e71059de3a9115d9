/*
 * Builds the love-part tab of the story map: a base panel holding a background with a help button,
 * a scroll view and an off-screen vertical scrollbar. After a short delay, a coroutine either lays
 * out one button per love episode type or, when SessionManager.StoryMap.EpisodeTypeId is already
 * set, goes straight to that type. Choosing a type downloads its missing textures, then opens the
 * summary or chapter view and sets IsDestroy, so the panel reports that it should be destroyed.
 * The static fields share the created scroll view and scrollbar objects between these builders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class StoryMapLovePartBuildHelper
{
	private enum Depth
	{
		Background,
		ComingSoon,
		WhatsLovePartButton,
		ItemBackground,
		ScrollbarPrefab
	}

	/// <summary>
	/// Read by the panel's IsDestroy predicate. It is set true when leaving for summary or chapter
	/// and reset to false by AfterDestroy, so a later build starts with it false.
	/// </summary>
	private static bool IsDestroy;

	/// <summary>
	/// The scroll view GameObject, captured by its AddSetting. Item buttons are created under it,
	/// and the scrollbar setup reads it.
	/// </summary>
	private static GameObject ScrollObject;

	private static GameObject ScrollbarPrefabObject;

	/// <summary>
	/// Also used as the scrollbar sprite height and as the content height above which scrolling
	/// stays on.
	/// </summary>
	private static int ScrollViewHeight = 491;

	private static int ScrollViewWidth = 440;

	/// <summary>
	/// Vertical step between item rows in the scrolling layout.
	/// </summary>
	private static int ItemHeight = 210;

	/// <summary>
	/// Clears the episode scroll object, then creates the panel only when
	/// StoryMapScene.SceneBasePanelGameObject is set. The builder is returned either way.
	/// </summary>
	public static IVFGameObjectBuilder Create()
	{
		IVFPanelBuilder panelBuilder = CreatePanel();
		StoryMapLovePartEpisodeScrollBuildHelper.EpisodeScrollObject = null;
		if (StoryMapScene.SceneBasePanelGameObject)
		{
			panelBuilder.Create(StoryMapScene.SceneBasePanelGameObject);
		}
		Debug.Log("SessionManager.StoryMap.EpisodeTypeId : " + SessionManager.StoryMap.EpisodeTypeId);
		return panelBuilder;
	}

	private static IVFPanelBuilder CreatePanel()
	{
		VFPanelBuilder vFPanelBuilder = new VFPanelBuilder();
		vFPanelBuilder.NameAndDepth = PanelDepth.Base;
		vFPanelBuilder.Children.Add(CreateBackgroundBuilder());
		vFPanelBuilder.IsDestroy += () => IsDestroy;
		vFPanelBuilder.AfterDestroy += delegate
		{
			IsDestroy = false;
		};
		VFSceneManager.SceneController.StartCoroutine(CreateChildrenItemCoroutine());
		return vFPanelBuilder;
	}

	private static IEnumerator CreateChildrenItemCoroutine()
	{
		// Waits 0.1 seconds before reading ScrollObject or the episode data, after Create has had
		// the chance to build the panel.
		yield return new WaitForSeconds(0.1f);
		// A positive EpisodeTypeId means a type was already chosen. It becomes the summary's
		// current type, and the matching entry goes straight to CheckTextureImage, skipping the
		// item grid.
		if (SessionManager.StoryMap.EpisodeTypeId > 0)
		{
			StoryMapLovePartSummaryBuildHelper.CurrentEpisodeTypeId = SessionManager.StoryMap.EpisodeTypeId;
			int dtoCount = SessionManager.StoryMap.LoveEpisodeTypeDtoList.Count;
			for (int i = 0; i < dtoCount; i++)
			{
				if (SessionManager.StoryMap.LoveEpisodeTypeDtoList[i].EpisodeTypeId != SessionManager.StoryMap.EpisodeTypeId)
				{
					continue;
				}
				StoryMapLoveEpisodeTypeDto dto = SessionManager.StoryMap.LoveEpisodeTypeDtoList[i];
				CheckTextureImage(dto);
			}
		}
		else
		{
			CreateChildrenItemBuilderList();
		}
	}

	private static VFGameObjectBuilder CreateBackgroundBuilder()
	{
		VFGameObjectBuilder vFGameObjectBuilder = new VFGameObjectBuilder();
		vFGameObjectBuilder.NameAndDepth = Depth.Background;
		vFGameObjectBuilder.Texture = new DlTexture("bg_storymap_love.png");
		vFGameObjectBuilder.Position = new VFPosition(0f, -21.5f, 0f);
		vFGameObjectBuilder.Children.Add(CreateWhatsLovePartButtonBuilder());
		vFGameObjectBuilder.Children.Add(CreateScrollViewBuilder());
		vFGameObjectBuilder.Children.Add(CreateScrollBarPrefabBuilder());
		// During the TL00 tutorial step, the tutorial overlay starts at its wait-for-popup step
		// and the recommendation detail opens at once.
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TL00)
		{
			StoryMapTutorialHelper.Create();
			StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TL00WaitWhatsLovePopup);
			DlTexture tex = new DlTexture("object_storymap_lovepart_recommend.png");
			StoryMapLovePartCharDetailBuildHelper.Create(tex);
		}
		return vFGameObjectBuilder;
	}

	private static VFGameObjectBuilder CreateWhatsLovePartButtonBuilder()
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.NameAndDepth = Depth.WhatsLovePartButton;
		vFButtonBuilder.Sprite = StoryMapAtlas.WhatsLovePartButton;
		vFButtonBuilder.LocalPosition = new VFPosition(154f, 273f, 0f);
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		vFButtonBuilder.OnClick += delegate
		{
			DlTexture tex = new DlTexture("object_storymap_lovepart_recommend.png");
			StoryMapLovePartCharDetailBuildHelper.Create(tex);
		};
		return vFButtonBuilder;
	}

	private static IVFGameObjectBuilder CreateScrollViewBuilder()
	{
		VFScrollViewBuilder vFScrollViewBuilder = new VFScrollViewBuilder();
		vFScrollViewBuilder.NameAndDepth = PanelDepth.ScrollView;
		vFScrollViewBuilder.Height = ScrollViewHeight;
		vFScrollViewBuilder.Width = ScrollViewWidth;
		vFScrollViewBuilder.DisableDragIfFits = true;
		vFScrollViewBuilder.LocalPosition = new VFPosition(-5f, -20f, 0f);
		vFScrollViewBuilder.AddSetting += delegate(GameObject gameObject)
		{
			ScrollObject = gameObject;
		};
		return vFScrollViewBuilder;
	}

	/// <summary>
	/// Creates each item button directly under ScrollObject. Scrolling stays enabled only when
	/// contentHeight exceeds ScrollViewHeight, and in that case the scrollbar moves on screen to
	/// (225, -20).
	/// </summary>
	private static IList<IVFGameObjectBuilder> CreateChildrenItemBuilderList()
	{
		List<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder>();
		int contentHeight = 0;
		// Up to five items use a fixed layout of three over two. contentHeight stays 0, so scrolling is
		// switched off.
		if (SessionManager.StoryMap.LoveEpisodeTypeDtoList.Count <= 5)
		{
			List<VFPosition> fixedPositions = new List<VFPosition>
			{
				new VFPosition(-140f, 0f, 0f),
				new VFPosition(5f, 0f, 0f),
				new VFPosition(150f, 0f, 0f),
				new VFPosition(-68f, -218f, 0f),
				new VFPosition(80f, -218f, 0f)
			};
			int count = SessionManager.StoryMap.LoveEpisodeTypeDtoList.Count;
			for (int i = 0; i < count; i++)
			{
				StoryMapLoveEpisodeTypeDto dto = SessionManager.StoryMap.LoveEpisodeTypeDtoList[i];
				IVFGameObjectBuilder builder = CreateItemBackgroundBuilder(dto, fixedPositions[i]);
				builder.Create(ScrollObject);
			}
		}
		else
		{
			// Three columns, with rows 210 apart going down. For example, itemIndex 4 falls in
			// column 1, row 1, at (5, -210).
			float[] columnX = new float[3] { -140f, 5f, 150f };
			int itemIndex = 0;
			foreach (StoryMapLoveEpisodeTypeDto dto in SessionManager.StoryMap.LoveEpisodeTypeDtoList)
			{
				int column = itemIndex % columnX.Length;
				int row = itemIndex / columnX.Length;
				float rowY = row * ItemHeight;
				IVFGameObjectBuilder builder = CreateItemBackgroundBuilder(dto, new VFPosition(columnX[column], 0f - rowY, 0f));
				builder.Create(ScrollObject);
				itemIndex++;
			}
			// Counts one row beyond the last full one. For example, 7 items give (7 / 3 + 1) * 210
			// = 630, which is above 491, so the scrollbar is shown.
			contentHeight = (itemIndex / columnX.Length + 1) * ItemHeight;
		}
		UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
		scrollView.ResetPosition();
		if (contentHeight > ScrollViewHeight)
		{
			UIScrollBar scrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
			scrollBar.transform.localPosition = new Vector3(225f, -20f);
		}
		else
		{
			scrollView.enabled = false;
		}
		return list;
	}

	/// <summary>
	/// Only released types get a click action, which starts CheckTextureImage. Unreleased types
	/// show their unreleased texture and have no click action.
	/// </summary>
	private static VFGameObjectBuilder CreateItemBackgroundBuilder(StoryMapLoveEpisodeTypeDto dto, VFPosition position)
	{
		VFButtonBuilder vFButtonBuilder = new VFButtonBuilder();
		vFButtonBuilder.LocalPosition = position;
		vFButtonBuilder.NameAndDepth = Depth.ItemBackground;
		vFButtonBuilder.HasBoxCollider = true;
		vFButtonBuilder.SE = ResourceSE.SE_01;
		vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		vFButtonBuilder.AddSetting += delegate(GameObject gameObject)
		{
			gameObject.AddComponent<UIDragScrollView>();
		};
		if (dto.ReleaseFlag)
		{
			vFButtonBuilder.Texture = dto.ReleasedFileName;
			vFButtonBuilder.OnClick += delegate
			{
				CheckTextureImage(dto);
			};
		}
		else
		{
			vFButtonBuilder.Texture = dto.UnreleasedFileName;
		}
		// In TL00, the tutorial's first arrow step receives this button's click handler for
		// episode type 2, as it stands after the release check.
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TL00 && dto.EpisodeTypeId == 2)
		{
			StoryMapTutorialHelper.SetOnClickAction(StoryMapTutorialHelper.TutorialMap.TL00Arrow1, vFButtonBuilder.OnClick);
		}
		return vFButtonBuilder;
	}

	/// <summary>
	/// Placed off screen at first. Its AddSetting stores the object, sets the sprite height to
	/// ScrollViewHeight and links the UIScrollBar to the scroll view. This reads ScrollObject,
	/// which relies on the scroll view coming before this child in CreateBackgroundBuilder.
	/// </summary>
	private static IVFGameObjectBuilder CreateScrollBarPrefabBuilder()
	{
		VFPrefabBuilder vFPrefabBuilder = new VFPrefabBuilder();
		LoadVerticalScrollbarPrefab prefab = new LoadVerticalScrollbarPrefab();
		vFPrefabBuilder.Prefab = prefab;
		vFPrefabBuilder.LocalPosition = ScreenUtil.OffscreenPosition;
		vFPrefabBuilder.NameAndDepth = Depth.ScrollbarPrefab;
		vFPrefabBuilder.AddSetting += delegate(GameObject gameObject)
		{
			ScrollbarPrefabObject = gameObject;
			UIScrollView scrollView = ScrollObject.GetComponent<UIScrollView>();
			UISprite sprite = ScrollbarPrefabObject.GetComponent<UISprite>();
			sprite.height = ScrollViewHeight;
			UIScrollBar scrollBar = ScrollbarPrefabObject.GetComponent<UIScrollBar>();
			scrollView.verticalScrollBar = scrollBar;
		};
		return vFPrefabBuilder;
	}

	/// <summary>
	/// Shows the loading indicator, then counts one callback per texture in this type's
	/// DlTextureImageList entry. Files already present count at once, and missing ones count after
	/// their download, whatever its result. When all are counted, the indicator hides and the view
	/// changes.
	/// </summary>
	private static void CheckTextureImage(StoryMapLoveEpisodeTypeDto dto)
	{
		int count = 0;
		VFLoadingIndicator.Show();
		Action callback = delegate
		{
			count++;
			if (count == dto.DlTextureImageList[dto.EpisodeTypeId].Count)
			{
				VFLoadingIndicator.Hide();
				// With a preselected type, NowPlace picks summary or chapter, with chapter using
				// the episode at LoveSummaryEpisodeIndex. EpisodeTypeId is then cleared, so the
				// next coroutine run builds the grid. A plain tap resets the index, opens the
				// summary and, for type 2 in TL00, advances the tutorial.
				if (SessionManager.StoryMap.EpisodeTypeId > 0)
				{
					if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Summary)
					{
						IsDestroy = true;
						StoryMapLovePartSummaryBuildHelper.Create(dto.EpisodeTypeId);
					}
					else if (SessionManager.StoryMap.NowPlace == StorymapNowPlace.Chapter)
					{
						IsDestroy = true;
						StoryMapLovePartChapterBuildHelper.Create(SessionManager.StoryMap.LoveEpisodeDtoData[SessionManager.StoryMap.LoveSummaryEpisodeIndex].EpisodeId);
					}
					SessionManager.StoryMap.EpisodeTypeId = 0;
				}
				else
				{
					SessionManager.StoryMap.LoveSummaryEpisodeIndex = 0;
					StoryMapLovePartSummaryBuildHelper.Create(dto.EpisodeTypeId);
					IsDestroy = true;
					if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TL00 && dto.EpisodeTypeId == 2)
					{
						StoryMapTutorialHelper.SetTutorialNumber(StoryMapTutorialHelper.TutorialMap.TL00MiniPopup1);
					}
				}
			}
		};
		foreach (IVFTexture texture in dto.DlTextureImageList[dto.EpisodeTypeId])
		{
			if (!texture.IsExist)
			{
				new VFDownloadDao(texture, delegate(IVFResource resource, bool result)
				{
					// Marks the persistent download directory through NoBackUpHelper after each
					// finished download.
					NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
					callback();
				}).Execute();
			}
			else
			{
				callback();
			}
		}
	}
}
