/*
 * Builds an event ranking screen with two tabs, a ranking list and a bonus list, each drawn into a
 * Control panel that is replaced when the tab changes. The Dao callback stores the fetched
 * EventRankingDto and picks the border to show, and Init then builds the ranking tab one frame
 * later. The inactive tab buttons change SessionManager.EventRanking.TabType, fetch fresh data and
 * create the matching panel, while the old panel's IsDestroy check removes it. Inside the ranking
 * tab a pulldown lists borders, and picking one refetches ranking data and rebuilds only the
 * scroll view under Parent. State shared across these callbacks lives in Dto, NowDisplayBorder,
 * Status, IsDestroy and the two my-file change flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LANNEZO.Core;

public class EventRankingScene : AbstractVFScene
{
	#region 定数
	/// <summary>
	/// Layout sizes in pixels: BonusMargin extends each bonus row's collider, BonusTopPos is the y
	/// of the first bonus row, and ItemHeight and ItemWidth size the pulldown list rows.
	/// </summary>
	private const float BonusHeight = 88f;
	private const float BonusMargin = 14f;
	private const float BonusTopPos = 82f;
	private const int ItemHeight = 48;
	private const int ItemWidth = 230;

	/// <summary>
	/// HighLightWidth is the width of each pulldown item button; UserFrameHeight plus MarginHeight
	/// (84) is the pitch between ranking rows.
	/// </summary>
	private const int HighLightWidth = 209;
	private const int UserFrameHeight = 77;
	private const int MarginHeight = 7;

	/// <summary>
	/// Height of a border strip; together with MarginHeight it adds 26 to the vertical offset for
	/// every border drawn between rows.
	/// </summary>
	private const int BorderImageHeight = 19;
	#endregion

	#region DTO
	/// <summary>
	/// Latest ranking data, replaced by each EventRankingDao callback and read by the header
	/// labels, the pulldown and the scroll view.
	/// </summary>
	private EventRankingDto Dto { get; set; }

	/// <summary>
	/// Set when a new my-file image is chosen; the header image consumes it in UpdateTexture and
	/// clears it.
	/// </summary>
	private bool IsMyFileChanged { get; set; }

	/// <summary>
	/// Same signal as IsMyFileChanged but consumed by the own-row image in the scroll view, so both
	/// images pick up the new texture independently of each other.
	/// </summary>
	private bool IsScrollMyFileChanged { get; set; }
	#endregion

	#region 画面遷移用フィールド
	/// <summary>
	/// Border whose ranking is on screen; its BorderBody labels the pulldown and its ScrollPosition
	/// decides where the scroll view starts.
	/// </summary>
	private EventRankingBorderDto NowDisplayBorder { get; set; }

	/// <summary>
	/// Pulldown state, starting at Closed; clicks set Opening or Closing, and the list's Update
	/// timer advances it to Opened or Closed.
	/// </summary>
	private PullDownStatus Status { get; set; }

	/// <summary>
	/// While true, the ranking scroll view's IsDestroy check removes it; item clicks raise it
	/// before refetching and lower it before building the replacement.
	/// </summary>
	private bool IsDestroy { get; set; }

	/// <summary>
	/// Control panel GameObject of whichever tab was created last; replacement scroll views are
	/// created under it.
	/// </summary>
	private GameObject Parent { get; set; }
	#endregion

	#region VFScene実装
	protected override IVFDao Dao
	{
		get
		{
			// A new Dao is made on each read. Its callback stores the data and picks the border
			// whose id equals DisplayBorderId, also writing that id to the session.
			return new EventRankingDao(dto =>
			{
				Dto = dto;
				foreach (var border in dto.BorderList)
				{
					if (border.BorderId == dto.DisplayBorderId)
					{
						SessionManager.EventRanking.BorderId = dto.DisplayBorderId;
						NowDisplayBorder = border;
					}
				}

				// When no border matched, the first border is shown, so BorderList must hold at
				// least one entry here.
				if (NowDisplayBorder == null)
				{
					NowDisplayBorder = dto.BorderList[0];
				}
			});
		}
	}

	public override IVFResourceBGM BGM
	{
		get { return ResourceBGM.BGM01; }
	}

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			// Header and footer come from shared helpers; the background panel holds the parts
			// common to both tabs.
			return new List<IVFPanelBuilder>
			{
				HeaderBuildHelper.CreateCommonHeaderPanel(),
				FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState),
				CreateBackgroundPanelBuilder()
			};
		}
	}
	#endregion

	public override void Init()
	{
		// Runs on the scene controller so the tab panel is built one frame later, through
		// CreateRankingTab.
		VFSceneManager.SceneController.StartCoroutine(CreateRankingTab());
	}

	#region Panel
	#region Background
	/// <summary>
	/// Parts common to both tabs: background, help button, own rank and score, own image, and both
	/// tab button pairs. The balloon is added only when IsWithinBonusRange is true.
	/// </summary>
	private IVFPanelBuilder CreateBackgroundPanelBuilder()
	{
		var builder = new VFPanelBuilder();
		builder.NameAndDepth = PanelDepth.Background;
		builder.Children.Add(CreateBackgroundBuilder());
		builder.Children.Add(CreateWhatsEventRankingButtonBuilder());
		builder.Children.Add(CreateRankingLabelBuilder());
		builder.Children.Add(CreateEventMotedoLabelBuilder());
		builder.Children.Add(CreateMyFileBuilder());
		builder.Children.Add(CreateRankingTabOnBuilder());
		builder.Children.Add(CreateRankingTabOffBuilder());
		builder.Children.Add(CreateRankingBonusTabOnBuilder());
		builder.Children.Add(CreateRankingBonusTabOffBuilder());
		if (Dto.IsWithinBonusRange)
		{
			builder.Children.Add(CreateWithinBonusRangeBuilder());
		}

		return builder;
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Background,
			Texture		 = new DlTexture("bg_event_ranking.png"),
		};
	}

	private IVFGameObjectBuilder CreateMyFileBuilder()
	{
		UITexture uiTexture = null;
		// The creation callback keeps the UITexture so Update can resize it.
		var builder = new VFButtonBuilder(gameObject => { uiTexture = gameObject.GetComponent<UITexture>(); });
		builder.NameAndDepth = Depth.MyFile;
		builder.Texture = Dto.MyFile;
		builder.SE = ResourceSE.SE_01;
		// An unset image starts at 90x90 and a set one at 106x106; Update below snaps the texture
		// to 106x106 once the callback has run and the height differs.
		if (!Dto.IsMyFileSet)
		{
			builder.Width = 90;
			builder.Height = 90;
		}
		else
		{
			builder.Width = 106;
			builder.Height = 106;
		}
		builder.LocalPosition = new VFPosition(-130f, 189f);
		// Choosing a thumbnail replaces Dto.MyFile and raises both change flags, so this button
		// and the scroll view row each swap in the new texture.
		builder.OnClick	+= () => MyFilePopupBuildHelper.Create(thumbNailName =>
		{
			Dto.MyFile = new DlTexture(thumbNailName);
			IsMyFileChanged = true;
			IsScrollMyFileChanged = true;
		});
		// Returns null while nothing has changed; after a change it clears only this image's flag
		// and returns the new texture once.
		builder.UpdateTexture	+= () =>
		{
			if (!IsMyFileChanged)
			{
				return null;
			}

			IsMyFileChanged = false;

			return Dto.MyFile;
		};
		// Reapplies 106x106 whenever the height has moved off it, and does nothing until the
		// UITexture has been captured.
		builder.Update += () =>
		{
			if (uiTexture == null)
			{
				return;
			}
			if (uiTexture.height == 106)
			{
				return;
			}
			uiTexture.height = 106;
			uiTexture.width = 106;
		};
		return builder;
	}

	private IVFGameObjectBuilder CreateWhatsEventRankingButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.WhatsRanking;
		builder.Sprite = EventRankingAtlas.ButtonEventRankingWhatsEventRanking;
		builder.Position = new VFPosition(197, 316);
		builder.SE		 = ResourceSE.SE_01;
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick  += () =>
		{
			WhatsEventRankingBuildHelper.Create();
		};

		return builder;
	}

	private IVFGameObjectBuilder CreateWithinBonusRangeBuilder()
	{
		// The bottom pivot makes position 297 refer to the balloon's lower edge.
		return new VFGameObjectBuilder(gameObject =>
		{
			var widget = gameObject.GetComponent<UIWidget>();
			widget.pivot = UIWidget.Pivot.Bottom;
		})
		{
			NameAndDepth		= Depth.WithinBonusRange,
			Texture				= EventRankingTexture.WithinBonusRange,
			Animation			= new EventRankingBalloonEffectAnimation(),
			Position			= new VFPosition(43f, 297f),
		};
	}

	private IVFGameObjectBuilder CreateRankingLabelBuilder()
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = Depth.MyRankingLabel;
		// A rank of 0 shows the NoRank message instead of a number.
		builder.Message		 = Dto.Rank == 0
			                ? (IVFMessage)Message.NoRank
			                : new VFMessage(Dto.Rank.ToString());
		builder.FontSize	 = 31;
		builder.Height		 = 31;
		builder.Width		 = 110;
		builder.LocalPosition   = new VFPosition(78f, 213f);
		builder.Alignment	 = NGUIText.Alignment.Center;
		builder.Overflow = UILabel.Overflow.ShrinkContent;

		return builder;
	}

	private IVFGameObjectBuilder CreateEventMotedoLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= Depth.MyEventMotedoLabel,
			Message			= new VFMessage(Dto.EventMotedo.ToString()),
			FontSize		= 20,
			Height			= 20,
			Width			= 80,
			LocalPosition	   = new VFPosition(159f, 167f),
			FontColor		= new Color(0.35f, 0.35f, 0.35f),
			Alignment		= NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
	}

	/// <summary>
	/// Active look of the ranking tab: full scale unless TabType is RankingBonus, where it shrinks
	/// to zero. Any other value, including an unset 0, counts as the ranking tab.
	/// </summary>
	private IVFGameObjectBuilder CreateRankingTabOnBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.RankingTabOn;
		builder.Sprite		 = EventRankingAtlas.ButtonEventRankingRankTabOn;
		builder.Position		= new VFPosition(-81f, 91.5f);
		builder.UpdateScale	 += () =>
		{
			if (SessionManager.EventRanking.TabType == (int) TabType.RankingBonus)
			{
				return Vector3.zero;
			}

			return Vector3.one;
		};

		return builder;
	}

	/// <summary>
	/// Inactive ranking tab button, visible only while the bonus tab is active; it starts at zero
	/// scale.
	/// </summary>
	private IVFGameObjectBuilder CreateRankingTabOffBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.RankingTabOff;
		builder.Sprite		 = EventRankingAtlas.ButtonEventRankingRankTabOff;
		builder.Position		= new VFPosition(-125f, 84f);
		builder.SE			 = ResourceSE.SE_01;
		builder.LocalScale	   = new Vector3(0f, 0f);
		builder.UpdateScale	 += () =>
		{
			if (SessionManager.EventRanking.TabType == (int) TabType.RankingBonus)
			{
				return Vector3.one;
			}

			return Vector3.zero;
		};
		builder.OnClick		+= () =>
		{
			// Clearing BorderId lets the server's DisplayBorderId choose the border again, and
			// changing TabType makes the bonus panel's IsDestroy check remove that panel.
			SessionManager.EventRanking.BorderId = 0;
			SessionManager.EventRanking.TabType = (int) TabType.EventRanking;
			// Refetches ranking data, reselects the displayed border by DisplayBorderId, then
			// builds a new ranking panel from the fresh Dto.
			new EventRankingDao(dto =>
			{
				Dto = dto;
				foreach (var border in dto.BorderList)
				{
					if (border.BorderId == dto.DisplayBorderId)
					{
						SessionManager.EventRanking.BorderId = dto.DisplayBorderId;
						NowDisplayBorder = border;
					}
				}

				CreateRankingTabPanelBuilder().Create();
			}).Execute();
		};

		return builder;
	}

	/// <summary>
	/// Active bonus tab, shown only while TabType is RankingBonus; it starts at zero scale.
	/// </summary>
	private IVFGameObjectBuilder CreateRankingBonusTabOnBuilder()
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.RankingBonusTabOn;
		builder.Sprite		 = EventRankingAtlas.ButtonEventRankingBonusTabOn;
		builder.Position		= new VFPosition(84f, 91.5f);
		builder.LocalScale	   = new Vector3(0f, 0f);
		builder.UpdateScale	 += () =>
		{
			if (SessionManager.EventRanking.TabType == (int) TabType.RankingBonus)
			{
				return Vector3.one;
			}

			return Vector3.zero;
		};

		return builder;
	}

	/// <summary>
	/// Inactive bonus tab, hidden while the bonus tab is active.
	/// </summary>
	private IVFGameObjectBuilder CreateRankingBonusTabOffBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.RankingBonusTabOff;
		builder.Sprite		 = EventRankingAtlas.ButtonEventRankingBonusTabOff;
		builder.Position		= new VFPosition(128f, 84f);
		builder.SE			 = ResourceSE.SE_01;
		builder.UpdateScale	 += () =>
		{
			if (SessionManager.EventRanking.TabType == (int) TabType.RankingBonus)
			{
				return Vector3.zero;
			}

			return Vector3.one;
		};
		builder.OnClick		+= () =>
		{
			// Switching TabType removes the ranking panel through its IsDestroy check; the bonus
			// data is fetched and its panel is built in the callback.
			SessionManager.EventRanking.TabType = (int) TabType.RankingBonus;
			new EventRankingBonusDao(dto =>
			{
				CreateRankingBonusTabPanelBuilder(dto).Create();
			}).Execute();
		};

		return builder;
	}
	#endregion

	/// <summary>
	/// Waits one frame before building the ranking tab panel.
	/// </summary>
	private IEnumerator CreateRankingTab()
	{
		yield return 0;
		CreateRankingTabPanelBuilder().Create();
	}

	#region RankingBonusTabPanel
	/// <summary>
	/// Bonus tab content at Control depth; IsDestroy removes it as soon as TabType leaves
	/// RankingBonus, and the creation callback points Parent at it.
	/// </summary>
	private IVFPanelBuilder CreateRankingBonusTabPanelBuilder(EventRankingBonusTabDto dto)
	{
		var builder = new VFPanelBuilder(gameObject => { Parent = gameObject; });
		builder.NameAndDepth = PanelDepth.Control;
		builder.IsDestroy += () => SessionManager.EventRanking.TabType != (int) TabType.RankingBonus;
		builder.Children.Add(CreateBorderCheckButtonBuilder());
		builder.Children.Add(CreateForegroundPanelBuilder());
		builder.Children.Add(CreateEventOpenTermLabelBuilder(dto.EventOpenTerm));
		builder.Children.Add(CreateBonusGiveDateLabelBuilder(dto.BonusGiveDate));
		builder.Children.Add(CreateBonusScrollViewBuilder(dto));
		// The effect plays once per session, because the flag is set as soon as the effect is
		// added.
		if (!SessionManager.EventRanking.IsHideDoutyna)
		{
			builder.Children.Add(CreateDoubtynaEffectBuilder());
			SessionManager.EventRanking.IsHideDoutyna = true;
		}

		return builder;
	}

	private IVFGameObjectBuilder CreateForegroundPanelBuilder()
	{
		return new VFPanelBuilder
		{
			NameAndDepth	= PanelDepth.Foreground,
			Position		= new VFPosition(0, -117),
			Children		=
			{
				CreateScrollViewFrameBuilder()
			}
		};
	}

	private IVFGameObjectBuilder CreateScrollViewFrameBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth	= RankingBonusDepth.Frame,
			Sprite			= EventRankingAtlas.BgEventRankingScrollArea,
			HasBoxCollider	= false,
		};
	}


	private IVFGameObjectBuilder CreateEventOpenTermLabelBuilder(string eventOpenTerm)
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= RankingBonusDepth.EventOpenTermLabel,
			Message			= new VFMessage("イベント開催期間：" + eventOpenTerm,
				"Event lasts until：" + eventOpenTerm),
			FontSize		= 13,
			Height			= 13,
			Width			= 400,
			LocalPosition	   = new VFPosition(0f, 44f),
			Alignment		= NGUIText.Alignment.Center,
			FontColor		= new Color(0.4f, 0.4f, 0.4f),
		};
	}

	private IVFGameObjectBuilder CreateBonusGiveDateLabelBuilder(string bonusGiveDate)
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= RankingBonusDepth.BonusGiveDateLabel,
			Message			= new VFMessage("特典付与日時：" + bonusGiveDate, "Bonus available: " + bonusGiveDate),
			FontSize		= 13,
			Height			= 13,
			Width			= 400,
			LocalPosition	   = new VFPosition(0, 28),
			Alignment		= NGUIText.Alignment.Center,
			FontColor		= new Color(0.35f, 0.35f, 0.35f),
		};
	}

	private IVFGameObjectBuilder CreateBorderCheckButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = RankingBonusDepth.BorderCheckButton;
		builder.Sprite		 = EventRankingAtlas.ButtonEventRankingCheckBonusBorder;
		builder.Position		= new VFPosition(0f, -289f);
		builder.SE			 = ResourceSE.SE_01;
		builder.AddSetting	+= ButtonUtility.PressedScaleUpEffect;
		builder.OnClick		+= () =>
		{
			BorderCheckPopupBuildHelper.Create();
		};
		// Disabled while rankings are being calculated; this reads the shared Dto, not the bonus
		// dto.
		builder.IsEnabled	+= () => !Dto.IsCalculating;

		return builder;
	}

	/// <summary>
	/// Bonus rows are spaced 102 apart starting at y = 82, and dummy strips at 129 and below the
	/// last row set the scrollable extent. With 3 bonuses the rows sit at 82, -20 and -122, and the
	/// lower strip at 82 - 102 * 2.5 = -173.
	/// </summary>
	private IVFGameObjectBuilder CreateBonusScrollViewBuilder(EventRankingBonusTabDto dto)
	{
		var builder = new VFScrollViewBuilder();
		builder.NameAndDepth			= PanelDepth.ScrollView;
		builder.Width					= 432;
		builder.Height					= 264;
		builder.Position				= new VFPosition(0f, -117f);
		builder.DisableDragIfFits		= true;
		// A null or empty list leaves an empty scroll view with no dummies.
		if (dto.BonusList == null || dto.BonusList.Count == 0)
		{
			return builder;
		}

		builder.Children.Add(CreateDummyBuilder(129f));

		for (int i = 0; i < dto.BonusList.Count; i++)
		{
			builder.Children.Add(CreateBonusBuilder(dto.BonusList[i], i));
		}

		builder.Children.Add(CreateDummyBuilder(BonusTopPos - 102f * (dto.BonusList.Count - 0.5f)));

		return builder;
	}

	/// <summary>
	/// Invisible 432x6 spacer that only stretches the scroll content bounds.
	/// </summary>
	private IVFGameObjectBuilder CreateDummyBuilder(float positionY)
	{
		return new VFGameObjectBuilder
		       {
			       NameAndDepth = RankingBonusDepth.Frame,
			       Width = 432,
			       Height = 6,
				   LocalPosition = new VFPosition(0, positionY),
		       };
	}

	private IVFGameObjectBuilder CreateBonusBuilder(EventRankingBonusDto dto, int sortNum)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = RankingBonusDepth.Frame;
		builder.Sprite = EventRankingAtlas.ObjectEventRankingBaseFrameBonus;
		builder.LocalPosition = new VFPosition(0, BonusTopPos - 102f * sortNum);
		// Moves the collider center down 7 and grows its height by 14, so the top edge stays put
		// and the bottom extends 14 into the gap before the next row.
		builder.AddSetting	+= (gameobject) =>
		{
			var collider = gameobject.GetComponent<BoxCollider>();
			collider.center += new Vector3(0, -7);
			collider.size += new Vector3(0, BonusMargin);
		};
		builder.Children.Add(CreateIconBuilder(dto.Icon));
		builder.Children.Add(CreateBodyLabelBuilder(dto.Body));
		builder.Children.Add(CreateBonusRankLabelBuilder(dto.RankMax));
		builder.Children.Add(CreateWithinLabelBuilder());

		return builder;
	}

	private IVFGameObjectBuilder CreateIconBuilder(IVFTexture icon)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = RankingBonusDepth.Icon;
		// A texture not yet present locally shows a transparent placeholder and starts a download
		// coroutine that draws into the same UITexture.
		if (icon.IsExist)
		{
			builder.Texture = icon;
		}
		else
		{
			builder.Texture = new VFTexture("TransparencyBG.png");
			builder.AddSetting += (gameObject) =>
			{
				var url = $"{SrcServer.OtokoFile}/{icon.FileName}";
				var texture = gameObject.GetComponent<UITexture>();
				VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, texture));
			};
		}
		builder.LocalPosition = new VFPosition(-66f, -1f);
		builder.HasBoxCollider		= false;
		// Width is fixed at 70 and height is derived from the aspect ratio (width over height): a
		// ratio of 2.0 gives 70x35, and 0.5 gives 70x140.
		builder.AddSetting += (gameobject) =>
		{
			var icontexture = gameobject.GetComponent<UITexture>();
			icontexture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
			icontexture.height	 = (int) (70 * (1 / icontexture.aspectRatio));
			icontexture.width = 70;
		};

		return builder;
	}

	private IVFGameObjectBuilder CreateBonusRankLabelBuilder(int rank)
	{
		var builder = new VFLabelBuilder();
		builder.NameAndDepth = RankingBonusDepth.RankLabel;
		// [b] is NGUI bold markup; the label grows freely with the number.
		builder.Message		 = new VFMessage("[b]" + rank);
		builder.FontSize	 = 23;
		builder.Height		 = 23;
		builder.FontColor	 = Color.white;
		builder.LocalPosition   = new VFPosition(-167f, -22f);
		builder.Alignment	 = NGUIText.Alignment.Center;
		builder.Overflow	 = UILabel.Overflow.ResizeFreely;
		// Shifts the label left by half of the builder's Width as it stands when the setting runs.
		builder.AddSetting += (gameObject) =>
		{
			gameObject.transform.localPosition += new Vector3(-builder.Width / 2f, 0);
		};

		return builder;
	}

	private IVFGameObjectBuilder CreateWithinLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= RankingBonusDepth.RankLabel,
			Message			= Message.Within,
			FontSize		= 16,
			Height			= 16,
			Width			= 34,
			FontColor		= Color.white,
			LocalPosition		= new VFPosition(-168f, 0f),
			Alignment		= NGUIText.Alignment.Center,
		};
	}

	private IVFGameObjectBuilder CreateBodyLabelBuilder(IVFMessage message)
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= RankingBonusDepth.BodyLabel,
			Message			= message,
			FontSize		= 16,
			Height			= ItemHeight,
			Width			= 240,
			LocalPosition	   = new VFPosition(75f, 0f),
			Alignment		= NGUIText.Alignment.Center,
		};
	}

	private IVFGameObjectBuilder CreateDoubtynaEffectBuilder()
	{
		return new VFPrefabBuilder()
		{
			NameAndDepth		= RankingBonusDepth.Doubtyna,
			Prefab				= new EventRankigDoubtynaEffectPrefab()
		};
	}
#endregion
	#endregion

	#region RankingTabPanel
	/// <summary>
	/// Reselects NowDisplayBorder from the session BorderId, then builds the ranking Control panel.
	/// While rankings are calculating it shows only the calculating image and the AnnounceDate
	/// text.
	/// </summary>
	private IVFPanelBuilder CreateRankingTabPanelBuilder()
	{
		foreach (var border in Dto.BorderList)
		{
			if (border.BorderId == SessionManager.EventRanking.BorderId)
			{
				NowDisplayBorder = border;
			}
		}

		var builder = new VFPanelBuilder(gameObject => { Parent = gameObject; });
		builder.NameAndDepth = PanelDepth.Control;

		if (!Dto.IsCalculating)
		{
			builder.Children.Add(CreatePullDownPanelBuilder());
			builder.Children.Add(CreateScrollViewBuilder());
			builder.Children.Add(CreateUpdateDateLabelBuilder());
		}
		else
		{
			builder.Children.Add(CreateCalculatingImageBuilder());
			builder.Children.Add(CreateCalculatingLabelBuilder());
		}

		// Removed as soon as TabType is no longer EventRanking.
		builder.IsDestroy += () => SessionManager.EventRanking.TabType != (int) TabType.EventRanking;

		return builder;
	}

	#region 集計中
	private IVFGameObjectBuilder CreateCalculatingImageBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth	= RankingDepth.CalculatingImage,
			Sprite			= EventRankingAtlas.ObjectEventRankingDoubtynaProcessing,
			Position		= new VFPosition(0, -100)
		};
	}

	private IVFGameObjectBuilder CreateCalculatingLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth = RankingDepth.CalculatingLabel,
			Position = new VFPosition(0, -225),
			Message = Dto.AnnounceDate,
			FontSize = 18,
			Width = 410,
			Height = UserFrameHeight,
			MaxLine = 4,
			Alignment = NGUIText.Alignment.Center,
			FontColor = "#8294a3".HexToColor()
		};
	}
	#endregion

	#region PullDownPanel
	private IVFPanelBuilder CreatePullDownPanelBuilder()
	{
		return new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.Foreground,
			Children =
			{
				CreateSortPullDownBuilder()
			}
		};
	}

	/// <summary>
	/// Pulldown button: each click flips Status, and opening with no list present creates the list
	/// and a screen mask as its children.
	/// </summary>
	private IVFGameObjectBuilder CreateSortPullDownBuilder()
	{
		GameObject parent = null;

		var builder = new VFButtonBuilder(gameObject => { parent = gameObject; });
		builder.NameAndDepth = RankingDepth.PullDown;
		builder.Sprite = EventRankingAtlas.ButtonEventRankingPulldownBase;
		builder.SpriteType = UIBasicSprite.Type.Sliced;
		builder.Width = 230;
		builder.LocalPosition = new VFPosition(-90f, 31);
		builder.SE = ResourceSE.SE_01;
		builder.Children.Add(CreateCurrentSelectedSortTypeLabelBuilder());
		builder.OnClick += () =>
		{
			// Clicking while closed or closing starts opening, and clicking while opening or
			// opened starts closing, so a click during the animation reverses its direction.
			switch (Status)
			{
				case PullDownStatus.Closed:
				case PullDownStatus.Closing:
					Status = PullDownStatus.Opening;
					break;
				case PullDownStatus.Opening:
				case PullDownStatus.Opened:
					Status = PullDownStatus.Closing;
					break;
			}

			// A child count of 1 means only the label is present. While an earlier list still
			// exists because closing has not finished, it is reused rather than created again.
			if (Status == PullDownStatus.Opening && parent.transform.childCount == 1)
			{
				CreateListBaseBuildHelper().Create(parent);
				CreateMaskButtonBuilder().Create(parent);
			}
		};

		return builder;
	}

	private IVFGameObjectBuilder CreateCurrentSelectedSortTypeLabelBuilder()
	{
		var builder					= new VFLabelBuilder();
		builder.NameAndDepth		= RankingDepth.PullDownLabel;
		builder.LocalPosition		   = new VFPosition(-12.2f, 1f);
		builder.Message				= NowDisplayBorder.BorderBody;
		builder.FontSize			= 17;
		builder.FontColor			= Color.white;
		builder.Width				= 185;
		builder.Height				= 17;
		builder.Alignment			= NGUIText.Alignment.Left;
		builder.MaxLine				= 1;
		// Returns null to keep the current text, except while Closing, when it refreshes to the
		// chosen border's BorderBody.
		builder.UpdateText			+= () =>
		{
			return Status != PullDownStatus.Closing
				? null
				: NowDisplayBorder.BorderBody;
		};

		return builder;
	}

	/// <summary>
	/// Invisible button covering the body area; a tap outside the items closes the pulldown, and
	/// the button removes itself as soon as Status is Closing.
	/// </summary>
	private IVFGameObjectBuilder CreateMaskButtonBuilder()
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = RankingDepth.MaskButton;
		builder.Width = (int) ScreenUtil.DisplayWidth;
		builder.Height = (int) ScreenUtil.BodyAreaHeight;
		builder.Position = ScreenUtil.BodyAreaPosition;
		builder.OnClick += () => { Status = PullDownStatus.Closing; };
		builder.IsDestroy += () => Status == PullDownStatus.Closing;

		return builder;
	}

	private IVFGameObjectBuilder CreateUpdateDateLabelBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= RankingDepth.UpdateDate,
			LocalPosition	     = new VFPosition(123, 28),
			Message			= Dto.UpdateDate,
			FontSize		= 12,
			Width			= 150,
			Height			= 24,
			Alignment		= NGUIText.Alignment.Right,
			FontColor		= new Color(0.35f, 0.35f, 0.35f),
		};
	}

	/// <summary>
	/// Dropdown list sized to the border count. It opens and closes by scaling its height over 0.1
	/// seconds and removes itself once closed.
	/// </summary>
	private IVFGameObjectBuilder CreateListBaseBuildHelper()
	{
		float progress = 0f;

		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = RankingDepth.PullDownList;
		builder.Texture		 = EventRankingTexture.PulldownList;
		builder.Width		 = ItemWidth;
		// With 5 borders this gives 48 * 3 + 95 = 239.
		builder.Height		 = ItemHeight * (Dto.BorderList.Count - 2) + 95; // 先頭と末尾部分はすこし上下にはみ出るようにする
		builder.LocalPosition   = new VFPosition(0, -18);
		builder.LocalScale	 = new Vector3(1f, 0f);
		if (Dto.BorderList != null)
		{
			for (int i = 0; i < Dto.BorderList.Count; i++)
			{
				builder.Children.Add(CreateItemButtonBuilder(Dto.BorderList[i], i == Dto.BorderList.Count - 1));
			}
		}

		builder.AddSetting			+= (gameobject) =>
		{
			var sprite			= gameobject.GetComponent<UITexture>();
			sprite.type			= UIBasicSprite.Type.Sliced;
			// Sliced with 15-pixel top and bottom borders and a top pivot, so shrinking the y
			// scale pulls the list up toward the button.
			sprite.border		= new Vector4(0, 15, 0, 15);
			sprite.pivot	= UIWidget.Pivot.Top;
		};
		// progress counts seconds from 0 to 0.1: Opening adds frame time until 0.1 and then sets
		// Opened, and Closing subtracts until 0 and then sets Closed.
		builder.Update				+= () =>
		{
			switch (Status)
			{
				case PullDownStatus.Closed:
					break;

				case PullDownStatus.Closing:
					progress -= Time.deltaTime;
					if (progress <= 0f)
					{
						progress = 0f;
						Status = PullDownStatus.Closed;
					}
					break;

				case PullDownStatus.Opened:
					break;

				case PullDownStatus.Opening:
					progress += Time.deltaTime;
					if (progress >= 0.1f)
					{
						progress = 0.1f;
						Status = PullDownStatus.Opened;
					}
					break;

				default:
					break;
			}
		};

		// After 0.05 seconds of opening, the y scale and the alpha are both 0.5.
		builder.UpdateScale		+= () => new Vector3(1f, progress / 0.1f);
		builder.UpdateAlpha		+= () => progress >= 0.1f
			                  ? 1f
			                  : progress / 0.1f;
		builder.IsDestroy			+= () => Status == PullDownStatus.Closed;

		return builder;
	}

	private IVFGameObjectBuilder CreateItemButtonBuilder(EventRankingBorderDto dto, bool isLastItem)
	{
		var builder = new VFButtonBuilder();
		builder.NameAndDepth = RankingDepth.PullDownHighLight;
		builder.SE			 = ResourceSE.SE_01;
		// Unselectable borders get a faded mask sprite and are always disabled; the current border
		// gets the highlight texture, and the others a transparent one.
		if (!dto.IsSelectable)
		{
			builder.Sprite = PopUpAtlas.CommonMaskBackground;
			builder.Disabled = new Color(1f, 1f, 1f, 0.2f);
			builder.SpriteType = UIBasicSprite.Type.Sliced;
		}
		else if (dto.BorderId == NowDisplayBorder.BorderId)
		{
			builder.Texture = EventRankingTexture.PulldownHighLight;
		}
		else
		{
			builder.Texture = EventRankingTexture.Transparent;
		}

		builder.Width		 = HighLightWidth;
		builder.Height		 = 34;
		builder.Pressed		 = Color.white;
		if (!dto.IsSelectable)
		{
			builder.IsEnabled += () => false;
		}

		// Row y is -48 * (SortNumber + 1) + 24 plus a small offset per position: SortNumber 0
		// gives -25, 2 gives -117, and the last of 5 (SortNumber 4) gives -209.
		if (dto.SortNumber == 0)
		{
			builder.LocalPosition = new VFPosition(-2, -ItemHeight * (dto.SortNumber + 1) + ItemHeight / 2 - 1); // 先頭
		}
		else if (dto.SortNumber == Dto.BorderList.Count - 1)
		{
			builder.LocalPosition = new VFPosition(-2, -ItemHeight * (dto.SortNumber + 1) + ItemHeight / 2 + 7); // 末尾
		}
		else
		{
			builder.LocalPosition = new VFPosition(-2, -ItemHeight * (dto.SortNumber + 1) + ItemHeight / 2 + 3);
		}

		builder.AddSetting	 += gameobject =>
		{
			var sprite		 = gameobject.GetComponent<UITexture>();
			if (sprite != null)
			{
				sprite.type	 = UIBasicSprite.Type.Sliced;
				sprite.border= new Vector4(2, 2, 2, 2);
			}
		};
		// Closes the pulldown, stores the choice and raises IsDestroy so the current scroll view
		// is removed, then refetches; the callback lowers IsDestroy and builds a new scroll view
		// under Parent.
		builder.OnClick		+= () =>
		{
			NowDisplayBorder = dto;
			Status = PullDownStatus.Closing;
			SessionManager.EventRanking.BorderId = dto.BorderId;
			IsDestroy = true;
			new EventRankingDao(ranking =>
			{
				Dto = ranking;
				foreach (var border in ranking.BorderList)
				{
					if (border.BorderId == ranking.DisplayBorderId)
					{
						SessionManager.EventRanking.BorderId = ranking.DisplayBorderId;
						NowDisplayBorder = border;
					}
				}
				IsDestroy = false;
				CreateScrollViewBuilder().Create(Parent);
			}).Execute();
		};
		builder.Children.Add(CreateItemLabelBuilder(dto.BorderBody));
		// The last item has no separator line.
		if (!isLastItem)
		{
			builder.Children.Add(CreatePullDownLineBuilder());
		}

		return builder;
	}

	private IVFGameObjectBuilder CreateItemLabelBuilder(IVFMessage text)
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= RankingDepth.ItemLabel,
			Message			= text,
			FontSize		= 16,
			Height			= 16,
			Width			= 200,
			Alignment		= NGUIText.Alignment.Left,
		};
	}

	private IVFGameObjectBuilder CreatePullDownLineBuilder()
	{
		return new VFGameObjectBuilder
		       {
			       NameAndDepth			= RankingDepth.PullDownLine,
			       Texture				= EventRankingTexture.PulldownLine,
			       LocalPosition			= new VFPosition(0, -ItemHeight / 2 + 2),
			       HasBoxCollider			= false
		       };
	}
	#endregion

	#region ScrollViewPanel
	/// <summary>
	/// Ranking rows in a 430x320 scroll view. positionY is the y of row 0 before offsets; row i
	/// sits at positionY - 84 * i, and each border drawn lowers every following row by 26.
	/// </summary>
	private IVFGameObjectBuilder CreateScrollViewBuilder()
	{
		var builder = new VFScrollViewBuilder();
		builder.NameAndDepth			= PanelDepth.ScrollView;
		builder.Width					= 430;
		builder.Height					= 320;
		builder.Position				= new VFPosition(0, -155f);
		builder.IsDestroy				+= () => IsDestroy;

		// With no rows, an empty scroll view is returned.
		if (Dto.UserRankList == null || Dto.UserRankList.Count <= 0)
		{
			return builder;
		}

		float positionY = 0f;
		// Mine: take the last IsMyRank index and add 26 for each border in the whole list. With
		// one border and own index 4, positionY = 26 + 4 * 84 = 362, and after the border row 4
		// lands at 362 - 26 - 336 = 0.
		if (NowDisplayBorder.ScrollPosition == BorderPositionType.Mine)
		{
			int index = 0;
			for (int i = 0; i < Dto.UserRankList.Count; i++)
			{
				if (Dto.UserRankList[i].IsMyRank) {index = i;}
				if (Dto.UserRankList[i].PrevBorder != 0) {positionY += BorderImageHeight + MarginHeight;}
			}

			// An own row at index 0 or 1 starts at the top instead: (320 - 84) / 2 = 118, which
			// puts row 0 at the upper edge.
			if (index == 0 || index == 1)
			{
				 positionY = (builder.Height - (UserFrameHeight + MarginHeight)) / 2f;
			}
			else
			{
				positionY = positionY + index * (UserFrameHeight + MarginHeight);
			}
		}
		else if (NowDisplayBorder.ScrollPosition == BorderPositionType.Top)
		{
			// Top: 118 puts the first row's frame at the top edge of the view.
			positionY = (builder.Height - (UserFrameHeight + MarginHeight)) / 2f;
		}
		else
		{
			// Otherwise the view scrolls to the last row that has a border before it; index 3
			// gives positionY = 252.
			int index = 0;
			for (int i = 0; i < Dto.UserRankList.Count; i++)
			{
				if (Dto.UserRankList[i].PrevBorder != 0) { index = i; } // 表示中のボーダーを探す
			}
			positionY += index * (UserFrameHeight + MarginHeight);

			if (positionY == 0)
			{
				positionY = (builder.Height - (UserFrameHeight + MarginHeight)) / 2f; // ボーダーが表示中のものより上にしかなかったときのもの
			}
		}

		// Each border goes halfway between row i-1 and row i, lowered by a further 13, and is
		// added before the row that carries PrevBorder.
		for (int i = 0; i < Dto.UserRankList.Count; i++)
		{
			if (Dto.UserRankList[i].PrevBorder != 0)
			{
				builder.Children.Add(CreateBorderBuilder(positionY - (i - 0.5f) * (UserFrameHeight + MarginHeight) - (BorderImageHeight + MarginHeight) / 2f)); // 次のBGとの差分だけ下げる
				positionY -= BorderImageHeight + MarginHeight;
			}

			builder.Children.Add(CreateRankFrameBuilder(Dto.UserRankList[i], positionY - i * (UserFrameHeight + MarginHeight))); // ユーザーごとのランキング枠を配置
		}

		return builder;
	}

	private IVFGameObjectBuilder CreateRankFrameBuilder(EventRankingUserDto dto, float positionY)
	{
		var builder = new VFGameObjectBuilder();
		builder.NameAndDepth = RankingDepth.UserFrame;
		builder.Texture = EventRankingTexture.UserFrame;
		builder.Width		 = 429;
		builder.Height		 = UserFrameHeight;
		builder.LocalPosition   = new VFPosition(0, positionY);
		// Sliced with 7-pixel borders; the collider's center drops 3.5 and its height grows by 7,
		// so it reaches down over the margin below the row.
		builder.AddSetting	 += gameobject =>
		{
			var sprite			= gameobject.GetComponent<UITexture>();
			sprite.type	= UIBasicSprite.Type.Sliced;
			sprite.border		   = new Vector4(MarginHeight, MarginHeight, MarginHeight, MarginHeight);
			var boxCollider		= gameobject.GetComponent<BoxCollider>();
			boxCollider.center	   += new Vector3(0, -(MarginHeight / 2f));
			boxCollider.size	   += new Vector3(0, MarginHeight);
		};
		// The own row gets a tappable image plus a highlight frame and markers; other rows get a
		// plain image.
		if (dto.IsMyRank)
		{
			builder.Children.Add(CreateRankSelfMyFileBuilder(dto.MyFile));
			builder.Children.Add(CreateMyRankBuilder());
			builder.Children.Add(CreateMyRankTapBuilder());
			builder.Children.Add(CreateMyRankLetterBuilder());
		}
		else
		{
			builder.Children.Add(SetRankMyFileInfo(new VFGameObjectBuilder(), dto.MyFile));
		}

		builder.Children.Add(CreateUserNameLabelBuilder(dto.UserName));
		builder.Children.Add(CreateEventMotedoBuilder());
		builder.Children.Add(CreateEventMotedoScoreBuilder(dto.EventMotedoScore));
		// Ranks 1 to 3 get their own medal; all other ranks, including 0, get the generic medal
		// plus a number label.
		if (dto.Rank == 1)
		{
			builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.IconEventRankingMedalRank1));
		}
		else if (dto.Rank == 2)
		{
			builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.IconEventRankingMedalRank2));
		}
		else if (dto.Rank == 3)
		{
			builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.IconEventRankingMedalRank3));
		}
		else
		{
			builder.Children.Add(CreateRankImageBuilder(EventRankingAtlas.IconEventRankingMedalRankRank));
			builder.Children.Add(CreateRankLabelBuilder(dto.Rank));
		}

		return builder;
	}

	private IVFGameObjectBuilder CreateUserNameLabelBuilder(IVFMessage text)
	{
		return new VFLabelBuilder
		{
		    NameAndDepth	= RankingDepth.UserNameLabel,
		    Message			= text,
		    FontSize			= 16,
			Height			= 16,
			Width			= 200,
			LocalPosition		= new VFPosition(-30f, 13f),
			Alignment		= NGUIText.Alignment.Left,
		};
	}

	private IVFGameObjectBuilder CreateRankLabelBuilder(int rank)
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= RankingDepth.RankLabel,
			Message			= new VFMessage(rank.ToString()),
			FontSize		= 32,
			Height			= 32,
			Width			= 150,
			FontColor		= new Color(0.9f, 0.9f, 0.9f),
			LocalPosition		= new VFPosition(125f, -10f),
			Alignment		= NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
	}

	private IVFGameObjectBuilder CreateEventMotedoBuilder()
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= RankingDepth.UserMotedoLabel,
			Message			= Message.EventMotedo,
			FontSize		= 16,
			Height			= 16,
			Width			= 150,
			FontColor		= SiteSettings.SiteColorMain,
			LocalPosition		= new VFPosition(-55f, -10f),
			Alignment		= NGUIText.Alignment.Left
		};
	}

	private IVFGameObjectBuilder CreateEventMotedoScoreBuilder(int score)
	{
		return new VFLabelBuilder
		{
			NameAndDepth	= RankingDepth.UserMotedoLabel,
			Message			= new VFMessage(score.ToString()),
			FontSize		= 22,
			Height			= 22,
			Width			= 180,
			FontColor		= SiteSettings.SiteColorMain,
			LocalPosition		= new VFPosition(95f, -10f),
			Alignment		= NGUIText.Alignment.Left
		};
	}

	private IVFGameObjectBuilder CreateMyRankBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth	= RankingDepth.MyRank,
			Sprite			= EventRankingAtlas.ObjectEventRankingPlayerSelectedFrame,
			SpriteType		= UIBasicSprite.Type.Sliced,
			Width	 		= 429,
			Height			= UserFrameHeight,
			HasBoxCollider  = false,
		};
	}

	private IVFGameObjectBuilder CreateMyRankTapBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth	= RankingDepth.MyRank,
			Sprite			= EventRankingAtlas.ObjectOtokoOnnaZukanRankingTap,
			HasBoxCollider  = false,
			LocalPosition		= new VFPosition(-151.5f, -21.5f),
		};
	}

	private IVFGameObjectBuilder CreateMyRankLetterBuilder()
	{
		return new VFGameObjectBuilder
			   {
				   NameAndDepth	= RankingDepth.MyRank,
				   Sprite			= EventRankingAtlas.ObjectOtokoOnnaZukanRankingMyfile,
				   HasBoxCollider  = false,
				   LocalPosition		= new VFPosition(-186.5f, 25.5f),
			   };
	}

	private IVFGameObjectBuilder CreateBorderBuilder(float positionY)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = RankingDepth.Border,
			Sprite = EventRankingAtlas.ObjectEventRankingBonusBorder,
			LocalPosition = new VFPosition(0, positionY),
		};
	}

	private IVFGameObjectBuilder CreateRankImageBuilder(IVFSprite sprite)
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth	= RankingDepth.RankImage,
			Sprite			= sprite,
			Width			= 56,
			Height			= 66,
			LocalPosition		= new VFPosition(175f, 1f),
			HasBoxCollider  = false
		};
	}

	/// <summary>
	/// Tappable own image in the ranking list, mirroring the header image. Picking a thumbnail
	/// updates Dto.MyFile and both flags, this button consumes IsScrollMyFileChanged, and Update
	/// keeps it at 70x70.
	/// </summary>
	private IVFGameObjectBuilder CreateRankSelfMyFileBuilder(IVFTexture myFile)
	{
		var builder = new VFButtonBuilder();
		UITexture texture = null;
		builder.Pressed = Color.white;
		builder.AddSetting += (gameobject) =>
		{
			texture = gameobject.GetComponent<UITexture>();
			ButtonUtility.PressedScaleUpEffect(gameobject);
		};
		builder.OnClick	+= () =>
		{
			MyFilePopupBuildHelper.Create(thumbNailName =>
			{
				Dto.MyFile = new DlTexture(thumbNailName);
				IsScrollMyFileChanged = true;
				IsMyFileChanged = true;
			});
		};
		builder.UpdateTexture += () =>
		{
			if (!IsScrollMyFileChanged)
			{
				return null;
			}

			IsScrollMyFileChanged = false;

			return Dto.MyFile;
		};
		builder.Update += () =>
		{
			if (texture == null)
			{
				return;
			}

			if (texture.height == 70)
			{
				return;
			}

			texture.height = 70;
			texture.width = 70;
		};

		return SetRankMyFileInfo(builder, myFile);
	}

	/// <summary>
	/// Fills in the image part of the given builder and returns that same builder. A downloadable
	/// texture that is missing locally shows a placeholder and is fetched into the UITexture;
	/// otherwise the texture is used as is.
	/// </summary>
	private IVFGameObjectBuilder SetRankMyFileInfo(VFGameObjectBuilder builder, IVFTexture myFile)
	{
		builder.NameAndDepth = RankingDepth.MyFile;
		if (myFile.IsDownload && myFile.IsExist)
		{
			builder.Texture = myFile;
		}
		else if (myFile.IsDownload && !myFile.IsExist)
		{
			builder.Texture = new VFTexture("TransparencyBG.png");
			builder.AddSetting += (gameObject) =>
			{
				var url = $"{SrcServer.OtokoFile}/{myFile.FileName}";
				var texture = gameObject.GetComponent<UITexture>();
				VFSceneManager.SceneController.StartCoroutine(ImageUtil.DrawWWWImage(url, texture));
			};
		}
		else
		{
			builder.Texture = myFile;
		}
		builder.Width = 70;
		builder.Height = 70;
		builder.LocalPosition = new VFPosition(-175f, 0f);
		return builder;
	}
	#endregion
	#endregion
	#region setting separate part depth
	#region PanelDepth
	/// <summary>
	/// Values handed to NameAndDepth for the background panel's children; reordering the members
	/// changes the value each one carries.
	/// </summary>
	enum Depth
	{
		Background,
		WhatsRanking,
		WithinBonusRange,
		MyRankingLabel,
		MyEventMotedoLabel,
		MyFile,
		RankingBonusTabOff,
		RankingTabOff,
		RankingBonusTabOn,
		RankingTabOn
	}

	/// <summary>
	/// Stored as an int in SessionManager.EventRanking.TabType; 0 matches neither member.
	/// </summary>
	private enum TabType
	{
		EventRanking = 1,
		RankingBonus = 2,
	}

	/// <summary>
	/// Closed is the default value, so Status starts closed.
	/// </summary>
	enum PullDownStatus
	{
		Closed,
		Opening,
		Opened,
		Closing
	}

	enum RankingBonusDepth
	{
		EventOpenTermLabel,
		BonusGiveDateLabel,
		Frame,
		BorderCheckButton,
		Icon,
		RarityLabel,
		BodyLabel,
		RankLabel,
		Doubtyna
	}

	enum RankingDepth
	{
		CalculatingImage,
		CalculatingLabel,
		UpdateDate,
		MaskButton,
		PullDownList,
		PullDownLine,
		PullDownHighLight,
		ItemLabel,
		PullDown,
		PullDownLabel,
		UserFrame,
		Border,
		RankImage,
		RankLabel,
		MyFile,
		UserNameLabel,
		UserMotedoLabel,
		MyRank,
	}
	#endregion
	#endregion
}
