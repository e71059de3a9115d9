/*
 * Builds the matching screen: a header, a footer, a static background showing the player's rank,
 * vote count, grade and best-match character, and two tabs whose content panels replace each
 * other. A MatchingDto fetched by JudgeMatchingDao feeds everything. The selected border and
 * character are kept both in NowDisplayBorder/NowDisplayChara and as ids in
 * SessionManager.Matching, and each refetch re-syncs the two. The ranking tab shows a border
 * pull-down, a character picker and a scroll view whose rows a coroutine spawns a few per frame,
 * outward from a computed start offset. The pull-down runs a four-state animation through the
 * shared Status field, and the IsDestroy flag plus the Parent panel let a selection tear down and
 * rebuild only the scroll view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class MatchingScene : AbstractVFScene
{
	/// <summary>
	/// Spacing of the three-column icon grid on the judge result map tab: one column step is
	/// IconWidth and one row step is IconHeight.
	/// </summary>
	private const float IconWidth = 147f;
	private const float IconHeight = 128f;
	/// <summary>
	/// Vertical step between pull-down rows; it also sizes the list background in
	/// CreateListBaseBuildHelper.
	/// </summary>
	private const int ItemHeight = 48;
	private const int ItemWidth = 150;
	private const int HighLightWidth = 136;
	/// <summary>
	/// A ranking row is 77 tall, and adding MarginHeight gives the 84-unit row pitch hard-coded in
	/// CreateScrollViewBuilder and CreateRanks.
	/// </summary>
	private const int UserFrameHeight = 77;
	/// <summary>
	/// Used as the slice border of the pull-down bases and rank frames, and as the extra collider
	/// height that covers the gap between rows.
	/// </summary>
	private const int MarginHeight = 7;
	/// <summary>
	/// Only read as the font size of the grade label.
	/// </summary>
	private const int BorderImageHeight = 19;
	/// <summary>
	/// Local position of the first, top-left icon in the judge result map grid.
	/// </summary>
	private static readonly VFPosition StartPos = new VFPosition(-148f, 74f, 0f);

	/// <summary>
	/// Latest server data. Every builder that reads it must run after the Dao callback or a refetch
	/// has set it.
	/// </summary>
	private MatchingDto Dto;
	/// <summary>
	/// One-shot flag raised when the player picks a new thumbnail; the own-row button consumes it
	/// in UpdateTexture.
	/// </summary>
	private bool IsScrollMyFileChanged;
	private MatchingCharaDto NowDisplayChara;
	private MatchingBorderDto NowDisplayBorder;
	/// <summary>
	/// Pull-down state shared by the sort button, its label, the list animation and the mask. It
	/// defaults to Closed.
	/// </summary>
	private PullDownStatus Status;
	/// <summary>
	/// One-shot flag that tells the character label to refresh once after a character refetch.
	/// </summary>
	private bool IsCharaSelected;
	/// <summary>
	/// Read by the current ranking scroll view's IsDestroy predicate. It is set true to remove that
	/// view before a refetch and set false again before the replacement is created.
	/// </summary>
	private bool IsDestroy;
	/// <summary>
	/// Control panel most recently created by either tab; rebuilt scroll views are attached to it.
	/// </summary>
	private GameObject Parent;

	/// <summary>
	/// The getter makes a new DAO each time. Its callback stores the dto and picks the border and
	/// character whose ids match the dto's display ids, copying those ids into the session. If no
	/// id matches, the first list entry is used, so both lists are assumed non-empty, and in that
	/// case the session ids are left unchanged. The fields are not cleared beforehand, so the
	/// fallback applies only while a field is still null.
	/// </summary>
	protected override IVFDao Dao {
		get { return new JudgeMatchingDao (
				(MatchingDto dto) => {
					Dto = dto;
					foreach (MatchingBorderDto matchingBorderDto in dto.BorderList) {
						if (matchingBorderDto.BorderId == dto.DisplayBorderId) {
							SessionManager.Matching.DisplayBorderId = matchingBorderDto.BorderId;
							NowDisplayBorder = matchingBorderDto;
							}
						}
					foreach (MatchingCharaDto charaDto in dto.CharaList) {
						if (charaDto.CharaId == dto.DisplayCharaId) {
							SessionManager.Matching.DisplayCharaId = charaDto.CharaId;
							NowDisplayChara = charaDto;
							}
						}
					if (NowDisplayBorder == null) {
						NowDisplayBorder = dto.BorderList[0];
						}
					if (NowDisplayChara == null) {
						NowDisplayChara = dto.CharaList[0];
						}
				});
		}
	}

	public override IVFResourceBGM BGM {
		get { return ResourceBGM.BGM01; }
	}

	/// <summary>
	/// Always adds the ranking tab panel, even when the session says the map tab is active; that
	/// panel's IsDestroy predicate is true whenever TabType is not LoveRanking. The footer differs
	/// only in the button-state set, chosen by SessionManager.Judge.IsJudgeSceneDisplay.
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList {
		get {
			List<IVFPanelBuilder> list = new List<IVFPanelBuilder> ();
			list.Add (HeaderBuildHelper.CreateCommonHeaderPanel ()); 
			if (SessionManager.Judge.IsJudgeSceneDisplay) {
				list.Add (FooterBuildHelper.CreateFooterPanel (FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState));
			} else {
				list.Add (FooterBuildHelper.CreateFooterPanel (FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.DoubtPartMilumeInfoSceneState));
			}
			list.Add (CreateBackgroundPanelBuilder ());
			list.Add (CreateRankingTabPanelBuilder ());
			return list;
		}
	}
        
	/// <summary>
	/// Static part of the screen. The on and off images of both tabs are created here once and are
	/// shown or hidden by their UpdateScale callbacks rather than rebuilt.
	/// </summary>
	private IVFPanelBuilder CreateBackgroundPanelBuilder ()
	{
		return new VFPanelBuilder {
			NameAndDepth = PanelDepth.Background,
			Children = {
				CreateBackgroundBuilder (),
				CreateWhatsVoteRankingButtonBuilder (),
				CreateGetGradeListButtonBuilder (),
				CreateRankingLabelBuilder (),
				CreateVoteCountLabelBuilder (),
				CreateBestMatchBuilder (),
				CreateGradeLabelBuilder (),
				CreateRankingTabOnBuilder (),
				CreateRankingTabOffBuilder (),
				CreateRankingBonusTabOnBuilder (),
				CreateRankingBonusTabOffBuilder ()
			}
		};
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Background,
			Texture = MatchingTexture.Background,
		};
	}

	private IVFGameObjectBuilder CreateWhatsVoteRankingButtonBuilder ()
	{
		return new VFButtonBuilder {
			NameAndDepth = Depth.WhatsMatching,
			Texture = MatchingTexture.WhatsMatching,
			Position = new VFPosition (197f, 316f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = () => {
				// Opens a web view on the banner URL, with the tf parameter set to the encoded
				// string.
				new WebViewBuilder() {
					Url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode(string.Format("judge_matching_info"))
				}.Create();
			},
		};
	}

	private IVFGameObjectBuilder CreateBestMatchBuilder ()
	{
		// The icon file name is built from Dto.BestMatchCharaId, so this builder needs Dto loaded.
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.BestMatchChara,
			Texture = new DlTexture(string.Format("object_judge_matching_title_icon_{0}.png", Dto.BestMatchCharaId)),
			LocalPosition = new VFPosition(-135f, 192f, 0f),
			Height = 120,
			Width = 120,
			Children = {
				CreateKissMarkBuilder()
			}
		};
	}

	private IVFGameObjectBuilder CreateKissMarkBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.KissMark,
			Texture = MatchingTexture.KissMark,
			LocalPosition = new VFPosition (32f, -32f, 0f),
		};
	}

	private IVFGameObjectBuilder CreateGetGradeListButtonBuilder ()
	{
		return new VFButtonBuilder {
			NameAndDepth = Depth.GetGradeButton,
			Texture = MatchingTexture.GetGradeButton,
			Position = new VFPosition (177f, 99f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = () => {
				// The grade list is fetched on each tap and handed to the popup helper when the
				// DAO delivers it.
				new GetGradeListDao(gradeList => {
					GetGradeListPopupBuildHelper.Create(gradeList);
				}).Execute();
			},
		};
	}

	private IVFGameObjectBuilder CreateRankingLabelBuilder ()
	{
		return new VFLabelBuilder {
			NameAndDepth = Depth.MyRankingLabel,
			Message = Dto.Rank == 0 ? Message.NoRank : new VFMessage(Dto.Rank.ToString()),
			FontSize = 31,
			Height = 31,
			Width = 110,
			LocalPosition = new VFPosition (78f, 206f, 0f),
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
	}

	private IVFGameObjectBuilder CreateGradeLabelBuilder ()
	{
		return new VFLabelBuilder {
			NameAndDepth = Depth.Grade,
			Message = Dto.Grade,
			FontSize = BorderImageHeight,
			Height = 20,
			Width = 350,
			LocalPosition = new VFPosition (-45, 99f, 0f),
			Alignment = NGUIText.Alignment.Center,
			FontColor = SiteSettings.SiteColorMain,
		};
	}

	private IVFGameObjectBuilder CreateVoteCountLabelBuilder ()
	{
		return new VFLabelBuilder {
			NameAndDepth = Depth.MyVoteCountLabel,
			Message = new VFMessage (Dto.VoteCount.ToString ()),
			FontSize = 20,
			Height = 20,
			Width = 80,
			LocalPosition = new VFPosition (159f, 160f, 0f),
			FontColor = new Color (0.35f, 0.35f, 0.35f),
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
	}

	private IVFGameObjectBuilder CreateRankingTabOnBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.RankingTabOn,
			Texture = MatchingTexture.RankingTabOn,
			Position = new VFPosition (-76f, 46.5f, 0f),
			UpdateScale = () => {
				if (SessionManager.Matching.TabType == (int)TabType.JudgeResultMap) {
					return Vector3.zero;
				}
				return Vector3.one;
			},
		};
	}

	private IVFGameObjectBuilder CreateRankingTabOffBuilder ()
	{
		// Off-state ranking button, shown only while the map tab is active; it starts at scale
		// zero until UpdateScale applies.
		return new VFButtonBuilder {
			NameAndDepth = Depth.RankingTabOff,
			Texture = MatchingTexture.RankingTabOff,
			Position = new VFPosition (-122f, 40f, 0f),
			SE = ResourceSE.SE_01,
			LocalScale = new Vector3 (0f, 0f),
			UpdateScale = () => {
				if (SessionManager.Matching.TabType == (int)TabType.JudgeResultMap) {
					return Vector3.one;
				}
				return Vector3.zero;
			},
			OnClick = () => {
				// Setting TabType first makes the map panel's IsDestroy predicate true and flips
				// the tab images.
				SessionManager.Matching.TabType = (int)TabType.LoveRanking;
				// Unlike the Dao callback, this refetch has no first-entry fallback.
				// NowDisplayBorder and NowDisplayChara keep their previous values when the dto's
				// display ids match nothing.
				new JudgeMatchingDao(
					(MatchingDto dto) => {
						Dto = dto;
						foreach (MatchingBorderDto matchingBorderDto in dto.BorderList) {
							if (matchingBorderDto.BorderId == dto.DisplayBorderId) {
								SessionManager.Matching.DisplayBorderId = dto.DisplayBorderId;
								NowDisplayBorder = matchingBorderDto;
								}
							}
						foreach (MatchingCharaDto charaDto in dto.CharaList) {
							if (charaDto.CharaId == dto.DisplayCharaId) {
								SessionManager.Matching.DisplayCharaId = dto.DisplayCharaId;
								NowDisplayChara = charaDto;
								}
							}
						// CreateRankingTabPanelBuilder re-syncs again from the session ids before
						// building the new panel.
						CreateRankingTabPanelBuilder().Create();
					}
				).Execute();
			},
		};
	}

	private IVFGameObjectBuilder CreateRankingBonusTabOnBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.RankingBonusTabOn,
			Texture = MatchingTexture.JudgeResultMapTabOn,
			Position = new VFPosition (86f, 46.5f, 0f),
			LocalScale = new Vector3 (0f, 0f),
			UpdateScale = () => {
				// Mirror of the ranking tab images: visible only while TabType is JudgeResultMap.
				if (SessionManager.Matching.TabType == (int)TabType.JudgeResultMap) {
					return Vector3.one;
				}
				return Vector3.zero;
			}
		};
	}

	private IVFGameObjectBuilder CreateRankingBonusTabOffBuilder ()
	{
		return new VFButtonBuilder {
			NameAndDepth = Depth.RankingBonusTabOff,
			Texture = MatchingTexture.JudgeResultMapTabOff,
			Position = new VFPosition (129f, 40f, 0f),
			SE = ResourceSE.SE_01,
			UpdateScale = () => {
				if (SessionManager.Matching.TabType == (int)TabType.JudgeResultMap) {
					return Vector3.zero;
				}
				return Vector3.one;
			},
			OnClick = () => {
				// The map data is fetched again on each switch, and the panel is built from
				// whatever list arrives.
				SessionManager.Matching.TabType = (int)TabType.JudgeResultMap;
				new JudgeResultMapDao(
					(IList<PastJudgeDto> dto) => {
						CreateJudgeResultMapTabPanelBuilder(dto).Create();
					}
				).Execute();
			},
		};
	}

	/// <summary>
	/// Map tab content. Its IsDestroy predicate removes it as soon as TabType leaves
	/// JudgeResultMap, and on creation it overwrites Parent with itself.
	/// </summary>
	private IVFPanelBuilder CreateJudgeResultMapTabPanelBuilder (IList<PastJudgeDto> dtoList)
	{
		return new VFPanelBuilder (gameObject => {
			Parent = gameObject;
		}) {
			NameAndDepth = PanelDepth.Control,
			IsDestroy = () => SessionManager.Matching.TabType != (int)TabType.JudgeResultMap,
			Children = {
				CreateBonusScrollViewBuilder(dtoList),
				CreateMapSelectBuilder(),
			}
		};
	}

	private IVFGameObjectBuilder CreateBonusScrollViewBuilder (IList<PastJudgeDto> dtoList)
	{
		VFScrollViewBuilder builder = new VFScrollViewBuilder {
			NameAndDepth = PanelDepth.ScrollView,
			Width = 480,
			Height = 282,
			Position = new VFPosition (0f, -172f, 0f),
			DisableDragIfFits = true,
		};
		// A null or empty list yields an empty scroll view.
		if (dtoList == null || dtoList.Count == 0) {
			return builder;
		}
		// The list index doubles as the grid slot, so list order decides the layout.
		for (int i = 0; i < dtoList.Count; ++i) {
			builder.Children.Add (CreateJudgeIconBuilder (dtoList[i], i));
		}
		return builder;
	}

	private IVFGameObjectBuilder CreateJudgeIconBuilder (PastJudgeDto dto, int sortNum)
	{
		// Three columns: slot 4 gives column 4 % 3 = 1 and row 4 / 3 = 1, so x = -148 + 147 = -1
		// and y = 74 - 128 = -54.
		float xPos = StartPos.X + (sortNum % 3) * IconWidth;
		float yPos = StartPos.Y - (sortNum / 3) * IconHeight;
		return new VFButtonBuilder {
			NameAndDepth = JudgeResultMapDepth.Icon,
			Texture = dto.JudgeIcon,
			LocalPosition = new VFPosition (xPos, yPos, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = ButtonUtility.PressedScaleUpEffect,
			OnClick = () => {
				// Each icon captures its own dto, so the popup receives that icon's JudgeId.
				JudgeResultDetailPopupBuildHelper.Create(dto.JudgeId);
			},
		};
	}

	private IVFGameObjectBuilder CreateMapSelectBuilder ()
	{
		return new VFGameObjectBuilder {
			Texture = MatchingTexture.MapSelectHeader,
			NameAndDepth = JudgeResultMapDepth.Label,
			LocalPosition = new VFPosition (0f, -13f, 0f),
		};
	}

	/// <summary>
	/// Before building, looks up the border and character whose ids equal the session ids and makes
	/// them current. If none match, the current fields stay as they were. The panel's IsDestroy
	/// predicate drops it when TabType is not LoveRanking.
	/// </summary>
	private IVFPanelBuilder CreateRankingTabPanelBuilder ()
	{
		//表示コンテンツを保持
		foreach (MatchingBorderDto matchingBorderDto in Dto.BorderList) {
			if (matchingBorderDto.BorderId == SessionManager.Matching.DisplayBorderId) {
				SessionManager.Matching.DisplayBorderId = matchingBorderDto.BorderId;
				NowDisplayBorder = matchingBorderDto;
				}
			}
		foreach (MatchingCharaDto charaDto in Dto.CharaList) {
			if (charaDto.CharaId == SessionManager.Matching.DisplayCharaId) {
				SessionManager.Matching.DisplayCharaId = charaDto.CharaId;
				NowDisplayChara = charaDto;
				}
			}
		// Parent points at this panel, so scroll views rebuilt after a border or character change
		// attach here.
		return new VFPanelBuilder (gameObject => {
			Parent = gameObject;
		}) {
			NameAndDepth = PanelDepth.Control,
			Children = {
				CreatePullDownPanelBuilder (),
				CreateScrollViewBuilder (),
				CreateUpdateDateLabelBuilder (), 
				CreateCharaSelectButtonBuilder ()
			},
			IsDestroy = () => SessionManager.Matching.TabType != (int)TabType.LoveRanking,
		};
	}
        
	private IVFPanelBuilder CreatePullDownPanelBuilder ()
	{
		return new VFPanelBuilder {
			NameAndDepth = PanelDepth.Foreground,
			Children = {
				CreateSortPullDownBuilder (),
			}
		};
	}

	private IVFGameObjectBuilder CreateCharaSelectButtonBuilder ()
	{
		return new VFButtonBuilder {
			NameAndDepth = RankingDepth.PullDown,
			Texture = MatchingTexture.PulldownBase,
			Width = 140,
			LocalPosition = new VFPosition (-142f, -11f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = (gameobject) => {
				UITexture tx = gameobject.GetComponent<UITexture> ();
				tx.type = UIBasicSprite.Type.Sliced;
				tx.border = new UnityEngine.Vector4 (MarginHeight, 0f, 35, 0);
			},
			Children = {
				CreateCurrentSelectedCharaLabelBuilder (),
			},
			OnClick = () => {
				// The chosen id goes into the session before the DAO runs. IsDestroy is raised so
				// the old scroll view goes away while the data loads.
				MatchingCharaSelectPopupBuildHelper.Create (Dto.CharaList, chara => {
					SessionManager.Matching.DisplayCharaId = chara.CharaId;
					IsDestroy = true;
					new JudgeMatchingDao (ranking => {
						Dto = ranking;
						foreach (MatchingBorderDto matchingBorderDto in ranking.BorderList) {
							if (matchingBorderDto.BorderId == ranking.DisplayBorderId) {
								SessionManager.Matching.DisplayBorderId = matchingBorderDto.BorderId;
								NowDisplayBorder = matchingBorderDto;
								}
							}
						foreach (MatchingCharaDto charaDto in ranking.CharaList) {
							if (charaDto.CharaId == ranking.DisplayCharaId) {
								SessionManager.Matching.DisplayCharaId = charaDto.CharaId;
								NowDisplayChara = charaDto;
								}
							}
						// Order matters here. IsCharaSelected lets the label show the new name
						// once, and IsDestroy must be false before the new scroll view is created,
						// or that view's IsDestroy predicate would remove it straight away.
						IsCharaSelected = true;
						IsDestroy = false;
						CreateScrollViewBuilder ().Create (Parent);
						}).Execute ();
					}
				);
			},
		};
	}

	private IVFGameObjectBuilder CreateCurrentSelectedCharaLabelBuilder ()
	{
		return new VFLabelBuilder {
			NameAndDepth = RankingDepth.PullDownLabel,
			LocalPosition = new VFPosition (-10f, 1f, 0f),
			Message = NowDisplayChara.CharaName,
			FontSize = 17,
			FontColor = Color.white,
			Width = 95,
			Height = 17,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 1,
			UpdateText = () => {
				// Returns null until a character refetch completes, then clears the flag and
				// returns the new name once.
				if (! IsCharaSelected) {
					return null;
				}
				IsCharaSelected = false;
				return NowDisplayChara.CharaName;
			}
		};
	}

	private IVFGameObjectBuilder CreateSortPullDownBuilder ()
	{
		// Local holder for this button's own game object, filled by the constructor callback, so
		// that OnClick can attach the list and mask as its children.
		GameObject parent = null;
		return new VFButtonBuilder (@gameObject => {
			parent = @gameObject;
		}) {
			NameAndDepth = RankingDepth.PullDown,
			Texture = MatchingTexture.PulldownBase,
			Width = ItemWidth,
			LocalPosition = new VFPosition(10f, -11f, 0f),
			SE = ResourceSE.SE_01,
			AddSetting = (gameobject) => {
				UITexture tx = gameobject.GetComponent<UITexture>();
				tx.type = UIBasicSprite.Type.Sliced;
				tx.border = new UnityEngine.Vector4(MarginHeight, 0f, 35, 0);
			},
			Children = {
				CreateCurrentSelectedSortTypeLabelBuilder (),
			},
			OnClick = () => {
				// Taps toggle the state: Closed or Closing starts opening, and Opening or Opened
				// starts closing. The list's Update handles the remaining transitions.
				switch (Status) {
					case PullDownStatus.Closed:
					case PullDownStatus.Closing:
						Status = PullDownStatus.Opening;
						break;
					case PullDownStatus.Opening:
					case PullDownStatus.Opened:
						Status = PullDownStatus.Closing;
						break;
				}
				// A childCount of 1 means only the label is attached, because the list and mask
				// from an earlier opening are gone. Reopening during a close reuses the list that
				// still exists instead of creating a second one.
				if (Status == PullDownStatus.Opening && parent.transform.childCount == 1) {
					CreateListBaseBuildHelper ().Create (parent);
					CreateMaskButtonBuilder ().Create (parent);
				}
			},
		};
	}

	IVFGameObjectBuilder CreateCurrentSelectedSortTypeLabelBuilder ()
	{
		return new VFLabelBuilder {
			NameAndDepth = RankingDepth.PullDownLabel,
			LocalPosition = new VFPosition (-10f, 1f, 0f),
			Message = NowDisplayBorder.BorderBody,
			FontSize = 17,
			FontColor = Color.white,
			Width = 105,
			Height = 17,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 1,
			UpdateText = () => {
				// The label shows the current border's text only while the list is closing;
				// otherwise it returns null.
				if (Status != PullDownStatus.Closing) {
					return null;
				}
				return NowDisplayBorder.BorderBody;
			}
		};
	}

	private IVFGameObjectBuilder CreateMaskButtonBuilder ()
	{
		// Invisible button covering the whole body area. A tap on it closes the pull-down, and the
		// mask removes itself as soon as Status is Closing.
		return new VFButtonBuilder {
			NameAndDepth = RankingDepth.MaskButton,
			Width = (int)ScreenUtil.DisplayWidth,
			Height = (int)ScreenUtil.BodyAreaHeight,
			Position = ScreenUtil.BodyAreaPosition,
			OnClick = () => { Status = PullDownStatus.Closing; },
			IsDestroy = () => { return Status == PullDownStatus.Closing;},
		};
	}

	private IVFGameObjectBuilder CreateUpdateDateLabelBuilder ()
	{
		return new VFLabelBuilder {
			NameAndDepth = RankingDepth.UpdateDate,
			LocalPosition = new VFPosition (123f, -12f, 0f),
			Message = Dto.UpdateDate,
			FontSize = 12,
			Width = ItemWidth,
			Height = 24,
			Alignment = NGUIText.Alignment.Right,
			FontColor = new Color (0.35f, 0.35f, 0.35f),
		};
	}
        
	private IVFGameObjectBuilder CreateListBaseBuildHelper ()
	{
		// Seconds spent opening, clamped to 0..0.1. This one value drives both the Y scale and the
		// alpha.
		float progress = 0f;
		VFGameObjectBuilder builder = new VFGameObjectBuilder {
			NameAndDepth = RankingDepth.PullDownList,
			Texture = MatchingTexture.PulldownList,
			Width = ItemWidth,
			Height = ItemHeight * (Dto.BorderList.Count - 2) + 95,
			LocalPosition = new VFPosition (0f, -18f, 0f),
			LocalScale = new Vector3 (1f, 0f),
			SpriteType = UIBasicSprite.Type.Sliced,
			AddSetting = (gameobject) => {
				UITexture tx = gameobject.GetComponent<UITexture>();
				tx.border = new UnityEngine.Vector4(10, 15, 10, 15);
				tx.pivot = UIWidget.Pivot.Top;
			},
			Update = () => {
				// Opening adds frame time until 0.1 s and then becomes Opened. Closing subtracts
				// until 0 and then becomes Closed, at which point IsDestroy removes the list.
				switch (Status) {
					case PullDownStatus.Closed:
						break;
					case PullDownStatus.Closing:
						progress -= Time.deltaTime;
						if (progress <= 0) {
							progress = 0;
							Status = PullDownStatus.Closed;
						}
						break;
					case PullDownStatus.Opened:
						break;
					case PullDownStatus.Opening:
						progress += Time.deltaTime;
						if (progress >= 0.1f) {
							progress = 0.1f;
							Status = PullDownStatus.Opened;
						}
						break;
				}
			},
			UpdateScale = () => {
				// At progress 0.05 the list is at half height and, through UpdateAlpha, half
				// opacity; the top pivot makes it unfold downward.
				return new Vector3 (1, progress / 0.1f);
			},
			UpdateAlpha = () => {
				if (progress >= 0.1f) {
					return 1f; 	
				} else {
					return progress / 0.1f;
				}
			},
			IsDestroy = () => Status == PullDownStatus.Closed,
		};
		if (Dto.BorderList != null) {
			for (int i = 0; i < Dto.BorderList.Count; i++) {
				// Only the final entry is flagged as last, so it gets no separator line.
				builder.Children.Add (CreateItemButtonBuilder (Dto.BorderList [i], i == Dto.BorderList.Count - 1));
			}
		}
		return builder;
	}

	private IVFGameObjectBuilder CreateItemButtonBuilder (MatchingBorderDto dto, bool isLastItem)
	{
		VFButtonBuilder builder = new VFButtonBuilder {
			NameAndDepth = RankingDepth.PullDownHighLight,
			SE = ResourceSE.SE_01,
		};

		// Unselectable rows get a faded masked sprite and IsEnabled returns false for them. Among
		// selectable rows, only the current border gets the highlight texture; the others have no
		// image.
		if (!dto.IsSelectable) {
			builder.Sprite = PopUpAtlas.CommonMaskBackground;
			builder.Disabled = new Color (1f, 1f, 1f, 0.2f);
			builder.SpriteType = UIBasicSprite.Type.Sliced;
		} else if (dto.BorderId == NowDisplayBorder.BorderId) {
			builder.Texture = MatchingTexture.PulldownHighLight;
		}

		builder.Width = HighLightWidth;
		builder.Height = 34;
		builder.Pressed = Color.white;
		if (!dto.IsSelectable) {
			builder.IsEnabled = () => {
				return false;
			};
		}
		// Rows step down by ItemHeight, with a different offset for the first, middle and last
		// rows. SortNumber 0 gives -48 + 23 = -25, SortNumber 2 gives -144 + 27 = -117, and the
		// last of 5 (SortNumber 4) gives -240 + 31 = -209. Placement uses SortNumber, not the list
		// index.
		if (dto.SortNumber == 0) {
			builder.LocalPosition = new VFPosition (-1f, -ItemHeight * (dto.SortNumber + 1) + 23f, 0f);
		} else if (dto.SortNumber == Dto.BorderList.Count - 1) {
			builder.LocalPosition = new VFPosition (-1f, -ItemHeight * (dto.SortNumber + 1) + 31f, 0f);
		} else {
			builder.LocalPosition = new VFPosition (-1f, -ItemHeight * (dto.SortNumber + 1) + 27f, 0f);
		}
		builder.AddSetting = (gameobject) => {
			UITexture tx = gameobject.GetComponent<UITexture>();
			// Guards against rows that have no UITexture component.
			if (tx != null) {
				tx.type = UIBasicSprite.Type.Sliced;
				tx.border = new UnityEngine.Vector4(2, 2, 2, 2);
			}
		};
		builder.OnClick = () => {
			// NowDisplayBorder is set before Status becomes Closing, so the sort label, which
			// reads it while closing, shows the new choice at once. IsDestroy then removes the old
			// scroll view until the refetch rebuilds one under Parent.
			NowDisplayBorder = dto;
			Status = PullDownStatus.Closing;
			SessionManager.Matching.DisplayBorderId = dto.BorderId;
			IsDestroy = true;
			// As with the character refetch, there is no first-entry fallback here.
			new JudgeMatchingDao (ranking => {
				Dto = ranking;
				foreach (MatchingBorderDto matchingBorderDto in ranking.BorderList) {
					if (matchingBorderDto.BorderId == ranking.DisplayBorderId) {
						SessionManager.Matching.DisplayBorderId = ranking.DisplayBorderId;
						NowDisplayBorder = matchingBorderDto;
						}
					}
				foreach (MatchingCharaDto charaDto in ranking.CharaList) {
					if (charaDto.CharaId == ranking.DisplayCharaId) {
						SessionManager.Matching.DisplayCharaId = ranking.DisplayCharaId;
						NowDisplayChara = charaDto;
						}
					}
				IsDestroy = false;
				CreateScrollViewBuilder().Create(Parent);
				}).Execute ();
			};
		builder.Children.Add (CreateItemLabelBuilder (dto.BorderBody));
		if (! isLastItem) {
			builder.Children.Add (CreatePullDownLineBuilder ());
			}
		return builder;
	}

	private IVFGameObjectBuilder CreateItemLabelBuilder (IVFMessage text)
	{
		return new VFLabelBuilder {
			NameAndDepth = RankingDepth.ItemLabel,
			Message = text,
			FontSize = 16,
			Height = 16,
			Width = HighLightWidth,
			Alignment = NGUIText.Alignment.Left,
		};
	}

	private IVFGameObjectBuilder CreatePullDownLineBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = RankingDepth.PullDownLine,
			Texture = MatchingTexture.PulldownLine,
			LocalPosition = new VFPosition (0f, -22f, 0f),
			HasBoxCollider = false,
			Width = HighLightWidth
		};
	}

	private IVFGameObjectBuilder CreateScrollViewBuilder ()
	{
		// The creation callback reads startPos when it runs, after this method has finished
		// assigning it, so the coroutine gets the final value; rows are then placed at startPos -
		// index * 84.
		float startPos = 0f;
		VFScrollViewBuilder builder = new VFScrollViewBuilder (gameObject => {
			VFSceneManager.SceneController.StartCoroutine(CreateRanks (startPos, gameObject));
			}) {
			NameAndDepth = PanelDepth.ScrollView,
			Width = 430,
			Height = 282,
			Position = new VFPosition (0, -180f, 0),
			IsDestroy = () => IsDestroy,
		};
		// With no rows the start offset stays 0 and the coroutine creates nothing.
		if (Dto.UserRankList == null || Dto.UserRankList.Count <= 0) {
			return builder;
		}
		// In the Mine case, each row with a nonzero PrevBorder adds 26, then the player's row
		// index adds index * 84; myIndex 5 with two border rows gives 52 + 420 = 472. If the
		// player is first or second, or no row is flagged, the offset is (282 - 84) / 2 = 99
		// instead.
		if (NowDisplayBorder.ScrollPosition == BorderPositionType.Mine) {
			int myIndex = 0;
			for (int i = 0; i < Dto.UserRankList.Count; i++) {
				if (Dto.UserRankList [i].IsMyRank) {
					myIndex = i;
				}
				if (Dto.UserRankList [i].PrevBorder != 0) {
					startPos += 26f;
				}
			}
			if (myIndex == 0 || myIndex == 1) {
				startPos = (builder.Height - 84) / 2f;
			} else {
				startPos += myIndex * 84;
			}
		} else if (NowDisplayBorder.ScrollPosition == BorderPositionType.Top) {
			// Top centres the first row: (282 - 84) / 2 = 99.
			startPos = (builder.Height - 84) / 2f;
		} else {
			// Otherwise the last row with a nonzero PrevBorder is used: index 3 gives 252. Index
			// 0, or no such row, falls back to 99.
			int borderIndex = 0;
			for (int i = 0; i < Dto.UserRankList.Count; i++) {
				if (Dto.UserRankList [i].PrevBorder != 0) {
					borderIndex = i;
				}
			}
			startPos += borderIndex * 84;
			if (startPos == 0f) {
				startPos = (builder.Height - 84) / 2f;
			}
		}
		return builder;
	}

	private IEnumerator CreateRanks (float startPos, GameObject scrollView)
	{
		// The first loop finds the first row whose offset startPos - i * 84 is negative. For 99, i
		// = 0 gives 99, i = 1 gives 15 and i = 2 gives -69, so centerIndex is 2; if no offset goes
		// negative it stays 0.
		int centerIndex = 0;
		float pos = startPos;
		if (Dto.UserRankList != null && Dto.UserRankList.Count > 0) {
			for (int i = 0; i < Dto.UserRankList.Count; i++) {
				if (pos < 0) {
					centerIndex = i;
					break;
				}
				pos -= 84f;
			}
			// Fans out from centerIndex, one row below and one above per iteration. Count
			// iterations create every index exactly once, since lowerIndex reaches 0 and
			// higherIndex reaches the last row within that many steps.
			for (int i = 0; i < Dto.UserRankList.Count; i++) {
				// If the scroll view has been destroyed in the meantime (Unity's null check), the
				// remaining iterations create nothing.
				if (scrollView == null || scrollView.transform == null) {
					continue;
				}
				int lowerIndex = centerIndex - i;
				int higherIndex = centerIndex + i;
				if (lowerIndex >= 0) {
					this.CreateRankFrameBuilder (Dto.UserRankList [lowerIndex], startPos - lowerIndex * 84).Create (scrollView);
					}
				if (i > 0 && higherIndex < Dto.UserRankList.Count) {
					this.CreateRankFrameBuilder (Dto.UserRankList [higherIndex], startPos - higherIndex * 84).Create (scrollView);
					}
				// Resumes on the next frame, so rows appear progressively.
				yield return 0;
			}
		}
	}

	private IVFGameObjectBuilder CreateRankFrameBuilder (LoveRankingUserDto dto, float positionY)
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder {
			NameAndDepth = RankingDepth.UserFrame,
			Texture = MatchingTexture.UserFrame,
			Width = 429,
			Height = UserFrameHeight,
			LocalPosition = new VFPosition (0, positionY, 0),
			AddSetting = (gameobject) => {
				//ここに後から追加したい属性をNGUIで推奨された方法で記載する
				UITexture tx = gameobject.GetComponent<UITexture>();
				tx.type = UIBasicSprite.Type.Sliced;
				tx.border = new UnityEngine.Vector4(MarginHeight, MarginHeight, MarginHeight, MarginHeight);
				BoxCollider bc = gameobject.GetComponent<BoxCollider>();
				// Shifts the collider down by half the margin and grows it by the margin, so
				// touches in the 7-unit gap below a frame still hit it; UIDragScrollView lets
				// drags on the frame scroll the view.
				bc.center += new UnityEngine.Vector3(0, - MarginHeight / 2f);
				bc.size += new UnityEngine.Vector3(0, MarginHeight);
				gameobject.AddComponent<UIDragScrollView>();
			}
		};
		// Only the player's own row gets the tappable thumbnail and the MyRank overlay images;
		// other rows get a plain 70x70 thumbnail.
		if (dto.IsMyRank) {
			builder.Children.Add(CreateRankSelfMyFileBuilder (dto.MyFile));
			builder.Children.Add(CreateMyRankBuilder ());
			builder.Children.Add (CreateMyRankTapBuilder ());
			builder.Children.Add (CreateMyRankLetterBuilder ());
		} else {
			builder.Children.Add (SetRankMyFileInfo (new VFGameObjectBuilder (), dto.MyFile));
		}
		builder.Children.Add (CreateUserNameLabelBuilder (dto.UserName));
		builder.Children.Add (CreateVoteCountBuilder ());
		// The grade label is added only when a grade is present.
		if (dto.Grade != null) {
			builder.Children.Add (CreateUserGradeLabelBuilder (dto.Grade));
		}
		builder.Children.Add (CreateVoteCountScoreBuilder (dto.VoteCount));
		//順位和え字
		if (dto.Rank == 1) {
			// Ranks 1 to 3 use dedicated images. Any other rank, including 0, shows the generic
			// image plus the number.
			builder.Children.Add (CreateRankImageBuilder (MatchingTexture.No1));
		} else if (dto.Rank == 2) {
			builder.Children.Add (CreateRankImageBuilder (MatchingTexture.No2));
		} else if (dto.Rank == 3) {
			builder.Children.Add (CreateRankImageBuilder (MatchingTexture.No3));
		} else {
			builder.Children.Add (CreateRankImageBuilder (MatchingTexture.Rank));
			builder.Children.Add (CreateRankLabelBuilder (dto.Rank));
		}
		return builder;
	}

	IVFGameObjectBuilder CreateUserNameLabelBuilder (IVFMessage text)
	{
		return new VFLabelBuilder {
			NameAndDepth = RankingDepth.UserNameLabel,
			Message = text,
			FontSize = 15,
			Height = 15,
			Width = 200,
			LocalPosition = new VFPosition (-30f, 1f, 0f),
			Alignment = NGUIText.Alignment.Left,
		};
	}

	private IVFGameObjectBuilder CreateUserGradeLabelBuilder (IVFMessage grade)
	{
		return new VFLabelBuilder {
			NameAndDepth = RankingDepth.UserGradeLabel,
			Message = grade,
			FontSize = 15,
			Height = 15,
			Width = 300,
			LocalPosition = new VFPosition (20, 21f, 0f),
			Alignment = NGUIText.Alignment.Left,
			FontColor = StringUtil.HexToColor("#ff75c0"),
		};
	}

	private IVFGameObjectBuilder CreateRankLabelBuilder (int rank)
	{
		return new VFLabelBuilder {
			NameAndDepth = RankingDepth.RankLabel,
			Message = new VFMessage (rank.ToString ()),
			FontSize = 32,
			Height = 32,
			Width = ItemWidth,
			FontColor = new UnityEngine.Color (0.9f, 0.9f, 0.9f),
			LocalPosition = new VFPosition (125f, -10f, 0f),
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
	}

	private IVFGameObjectBuilder CreateVoteCountBuilder ()
	{
		return new VFLabelBuilder {
			NameAndDepth = RankingDepth.UserVoteCountLabel,
			Message = Message.VoteCountAmount,
			FontSize = 16,
			Height = 16,
			Width = ItemWidth,
			FontColor = SiteSettings.SiteColorMain,
			LocalPosition = new VFPosition (-55f, -20f, 0f),
			Alignment = NGUIText.Alignment.Left,
		};
	}

	private IVFGameObjectBuilder CreateVoteCountScoreBuilder (int score)
	{
		return new VFLabelBuilder {
			NameAndDepth = RankingDepth.UserVoteCountLabel,
			Message = new VFMessage (score.ToString () + "票"),
			FontSize = 22,
			Height = 22,
			Width = 180,
			FontColor = SiteSettings.SiteColorMain,
			LocalPosition = new VFPosition (45f, -20f, 0f),
			Alignment = NGUIText.Alignment.Left,
			Overflow = UILabel.Overflow.ShrinkContent,
		};
	}
        
	IVFGameObjectBuilder CreateMyRankBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = RankingDepth.MyRank,
			Texture = MatchingTexture.MyRank,
			Width = 429,
			Height = UserFrameHeight,
			HasBoxCollider = false,
			AddSetting = (gameobject) => {
				//ここに後から追加したい属性をNGUIで推奨された方法で記載する
				UITexture tx = gameobject.GetComponent<UITexture>();
				tx.type = UIBasicSprite.Type.Sliced;
				// The slice border differs per side, so each edge of the MyRank image keeps its
				// own unstretched width.
				tx.border = new UnityEngine.Vector4(5, 5, 44, 37);
			},
		};
	}

	private IVFGameObjectBuilder CreateMyRankTapBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = RankingDepth.MyRank,
			Sprite = EventRankingAtlas.ObjectOtokoOnnaZukanRankingTap,
			HasBoxCollider = false,
			LocalPosition = new VFPosition(-151.5f, -21.5f, 0),
		};
	}

	private IVFGameObjectBuilder CreateMyRankLetterBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = RankingDepth.MyRank,
			Sprite = EventRankingAtlas.ObjectOtokoOnnaZukanRankingMyfile,
			HasBoxCollider = false,
			LocalPosition = new VFPosition(-186.5f, 25.5f, 0),
		};
	}

	private IVFGameObjectBuilder CreateRankImageBuilder (IVFTexture texture)
	{
		return new VFGameObjectBuilder {
			NameAndDepth = RankingDepth.RankImage,
			Texture = texture,
			LocalPosition = new VFPosition (175, 1f, 0),
			HasBoxCollider = false,
		};
	}

	private IVFGameObjectBuilder CreateRankSelfMyFileBuilder (IVFTexture myFile)
	{
		VFButtonBuilder builder = new VFButtonBuilder ();
		// uiTexture is captured in AddSetting so that Update can resize it later.
		UITexture uiTexture = null;
		builder.Pressed = Color.white;
		builder.AddSetting = gameobject => {
			uiTexture = gameobject.GetComponent<UITexture> ();
			ButtonUtility.PressedScaleUpEffect (gameobject);
		};
		builder.OnClick = () => {
			// A thumbnail picked in the popup replaces Dto.MyFile and raises
			// IsScrollMyFileChanged. UpdateTexture then returns the new texture once and clears
			// the flag.
			MyFilePopupBuildHelper.Create (thumbNailName => {
				Dto.MyFile = new DlTexture (thumbNailName);
				IsScrollMyFileChanged = true;
			});
		};
		builder.UpdateTexture = () => {
			if (IsScrollMyFileChanged == false) {
				return null;
			}
			IsScrollMyFileChanged = false;
			return Dto.MyFile;
		};
		// Whenever the texture's height differs from 70, its size is reset to 70x70.
		builder.Update = () => {
			if (uiTexture == null) {
				return;
			}
			if(uiTexture.height == 70) {
				return;
			}
			uiTexture.height = 70;
			uiTexture.width = 70;
		};
		return SetRankMyFileInfo (builder, myFile);
	}
        
	/// <summary>
	/// Shared sizing and placement for both kinds of row thumbnail; it mutates and returns the
	/// builder it is given.
	/// </summary>
	private IVFGameObjectBuilder SetRankMyFileInfo (VFGameObjectBuilder builder, IVFTexture myFile)
	{
		builder.NameAndDepth = RankingDepth.MyFile;
		builder.Texture = myFile;
		builder.Width = 70;
		builder.Height = 70;
		builder.LocalPosition = new VFPosition (-175f, 0f, 0f);
		return builder;
	}

	/// <summary>
	/// These values match the ints stored in SessionManager.Matching.TabType, which every tab check
	/// compares against.
	/// </summary>
	private enum TabType
	{
		LoveRanking = 1,
		JudgeResultMap = 2
		}

	/// <summary>
	/// Closed is the default value, so a fresh Status starts closed.
	/// </summary>
	private enum PullDownStatus
	{
		Closed,
		Opening,
		Opened,
		Closing
		}

	/// <summary>
	/// Members are passed as NameAndDepth to the static background elements.
	/// </summary>
	private enum Depth
	{
		Background,
		WhatsMatching,
		MyRankingLabel,
		MyVoteCountLabel,
		BestMatchChara,
		KissMark,
		Grade,
		GetGradeButton,
		RankingBonusTabOff,
		RankingTabOff,
		RankingBonusTabOn,
		RankingTabOn
		}

	private enum JudgeResultMapDepth
	{
		Frame,
		Icon,
		Label,
	}

	/// <summary>
	/// Members are passed as NameAndDepth to the ranking tab elements.
	/// </summary>
	private enum RankingDepth
	{
		CalculatingImage,
		CalculatingLabel,
		UpdateDate,
		CharaSelectButton,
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
		UserGradeLabel,
		UserVoteCountLabel,
		MyRank
		}
	}
