/*
 * Shows a popup announcing judge entry, after making sure its background and entry button images
 * are downloaded. SetPopupTextureList sets the static file names and TextureList from the current
 * judge id, and Create waits for every texture before building the panel. The panel holds a mask
 * plus a background carrying the image, an entry button and a close button. Closing flips a flag
 * that the panel's IsDestroy reads. The entry button registers the entry, waits for the session's
 * judge textures, then moves either to a data download or to the story.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class JudgeEntryPopup : IMyPagePopup
{
	public string AnnounceDeadline { get; set; }

	public List<IVFTexture> TextureList { get; set; }

	public static string BackgroundFileName { get; set; }

	public static string EntryButtonFileName { get; set; }

	/// <summary>
	/// Counts textures as they become ready, either at once when already present or when their
	/// download finishes. The panel is built only when the count reaches TextureList.Count. For
	/// example, with one texture present and one missing, the first call makes count 1 and the
	/// download's completion makes it 2, which builds the panel.
	/// </summary>
	public void Create(Action afterClosePopup = null)
	{
		int count = 0;
		Action callback = () =>
		{
			count++;
			if (count == TextureList.Count)
			{
                // Records the show time as a Unix time string and sets the backup attribute on the
                // persistent download directory before the panel appears.
                MyPagePrefs.ShowedJudgeEntryPopupDateAndTime = TimeUtil.GetUnixTime().ToString();
                NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
				CreatePanelBuilder(afterClosePopup).Create();
			}
		};
		if (TextureList != null)
		{
			foreach (IVFTexture texture in TextureList)
			{
				if (!texture.IsExist)
				{
					new VFDownloadDao(texture, (resorce, result) => callback(), null, false, false, 0).Execute();
					continue;
				}
				callback();
			}
		}
		else
		{
			// Without a texture list the panel is built at once, with no close callback and no
			// show time recorded.
			CreatePanelBuilder(null).Create();
		}
	}

	/// <summary>
	/// Must run before Create, since CreatePopupBackground and CreateEntryButton1 read these static
	/// names, which every instance shares.
	/// </summary>
	public void SetPopupTextureList()
	{
		BackgroundFileName = "bg_judge_" + SessionManager.Judge.JudgeId.ToString() + "_entry_popup.png";
		EntryButtonFileName = "button_judge_" + SessionManager.Judge.JudgeId.ToString() + "_entry_start.png";
		TextureList = new List<IVFTexture>();
		TextureList.Add(new VFTexture(BackgroundFileName, VFDownloadDirectory.Persistent, SrcServer.Judge));
		TextureList.Add(new VFTexture(EntryButtonFileName, VFDownloadDirectory.Persistent, SrcServer.Judge));
	}

	private IVFGameObjectBuilder CreatePanelBuilder(Action afterClosePopup = null)
	{
		bool isExist = true;
		// Closing only clears this captured flag; IsDestroy reads it to remove the panel.
		Action close = delegate()
		{
			isExist = false;
		};
		return new VFPanelBuilder(null)
		{
			NameAndDepth = PanelDepth.MyPagePopup,
			Children = 
			{
				CreateMask(),
				CreateBackground(close, afterClosePopup)
			},
			IsDestroy = () => !isExist
		};
	}

	private VFGameObjectBuilder CreateMask()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(VFPositionType.Center, null, 0f),
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth
		};
	}

	private VFGameObjectBuilder CreateBackground(Action close, Action afterClosePopup = null)
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = Depth.Background,
			LocalPosition = new VFPosition(0f, 16f, 0f),
			Sprite = PopUpAtlas.BgPopupLarge,
			Animation = new PopupAnimation(),
			Children = 
			{
				CreatePopupBackground(),
				CreateCloseButton(close, afterClosePopup)
			}
		};
	}

	private VFGameObjectBuilder CreatePopupBackground()
	{
		return new VFGameObjectBuilder(null)
		{
			NameAndDepth = Depth.PopupBackground,
			Position = new VFPosition(1f, 5f, 0f),
			Texture = new DlTexture(BackgroundFileName),
			Children = 
			{
				CreateEntryButton1(),
			}
		};
	}

	private VFButtonBuilder CreateEntryButton1()
	{
		VFButtonBuilder button = new VFButtonBuilder(null)
		{
			NameAndDepth = Depth.CheckButton,
			Texture = new DlTexture(EntryButtonFileName),
			Position = new VFPosition(1f, -257f, 0f),
			SE = ResourceSE.SE_01,
			OnClick = () =>
			{
				EntryExecute();
			}
		};
		button.AddSetting += (GameObject gameObject) => 
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return button;
	}

	private void EntryExecute()
	{
		// Like Create, counts ready textures, here from SessionManager.Judge.TextureList, and
		// continues once the count reaches the list's size.
		int count = 0;
		Action callback = () =>
		{
			count++;
			if (count >= SessionManager.Judge.TextureList.Count)
			{
				SessionManager.Judge.IsJudgeSceneDisplay = true;
				StorySnsPrefs.ResetPrefs();
				EvidenceBarPrefs.ResetPrefs();
				SessionManager.Story.SeasonId = SeasonId.Judge;
				long judgeLastUpdate = DownloadPrefs.GetJudgeLastUpdate();
				// A saved judge update time of zero, or one older than the session's LastUpdate,
				// sends the player through InitDownload with StartStory as the next scene;
				// otherwise the story starts directly. For example, a saved value of 100 against a
				// session value of 200 leads to the download scene.
				if (judgeLastUpdate == 0L)
				{
					SessionManager.Download.NextSceneName = Scene.Name.StartStory.ToString();
					Scene.InitDownload.Move();
					return;
				}
				if (judgeLastUpdate < SessionManager.Download.LastUpdate)
				{
					SessionManager.Download.NextSceneName = Scene.Name.StartStory.ToString();
					Scene.InitDownload.Move();
					return;
				}
			    StoryManager.StartStory();
			}
		};
		// The flag is set before the entry request, and the wait for textures starts only inside
		// the request's callback.
		SessionManager.Judge.EntryExecuteFlag = true;
		new JudgeEntryDao(delegate(bool result)
		{
			// With an empty list the loop below never calls the callback, so it is called once
			// here.
			if (SessionManager.Judge.TextureList.Count == 0)
			{
				callback();
			}
			foreach (IVFTexture texture in SessionManager.Judge.TextureList)
			{
				if (!texture.IsExist)
				{
					new VFDownloadDao(texture, (resorce, ret) => callback(), null, false, false, 0).Execute();
				}
				else
				{
					callback();
				}
			}
		}).Execute();
	}

	private VFButtonBuilder CreateCloseButton(Action close, Action afterClosePopup = null)
	{
		VFButtonBuilder button = new VFButtonBuilder(null)
		{
			NameAndDepth = Depth.CloseButton,
			Sprite = PopUpAtlas.ButtonPopupClose,
			LocalPosition = new VFPosition(5f, -367f, 0f),
			SE = ResourceSE.SE_02,
			OnClick = delegate()
			{
				// The caller's action runs before the popup is marked closed.
				if (afterClosePopup != null)
				{
					afterClosePopup();
				}
				close();
			}
		};
		button.AddSetting += (GameObject gameObject) =>
		{
			ButtonUtility.PressedScaleUpEffect(gameObject);
		};
		return button;
	}

	private enum Depth
	{
		Mask,
		Background,
		PopupBackground,
		Label,
		CheckButton,
		CloseButton
	}
}
