/*
 * Builds a popup with the detail of one sequel event on the story map. Create records the event id
 * and the entry and playing flags, then runs a DAO and builds the panel tree only in its callback,
 * once DetailDto is set. The builder methods share static fields. The scroll view builder moves
 * the DrawPositionY cursor down through the optional story-read block and up to three reward
 * sections, then stores TotalScrollHeight. The scroll background's one-shot Update later reads
 * that value along with TopObjectY. The close button sets IsPopupMaskPanelDestroy, which the panel
 * polls to destroy itself; the flag is reset after destruction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using LANNEZO.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SequelEventStorymapDetailPopup
{
	/// <summary>
	/// Each member's declaration position gives the numeric value that the builders pass as
	/// NameAndDepth.
	/// </summary>
	private enum Depth
	{
		Mask,
		PopupBackground,
		Background,
		CloseButton,
		ScrollBackground,
		StoryReadBackground,
		RankIcon,
		GoEndStatusButton,
		StoryReadButton,
		ChapterNameLabel,
		RankCaption,
		TapIconCaption,
		GetOtokoFileCaption,
		EarlyClearRewardCaption,
		AllClearRewardCaption,
		OtokoFileIconLabel,
		OtokoFileIcon,
		VoiceIcon,
		StoryIcon,
		Rarity,
		FileNo,
	}

	private const int ScrollViewHeight = 491;
	private const int ScrollViewWidth = 400;
	/// <summary>
	/// Added to the absolute final DrawPositionY to get TotalScrollHeight, the height of the scroll
	/// background.
	/// </summary>
	private const int ScrollHeaderHeight = 300;

	/// <summary>
	/// Captured in the scroll background's AddSetting so that its Update can resize and move it
	/// later.
	/// </summary>
	private static GameObject ScrollBackgroundGameObject;

	/// <summary>
	/// Polled by the panel's IsDestroy and cleared by AfterDestroy, so a later popup starts with
	/// the flag false.
	/// </summary>
	public static bool IsPopupMaskPanelDestroy = false;

	/// <summary>
	/// Set once in CreateScrollViewBuilder and read by the scroll background's Update.
	/// </summary>
	private static int TotalScrollHeight;
	/// <summary>
	/// The y of the invisible top object (242), used with DrawPositionY to centre the scroll
	/// background.
	/// </summary>
	private static float TopObjectY;
	/// <summary>
	/// The running y cursor for the reward layout; it moves more negative as sections and icon rows
	/// are added.
	/// </summary>
	private static float DrawPositionY;

	/// <summary>
	/// Assigned in the DAO callback before any builder runs; most builders read it while the tree
	/// is built.
	/// </summary>
	private static SequelEventStorymapDetailDto DetailDto;
	private static bool IsTargetEventEntry;
	private static bool IsTargetPlaying;

	public static void Create(int sequelEventId,
							  bool isEntry,
							  bool isPlaying)
	{
		// Stored in the session so the rank popup's logo file name can use the event id later.
		SessionManager.StoryMap.CurrentSequelEventId = sequelEventId;
		IsTargetEventEntry = isEntry;
		IsTargetPlaying = isPlaying;

		// No panel exists until the DAO calls back; DetailDto is assigned first because building
		// reads it.
		new SequelEventStorymapDetailDao((SequelEventStorymapDetailDto resultList) => {
			DetailDto = resultList;
			CreatePanelBuilder().Create();
		}).Execute();
	}

	private static IVFPanelBuilder CreatePanelBuilder()
	{
		var builder = new VFPanelBuilder();

		// The panel closes once the close button has set the flag.
		builder.IsDestroy += () => IsPopupMaskPanelDestroy;
		builder.AfterDestroy += () => IsPopupMaskPanelDestroy = false;

		builder.NameAndDepth = PanelDepth.EventStorymapDetailPopup;

		// The mask is added before the popup background, giving the order mask, then popup.
		builder.Children.Add(CreateCommonMask());
		builder.Children.Add(CreatePopupBackgroundBuilder());

		return builder;
	}

	private static IVFGameObjectBuilder CreatePopupBackgroundBuilder()
	{
		return new VFGameObjectBuilder {
			Position      = new VFPosition(0, 0, 0),
			Sprite        = PopUpAtlas.BgPopupLarge,
			NameAndDepth  = Depth.PopupBackground,
			Children      = { CreateBackgroundBuilder(),
							  CreateCloseButton()
			},
			Animation     = new PopupAnimation(),
		};
	}

	private static IVFGameObjectBuilder CreateScrollBackground()
	{
		BoxCollider bc = null;

		// Height 100 is only an initial size; the first Update replaces it with TotalScrollHeight.
		var builder = new VFGameObjectBuilder() {
			Position      = new VFPosition(0, 0, 0),
			Width         = ScrollViewWidth,
			Height        = 100,
			SpriteType    = UIBasicSprite.Type.Sliced,
			NameAndDepth  = Depth.ScrollBackground,
			AddSetting = (GameObject gameObject) => {
				ScrollBackgroundGameObject = gameObject;
				bc = ScrollBackgroundGameObject.GetComponent<BoxCollider>();
			}
		};

		var updateFlag = true;
		// Runs its body only once, after the scroll view builder has fixed TotalScrollHeight, and
		// relies on AddSetting having already filled bc and ScrollBackgroundGameObject. Example
		// (playing, one list of 3 files): DrawPositionY is -273 and TotalScrollHeight is 573, so y
		// = -((273 - 242) / 2) - 20 = -35.5.
		builder.Update += () => {
			if(updateFlag) {
				bc.size 		= new Vector3(ScrollViewWidth, TotalScrollHeight, 0);
				UISprite sprite = ScrollBackgroundGameObject.GetComponent<UISprite>();
				sprite.height = TotalScrollHeight;

				ScrollBackgroundGameObject.transform.localPosition = new Vector3(0, 
                                                   								 -((Mathf.Abs(DrawPositionY) - Mathf.Abs(TopObjectY)) / 2)-20,
																	   			 0);
				updateFlag = false;
			}
		};

		return builder;
	}

	private static IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder {
			Position       = new VFPosition(0,0,0),
			Texture        = new VFTexture("TransparencyBG.png"),
			AddSetting = (GameObject gameObject) => {
				// The map image path joins SrcServer.EventInfo and the DTO file name;
				// TransparencyBG.png is the texture set at build time.
				var resourcePath = SrcServer.EventInfo + "/" + DetailDto.BgMapImageFileName;
				var sprite = gameObject.GetComponent<UITexture>();
				// Loads through a coroutine on the scene controller, so the image arrives after
				// the popup is already built.
				VFSceneManager.SceneController
					.StartCoroutine(ImageUtil.DrawWWWImageWithSize(resourcePath, sprite));
			},
			NameAndDepth  = Depth.Background,
			Children      = { CreateScrollViewBuilder()
			},
		};
		return builder;
	}

	private static VFGameObjectBuilder CreateCommonMask()
	{
		return new VFGameObjectBuilder {
			Sprite     = PopUpAtlas.CommonMaskBackground,
			NameAndDepth  = Depth.Mask,
			Position      = new VFPosition(0, 0, 0),
			Height        = ScreenUtil.MaskHeight,
			Width         = ScreenUtil.MaskWidth,
			SpriteType    = UIBasicSprite.Type.Sliced
		};
	}

	private static VFButtonBuilder CreateCloseButton()
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.CloseButton,
			Sprite      = PopUpAtlas.ButtonPopupClose,
			Position    = new VFPosition(5, -370, 0),
			SE = ResourceSE.SE_02,
			OnClick = () => IsPopupMaskPanelDestroy = true
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateScrollViewBuilder()
	{
		var builder = new VFScrollViewBuilder {
			NameAndDepth = PanelDepth.EventStorymapDetailPopupScrollView,
			Height = ScrollViewHeight,
			Width = ScrollViewWidth,
			DisableDragIfFits = true,
			DragEffect    = UIScrollView.DragEffect.Momentum,
			LocalPosition = new VFPosition(-2, -58, 0),
			MarginTop     = 10000,
			MarginBottom  = 10000,
			Children   = { CreateScrollBackground(),
						   CreateRankIconButton(),
						   CreateGoEndStatusButton(),
						   CreateRankCaption(),
						   CreateTopObject()
			}
		};

		// The tap-icon caption appears when the user has entered the event or is playing it.
		if(IsTargetEventEntry || IsTargetPlaying) {
			builder.Children.Add(CreateTapIconCaption());
		}

		if(IsTargetPlaying) {
			builder.Children.Add(CreateStoryReadBackground());
			builder.Children.Add(CreateStoryReadButton());
			builder.Children.Add(CreateChapterNameLabel());
			// When playing, the reward cursor starts at -80, below the story-read block; otherwise
			// it starts at 50.
			DrawPositionY = -80;
		} else {
			DrawPositionY = 50;
		}

		if(DetailDto != null) {
			if(DetailDto.OtokoFileDtolist != null) {
				// Each present list adds a caption at the cursor, then its icon rows, then a
				// 120-unit gap before the next section.
				builder.Children.Add(CreateGetOtokoFileCaption(new VFPosition(0f, DrawPositionY, 0f)));
				DrawIconList(builder, DetailDto.OtokoFileDtolist);
				DrawPositionY -= 120;
			}

			if(DetailDto.EarlyClearRewardOtokoFileList != null) {
				builder.Children.Add(CreateEarlyClearRewardCaption(new VFPosition(0f, DrawPositionY, 0f)));
				DrawIconList(builder, DetailDto.EarlyClearRewardOtokoFileList);
				DrawPositionY -= 120;
			}

			if(DetailDto.AllClearRewardOtokoFileList != null) {
				builder.Children.Add(CreateAllClearRewardCaption(new VFPosition(0f, DrawPositionY, 0f)));
				DrawIconList(builder, DetailDto.AllClearRewardOtokoFileList);
				DrawPositionY -= 120;
			}
		}

		// The cast truncates the cursor; a cursor ending at -273 gives 273 + 300 = 573.
		TotalScrollHeight = Mathf.Abs((int) DrawPositionY) + ScrollHeaderHeight;

		return builder;
	}

	/// <summary>
	/// Lays icons in rows of three at x -129, -1 and 127, 140 units per row, starting 73 below the
	/// caption. With 4 files the fourth starts a new row and the cursor stays on that row. With 3
	/// files the wrap subtracts 140 and the count check adds it back. With 0 files the cursor ends
	/// 67 above its start.
	/// </summary>
	private static void DrawIconList(VFScrollViewBuilder builder,
									 IList<OtokoFileDto> otokoFileDtolist)
	{
		int posCount = 0;
        float[] posX = new float[3] {
            -129f, -1f, 127f
        };
        int offset = 140;
		DrawPositionY -= 73;

		posCount = 0;
		foreach(var dto in otokoFileDtolist) {
			builder.Children.Add(CreateOtokoFileIconLabel(new VFPosition(posX[posCount], DrawPositionY, 0f), dto));
			posCount++;
			if(posCount >= 3) {
				posCount = 0;
				DrawPositionY -= offset;
			}
		}
		if(otokoFileDtolist.Count % 3 == 0) {
			DrawPositionY += offset;
		}
	}

	// Top
	private static VFButtonBuilder CreateRankIconButton()
	{
		// Tapping scales the button up, and it plays SE_01.
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.RankIcon,
			LocalPosition = new VFPosition(-97, 152, 0),
			SE          = ResourceSE.SE_01,
			AddSetting = (GameObject gameObject) => {
				ButtonUtility.PressedScaleUpEffect(gameObject);
			}
		};
		// Once any file is gained, the icon is a downloaded texture named after the lowercased
		// rank; otherwise it is the question sprite.
		if(DetailDto.OtokoFileCount > 0) {
			builder.Texture = new DlTexture("button_event_storymap_detail_icon_rank_" + DetailDto.Rank.ToLower() + ".png");
		} else {
			builder.Sprite = EventStorymapAtlas.ButtonEventStorymapDetailQuestion;
		}
		builder.OnClick += () => {
			if(DetailDto.OtokoFileCount > 0) {
				// Opens the achievement popup with a rank background, the file count, the rank
				// hurdle and a logo named after the current event id.
				EventStoryMapAchivementPopupBuildHelper.Create(new DlTexture("bg_event_achievement_result_" + DetailDto.Rank.ToLower() + ".png"),
															   DetailDto.OtokoFileCount,
															   DetailDto.RankHurdle,
															   "bg_event_end_status_popup_logo_" + SessionManager.StoryMap.CurrentSequelEventId + ".png");
			} else {
				// With no gained files, only the rank hurdle is shown.
				EventEndRankPopupBuildHelper.Create(DetailDto.RankHurdle);
			}
		};
		if(!IsTargetEventEntry) {
			// Without an event entry, the collider is removed, so the rank icon cannot be tapped.
			builder.HasBoxCollider = false;
		}

		return builder;
	}

	private static VFButtonBuilder CreateGoEndStatusButton()
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.GoEndStatusButton,
			AddSetting = (GameObject gameObject) => {
				ButtonUtility.PressedScaleUpEffect(gameObject);
			},
			LocalPosition = new VFPosition(84, 155, 0),
			Sprite      = EventStorymapAtlas.ButtonEventStorymapDetailGoEndStatus,
			SE          = ResourceSE.SE_01,
			OnClick     = () => {
				// Opens the end-status popup; it takes no data from this popup.
				SequelEventEndStatusPopupBuildHelper.Create();
			}
		};
		return builder;
	}

	// Center
	private static VFGameObjectBuilder CreateStoryReadBackground()
	{
		return new VFGameObjectBuilder {
			NameAndDepth  = Depth.StoryReadBackground,
            LocalPosition = new VFPosition(0, 8, 0),
			Sprite        = EventStorymapAtlas.BgEventStorymapDetailStoryRead,
		};
	}

	private static VFButtonBuilder CreateStoryReadButton()
	{
		// Set to true each time the button is built; IsEnabled re-reads it, so the button disables
		// whenever other code clears it.
		SessionManager.Download.IsBytesDownload = true;
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.StoryReadButton,
			LocalPosition = new VFPosition(0, -4, 0),
			Sprite      = EventStorymapAtlas.ButtonEventStorymapDetailStoryRead,
			SE          = ResourceSE.SE_01,
			AddSetting  = (GameObject gameObject) => {
				ButtonUtility.PressedScaleUpEffect(gameObject);
			},
			IsEnabled   = () => SessionManager.Download.IsBytesDownload,
			Disabled    = Color.white,
			OnClick     = () => {
							  // Sets the session to the sequel season and the shop tab choices,
							  // and resets the story SNS and evidence bar prefs. It then sets the
							  // sequel event id from the DTO before starting the story.
							  SessionManager.Story.SeasonId = SeasonId.Sequel;
							  SessionManager.Shop.IsEventMotedoTabSelect = true;
							  SessionManager.Shop.IsStaminaTabSelect = false;
							  SessionManager.Event.IsEventSceneDisplay = false;
							  StorySnsPrefs.ResetPrefs();
							  EvidenceBarPrefs.ResetPrefs();
              				  SessionManager.Story.SeasonId = SeasonId.Sequel;
							  SessionManager.Story.SequelEventId = DetailDto.CurrentEventId;
							  StoryManager.StartStory();
						   }
		};
		return builder;
	}

	private static VFLabelBuilder CreateChapterNameLabel()
	{
		return new VFLabelBuilder {
			NameAndDepth  = Depth.ChapterNameLabel,
			Message       = new VFMessage(DetailDto.CurrentStoryName),
			FontSize      = 15,
			Height        = 24,
			Width         = 360,
			FontColor     = Color.white,
			LocalPosition = new VFPosition(0, 39, 0),
			Alignment     = NGUIText.Alignment.Center,
			Overflow      = UILabel.Overflow.ClampContent
		};
	}

	private static VFGameObjectBuilder CreateRankCaption()
	{
		return new VFGameObjectBuilder {
			NameAndDepth  = Depth.RankCaption,
            LocalPosition = new VFPosition(-99, 223 , 0),
			Sprite        = EventStorymapAtlas.ObjectEventStorymapDetailTextRank
		};
	}

	private static VFGameObjectBuilder CreateTapIconCaption()
	{
		return new VFGameObjectBuilder {
			NameAndDepth  = Depth.TapIconCaption,
            LocalPosition = new VFPosition(-100, 89 , 0),
			Sprite        = EventStorymapAtlas.ObjectEventStorymapDetailTextTapIcon
		};
	}

	private static VFGameObjectBuilder CreateTopObject()
	{
		// A fully transparent white texture at y 242 that marks the top of the scrollable content.
		VFGameObjectBuilder builder = new VFGameObjectBuilder {
			NameAndDepth  = Depth.RankCaption,
			LocalPosition = new VFPosition(0, 242 , 0),
			Texture        = new VFTexture("whiteBG.png"),
			Alpha = 0.0f
		};
		// Recorded for the scroll background's centring calculation in its Update.
		TopObjectY = builder.LocalPosition.Y;
		return builder;
	}

	// Reward

	private static VFGameObjectBuilder CreateGetOtokoFileCaption(VFPosition position)
	{
		return new VFGameObjectBuilder {
			NameAndDepth  = Depth.GetOtokoFileCaption,
			LocalPosition = position,
			Sprite        = EventStorymapAtlas.ObjectEventStorymapDetailCaptionGetOtokofile,
			Height = 26,
			Width = 372,
			HasBoxCollider = false
		};
	}

	private static VFGameObjectBuilder CreateOtokoFileIconLabel(VFPosition position,
																 OtokoFileDto dto)
	{
		// A container placed at the grid position; its rarity label, number label and icon are
		// laid out relative to it.
		return new VFGameObjectBuilder {
			NameAndDepth  = Depth.OtokoFileIconLabel,
			LocalPosition = position,
			Children = { CreateOtokoFileRarityLabel(dto.Rarity),
						 CreateOtokoFileNoLabel(dto.FileNumber),
						 CreateOtokoFileIcon(position, dto)
			}
		};
	}

	private static VFButtonBuilder CreateOtokoFileIcon(VFPosition position, OtokoFileDto dto)
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.OtokoFileIcon,
			LocalPosition = new VFPosition(0f, 0f, 0f),
			Texture = dto.OtokoFileThumbnail,
			Width = 106,
			Height = 106,
			SE          = ResourceSE.SE_01,
			AddSetting  = (GameObject gameObject) => {
							ButtonUtility.PressedScaleUpEffect(gameObject);
						  }
		};

		// A voice badge is added when the file has a voice name, and a story badge when StoryId is
		// positive.
		if(!string.IsNullOrEmpty(dto.VoiceFileName)) {
			builder.Children.Add(CreateOtokoFileVoiceIcon());
		}
        if(dto.StoryId > 0)
        {
            builder.Children.Add(CreateOtokoFileStoryIcon());
        }

		builder.OnClick = () => {
							  // Gained files open the full file popup; ungained ones open the
							  // ungained-file popup with the same DTO.
							  if(dto.IsGained) {
								  OtokoFilePopupBuildHelper.Create(dto, null);
							  } else {
								  EventStorymapUnGainOtokoFilePopup.Create(dto);
							  }
						  };


		return builder;
	}

	private static VFGameObjectBuilder CreateOtokoFileVoiceIcon()
	{
		return new VFGameObjectBuilder {
			NameAndDepth  = Depth.VoiceIcon,
			LocalPosition = new VFPosition(12, -37, 0),
			Sprite        = EventStorymapAtlas.ObjectEventStorymapDetailIconVoice,
			HasBoxCollider  = false,
		};
	}

	private static VFGameObjectBuilder CreateOtokoFileStoryIcon()
	{
		return new VFGameObjectBuilder {
			NameAndDepth  = Depth.StoryIcon,
			LocalPosition = new VFPosition(37, -37, 0),
			Sprite        = EventStorymapAtlas.ObjectEventStorymapDetailIconStory,

			HasBoxCollider  = false,
		};
	}

	private static VFLabelBuilder CreateOtokoFileRarityLabel(int rarityCount)
	{
		// One star per rarity point, so 3 gives "★★★"; zero or a negative count gives an empty
		// label.
		var rarity = new StringBuilder();
		for(int i = 0; i < rarityCount; i++) {
			rarity.Append("★");
		}
		return new VFLabelBuilder {
			NameAndDepth  = Depth.OtokoFileIconLabel,
			Message       = new VFMessage(rarity.ToString()),
			FontSize      = 16,
			Height = 20,
			Width = 100,
			FontColor     = StringUtil.HexToColor("#d4870a"),
			LocalPosition = new VFPosition(-5, -74, 0),
			Alignment     = NGUIText.Alignment.Right,
			Overflow      = UILabel.Overflow.ClampContent
		};
	}

	private static VFLabelBuilder CreateOtokoFileNoLabel(int fileNo)
	{
		return new VFLabelBuilder {
			NameAndDepth  = Depth.OtokoFileIconLabel,
			Message       = new VFMessage("No." + fileNo.ToString("000")),
			FontSize      = 14,
			Height = 20,
			Width = 100,
			FontColor     = Color.black,
			LocalPosition = new VFPosition(-4, -60, 0),
			Alignment     = NGUIText.Alignment.Right,
			Overflow      = UILabel.Overflow.ClampContent
		};
	}

	private static VFGameObjectBuilder CreateEarlyClearRewardCaption(VFPosition position)
	{
		// Unlike the gained-file caption, this caption does not turn off its collider.
		return new VFGameObjectBuilder {
			NameAndDepth  = Depth.EarlyClearRewardCaption,
			LocalPosition = position,
			Sprite        = EventStorymapAtlas.ObjectEventStorymapDetailCaptionEarlyClearReward,
			Height = 26,
			Width = 372
		};
	}

	private static VFGameObjectBuilder CreateAllClearRewardCaption(VFPosition position)
	{
		return new VFGameObjectBuilder {
			NameAndDepth  = Depth.AllClearRewardCaption,
			LocalPosition = position,
			Sprite        = EventStorymapAtlas.ObjectEventStorymapDetailCaptionAllClearReward,
			Height = 26,
			Width = 372
		};
	}
}
