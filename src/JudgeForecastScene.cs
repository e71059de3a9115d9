/*
 * Runs the judge forecast screen, where the player assigns a different character to each forecast
 * slot and then submits or changes the forecast. The Dao getter stores the fetched
 * JudgeForecastDto in the static Dto. PanelList builds a header, a footer and a background whose
 * content depends on Dto.ForecastTermEndFlag and on whether any saved choice exists. Before the
 * deadline, SelectionCharaList is seeded from Dto.ForecastList and edited through
 * JudgeForecastPopupBuildHelper; raising IsSceneRedraw makes the background's Update start a
 * coroutine that destroys and rebuilds the slot list. The submit and change buttons copy
 * SelectionCharaList into SessionManager.Judge and run JudgeForecastExecuteDao; on result 0 they
 * reload the data and call Scene.JudgeForecast.Move().
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;
using UnityEngine;

public class JudgeForecastScene : AbstractVFScene {

	/// <summary>
	/// Set only through the Dao callback, and every builder below reads it, so it must be filled
	/// before PanelList is built.
	/// </summary>
	public static JudgeForecastDto Dto;

	//予想コンテンツキャラ選択リスト
	public static List<JudgeForecastCharaDto> SelectionCharaList;

	//予想コンテンツキャラ選択リストの選ばれていないキャラプレートのゲームオブジェクトを消す（リロード）用のフラグ
	public static bool IsSelectionBaseDestroy;

	//予想コンテンツキャラ選択リストの再描画用フラグ
	public static bool IsSceneRedraw;

	//背景のゲームオブジェクト　予想の再描画で必要
	public static GameObject BackgroundGameObject;

	protected override IVFDao Dao {
		get {
			// Each get creates a new DAO whose callback replaces the static Dto.
			return new JudgeForecastDao((dto) => {
				Dto = dto;
			});
		}
	}

	public override IVFResourceBGM BGM {
		get {
			return ResourceBGM.BGM08;
		}
	}

	public override IList<IVFPanelBuilder> PanelList {
		get {
			// The reset matters because InitCreateSelectionNamePlateBaseBuilder appends one entry
			// per slot and indexes by Count-1, which matches slot i only if the list starts empty.
			SelectionCharaList = new List<JudgeForecastCharaDto>();
			IsSelectionBaseDestroy = false;
			return new List<IVFPanelBuilder> {
				HeaderBuildHelper.CreateCommonHeaderPanel(),
				FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState),
				CreateBackgroundPanelBuilder()
				};
		}
	}

	public IEnumerator RedrawForecastSceneCoroutine() {
		// The old slot base's IsDestroy check returns this flag; it stays true for 0.1 seconds,
		// then is cleared before the new base is created so the replacement, which uses the same
		// check, survives.
		IsSelectionBaseDestroy = true;
		yield return new WaitForSeconds(0.1f);
		IsSelectionBaseDestroy = false;
		// BackgroundGameObject was stored by the background's AddSetting hook and is passed to
		// Create for the rebuilt base.
		RedrawSelectionNamePlateBaseBuilder().Create(BackgroundGameObject);
	}

	#region IVFPanelBuilder
	private IVFPanelBuilder CreateBackgroundPanelBuilder() {
		return new VFPanelBuilder {
			NameAndDepth = PanelDepth.Background,
			Children = { CreateBackgroundBuilder() }
		};
	}

	private IVFGameObjectBuilder CreateBackgroundBuilder() {

		VFGameObjectBuilder backGround = new VFGameObjectBuilder();
		backGround.NameAndDepth = Depth.Background;
		backGround.Texture = JudgeForecastTexture.Background;
		backGround.LocalPosition = new VFPosition(0f, 0f, 0f);
		backGround.AddSetting += (gameObject) => {
			// Kept so RedrawForecastSceneCoroutine can recreate the slot list under the background
			// later.
			BackgroundGameObject = gameObject;
		};
		backGround.Children.Add(CreateWhatsForecastButtonBuilder());
		backGround.Children.Add(CreateOtokoFileIcon());
		backGround.Children.Add(CreateOtokoFileRarityLabel(Dto.ForecastPerfectCharaFileRarity));
		backGround.Children.Add(CreateForecastLimitLabelBuilder());
		// Before the deadline the slot list is editable and redrawn on request; after it, the view
		// depends on whether a forecast was saved.
		if (!Dto.ForecastTermEndFlag) {
			//予想期限内受付中の処理
			//Update毎にリロードするかどうかを調べる
			//コルーチンがUpdateと同じように二重に再生されないように記載

			backGround.Update += () => {
				// The flag is cleared before the coroutine starts, so one request starts exactly
				// one redraw even though Update runs every frame.
				if (IsSceneRedraw) {
					IsSceneRedraw = false;
					VFSceneManager.SceneController.StartCoroutine(RedrawForecastSceneCoroutine());
				}
			};
			backGround.Children.Add(InitCreateSelectionNamePlateBaseBuilder());
		} else {
			//予想期限終了後の処理
			if (IsForecastSaved()) {
				// After the deadline a saved forecast shows its slots without click handlers; with
				// no saved choice, only the cover is shown.
				backGround.Children.Add(CreateTermEndSelectionNamePlateBaseBuilder());
			}else {
				backGround.Children.Add(CreateTermEndForecastCoverBuilder());
			}
			backGround.Children.Add(CreateTermEndResultAnnouncementDateLabelBaseBuilder());
			backGround.Children.Add(CreateTermEndResultAnnouncementDateLabelBuilder());
		}
		return backGround;
	}

	/// <summary>
	/// 予想対象キャラ選択リストの初期描画
	/// </summary>
	/// <returns></returns>
	private IVFGameObjectBuilder InitCreateSelectionNamePlateBaseBuilder() {

		VFGameObjectBuilder namePlateBase = new VFGameObjectBuilder();
		namePlateBase.NameAndDepth = Depth.NamePlateBase;
		namePlateBase.Texture = JudgeForecastTexture.NamePlateBase;

		float nextPos = 102;
		for (int i = 0; i < Dto.ForecastList.Count; i++) {
			//選択リストにDtoリストの値を入れる
			SelectionCharaList.Add(new JudgeForecastCharaDto());
			// selectionNum equals i because PanelList empties the list first, and each slot starts
			// as a copy of the saved server choice.
			int selectionNum = SelectionCharaList.Count - 1;
			SelectionCharaList[selectionNum].CharaId = Dto.ForecastList[selectionNum].CharaId;
			SelectionCharaList[selectionNum].CharaNameplateFileName = Dto.ForecastList[selectionNum].CharaNameplateFileName;

			// An empty slot (CharaId 0) gets the default plate at full scale, and a chosen one
			// gets its downloaded nameplate at 0.9 scale. Plates step down 69 units from 102: 102,
			// 33, -36 and so on.
			if (Dto.ForecastList[i].CharaId == 0) {
				namePlateBase.Children.Add(CreateSelectionNamePlateBuilder(i, new VFPosition(34, nextPos, 0), JudgeForecastTexture.NamePlateDefault, new Vector3(1f, 1f)));
			} else {
				namePlateBase.Children.Add(CreateSelectionNamePlateBuilder(i, new VFPosition(34, nextPos, 0), new DlTexture(Dto.ForecastList[i].CharaNameplateFileName), new Vector3(0.9f, 0.9f)));
			}
			nextPos -= 69;
		}
		// A saved forecast shifts the base to -60 and offers the change button; otherwise the base
		// sits at -25 with the submit button and cost text.
		if (IsForecastSaved()) {
			namePlateBase.LocalPosition = new VFPosition(0f, -60f, 0f);
			namePlateBase.Children.Add(CreateForecastChangeButtonBuilder());
			namePlateBase.Children.Add(CreateForecastedCharaPlateBuilder());
		} else {
			namePlateBase.LocalPosition = new VFPosition(0f, -25f, 0f);
			namePlateBase.Children.Add(CreateForecastButtonBuilder());
			namePlateBase.Children.Add(CreateNeedJudgeCardTextBuilder());
		}

		namePlateBase.IsDestroy += () => IsSelectionBaseDestroy;

		return namePlateBase;
	}

	/// <summary>
	/// 予想対象キャラ選択リストのやり直し描画（予想変更時用）
	/// </summary>
	/// <returns></returns>
	private IVFGameObjectBuilder RedrawSelectionNamePlateBaseBuilder() {

		VFGameObjectBuilder namePlateBase = new VFGameObjectBuilder();
		namePlateBase.NameAndDepth = Depth.NamePlateBase;
		namePlateBase.Texture = JudgeForecastTexture.NamePlateBase;

		float nextPos = 102;
		// Same layout as the initial build, but slots come from the edited SelectionCharaList
		// instead of Dto, so unsaved picks are shown; IsForecastSaved still reads Dto, so the
		// choice of button follows the server state.
		for (int i = 0; i < SelectionCharaList.Count; i++) {
			if (SelectionCharaList[i].CharaId == 0) {
				namePlateBase.Children.Add(CreateSelectionNamePlateBuilder(i, new VFPosition(34, nextPos, 0), JudgeForecastTexture.NamePlateDefault, new Vector3(1f, 1f)));
			} else {
				namePlateBase.Children.Add(CreateSelectionNamePlateBuilder(i, new VFPosition(34, nextPos, 0), new DlTexture(SelectionCharaList[i].CharaNameplateFileName), new Vector3(0.9f, 0.9f)));
			}
			nextPos -= 69;
		}
		if (IsForecastSaved()) {
			namePlateBase.LocalPosition = new VFPosition(0f, -60f, 0f);
			namePlateBase.Children.Add(CreateForecastChangeButtonBuilder());
			namePlateBase.Children.Add(CreateForecastedCharaPlateBuilder());
		} else {
			namePlateBase.LocalPosition = new VFPosition(0f, -25f, 0f);
			namePlateBase.Children.Add(CreateForecastButtonBuilder());
			namePlateBase.Children.Add(CreateNeedJudgeCardTextBuilder());
		}

		namePlateBase.IsDestroy += () => IsSelectionBaseDestroy;

		return namePlateBase;
	}

	/// <summary>
	/// 予想対象キャラ選択リストの個別の名前ボタン
	/// </summary>
	/// <returns></returns>
	private IVFGameObjectBuilder CreateSelectionNamePlateBuilder(int index, VFPosition position, IVFTexture namePlate ,Vector3 scale) {
		
		var nameplate = new VFButtonBuilder {
			NameAndDepth = Depth.NamePlateButton,
			Texture = namePlate,
			LocalPosition = position,
			LocalScale = scale
		};
		//予想期限後は変更できないようにする
		if (!Dto.ForecastTermEndFlag) {
			// index is the loop value captured per plate, so each plate opens the popup for its
			// own slot.
			nameplate.OnClick += () => {
				JudgeForecastPopupBuildHelper.Create(index);
			};
		}
		return nameplate;
	}

	private IVFGameObjectBuilder CreateForecastButtonBuilder() {

		var forecastButton = new VFButtonBuilder();
		forecastButton.NameAndDepth = Depth.ForecastButton;

		// The submit handler is attached only when every slot holds a different character;
		// otherwise the off texture is shown and no click handler is attached.
		if (IsForecastSelectComplete()) {
			//選択完了時のボタン
			forecastButton.Texture = JudgeForecastTexture.ForecastButtonOn;
			forecastButton.Children.Add(CreateForecastLimitDateLabelBuilder(new VFPosition(-123, 12, 0), "#000000"));
			forecastButton.Children.Add(CreateForecastLimitTimeLabelBuilder(new VFPosition(-118, -7, 0), "#000000"));
			forecastButton.OnClick += () => {
				// Payment is chosen in order: 5 or more judge cards gives use type 1, else 250 or
				// more coins gives type 2, else type 0 and the shortage alert, with nothing sent.
				// With 3 cards and 300 coins the result is type 2.
				if (SessionManager.Judge.JudgeCardCount >= 5) {
					//予想で使用するジャッジカード５枚有
					SessionManager.Judge.ForecastUseType = 1;
				} else if (SessionManager.UserStatus.CoinCount >= 250) {
					//予想で使用するコイン２５０有
					SessionManager.Judge.ForecastUseType = 2;
				} else {
					//不足アラートポップアップ再生
					SessionManager.Judge.ForecastUseType = 0;
					CreateAlertpopup();
					return;
				}
				//SessionManager.Judgeに、選択リストSelectionCharaListから値を入れる
				SessionManager.Judge.ForecastChoiceList = new List<int>();
				for (int i = 0; i < SelectionCharaList.Count; i++) {
					SessionManager.Judge.ForecastChoiceList.Add(SelectionCharaList[i].CharaId);
				}

				string text;
				if (SessionManager.Judge.ForecastUseType == 1) {
					text = "ジャッジカードを\n[e3007d]5枚[000000]使用して予想しますか？";
				} else {
					text = "[000000]ジャッジカードが足りません\n[e3007d]250コイン[000000]を使用して\n予想しますか？";
				}
				string subText = "※予想後、変更は何度でも可能です";

				// The request is sent only from the confirm popup's callback. A non-zero result
				// shows the shortage alert, while 0 shows the done popup, reloads the forecast
				// data and calls Scene.JudgeForecast.Move().
				JudgePopupBuildHelper.CreateForecastcardCoinUseConfirmPopup(text, subText, () => {
					new JudgeForecastExecuteDao((result) => {
						if (result == 0) {
							JudgePopupBuildHelper.CreateForecastDonePopup("予想が完了しました", () => {
								new JudgeForecastDao((result2) => {
									Scene.JudgeForecast.Move();
								}).Execute();
							});
						} else {
							CreateAlertpopup();
						}
					}).Execute();
				});
			};
		}else {
			//未選択時のボタン
			forecastButton.Texture = JudgeForecastTexture.ForecastButtonOff;
			forecastButton.Children.Add(CreateForecastLimitDateLabelBuilder(new VFPosition(-116, 15, 0), "#ffffff"));
			forecastButton.Children.Add(CreateForecastLimitTimeLabelBuilder(new VFPosition(-112, -3, 0), "#ffffff"));
		}

		forecastButton.LocalPosition = new VFPosition(0f, -236f, 0f);
		return forecastButton;
	}

	private void CreateAlertpopup() {
		// The second message is formatted with Dto.NeedJudgeCardAmount and Dto.NeedCoinAmount as
		// arguments 0 and 1.
		ShopPopupBuildHelper.CreateAlertPopup(
			Message.ShortageCoinAndJudgeCard1,
			new VFMessage(
				string.Format(
					Message.ShortageCoinAndJudgeCard2.Message,
					Dto.NeedJudgeCardAmount,
					Dto.NeedCoinAmount
					)
				),
				ShopAtlas.PopupButtonGoCoinShop,
				() => {
					ShopBuildHelper shopBuildHelper = new ShopBuildHelper();
					// If ShopScene.IsAgeChoiceDone is false, only
					// ShopBaseBuildHelper.IsBaseDestroy is set and the coin shop is not opened.
					if (!ShopScene.IsAgeChoiceDone) {
						ShopBaseBuildHelper.IsBaseDestroy = true;
						return;
					}else {
						shopBuildHelper.CreateCoinShop();
					}
				}
		);
	}

	/// <summary>
	/// 選択変更が可能な時のボタン
	/// </summary>
	private IVFGameObjectBuilder CreateForecastChangeButtonBuilder() {
		var forecastButton = new VFButtonBuilder() {
			NameAndDepth = Depth.ForecastButton,
			LocalPosition = new VFPosition(0, -202, 0)
		};

		if (IsForecastSelectComplete()) {
			//選択完了時のボタン
			forecastButton.Texture = JudgeForecastTexture.ChangeButtonOn;
			forecastButton.OnClick += () => {
				//SessionManager.Judgeに、選択リストSelectionCharaListから値を入れる
				SessionManager.Judge.ForecastUseType = Dto.UseType;
				SessionManager.Judge.ForecastChoiceList = new List<int>();
				for (int i = 0; i < SelectionCharaList.Count; i++) {
					SessionManager.Judge.ForecastChoiceList.Add(SelectionCharaList[i].CharaId);
				}
				new JudgeForecastExecuteDao((result) => {
					if (result == 0) {
						JudgePopupBuildHelper.CreateForecastDonePopup("予想内容を変更しました", () => {
							new JudgeForecastDao((result2) => {
								Scene.JudgeForecast.Move();
							}).Execute();
						});
					}
					else {
						CreateAlertpopup();
					}
				}).Execute();
			};
		}else {
			//未選択時のボタン
			forecastButton.Texture = JudgeForecastTexture.ChangeButtonOff;
		}
		return forecastButton;
	}

	/// <summary>
	/// 予想説明用ウェブビューボタン
	/// </summary>
	private IVFGameObjectBuilder CreateWhatsForecastButtonBuilder() {
		var explainButton = new VFButtonBuilder {
			NameAndDepth = Depth.WhatsForecastButton,
			Texture = JudgeForecastTexture.ExplainButton,
			Position = new VFPosition(196, 307, 0),
			SE = ResourceSE.SE_01
		};
		explainButton.AddSetting += ButtonUtility.PressedScaleUpEffect;
		explainButton.OnClick += () => {
			new WebViewBuilder() {
				Url = Dto.JudgeForecastInfoUrl
			}.Create();
		};

		return explainButton;
	}

	/// <summary>
	/// 予想での完全指名ガチャアイコンイメージ
	/// </summary>
	private static VFGameObjectBuilder CreateOtokoFileIcon() {
		// 絵柄
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.StoryIcon,
			LocalPosition = new VFPosition(-168f, 210, 0),
			Texture = Dto.ForecastPerfectCharaFileThumbnail,
			Width = 72,
			Height = 72,
			HasBoxCollider = false,
		};
	}

	/// <summary>
	/// 絵柄のレアリティを表示
	/// </summary>
	/// <param name="rarityCount"></param>
	private static VFLabelBuilder CreateOtokoFileRarityLabel(int rarityCount) {

		StringBuilder rarityString = new StringBuilder();
		// Appends one star per rarity point, so 3 gives three stars, and zero or a negative count
		// gives an empty label.
		for(int i = 0; i < rarityCount; i++) {
			rarityString.Append("★");
		}

		return new VFLabelBuilder {
			NameAndDepth = Depth.Rarity,
			Message = new VFMessage(rarityString.ToString()),
			FontSize = 14,
			Height = 20,
			Width = 100,
			FontColor = StringUtil.HexToColor("#d4870a"),
			LocalPosition = new VFPosition(-182, 169, 0),
			Alignment = NGUIText.Alignment.Right,
			Overflow = UILabel.Overflow.ClampContent
		};
	}

	/// <summary>
	/// 予想締め切り時刻
	/// </summary>
	private IVFGameObjectBuilder CreateForecastLimitLabelBuilder() {

		return new VFLabelBuilder {
			NameAndDepth = Depth.ForecastLimitLabel,
			LocalPosition = new VFPosition(0, 147f, 0),
			Message = StringUtil.AddBoldTags(
				new VFMessage("[fff100]予想期限：" + DateTime.Parse(SessionManager.Judge.ForecastEndDate).ToString("M月d日 H:mm まで"))),
			FontSize = 20,
			Width = 400,
			Height = 40,
			Alignment = NGUIText.Alignment.Center,
		};
	}

	/// <summary>
	/// ジャッジカード5枚かコイン250枚消費
	/// </summary>
	private IVFGameObjectBuilder CreateNeedJudgeCardTextBuilder() {
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.NeedCardCoinText,
			LocalPosition = new VFPosition(0, -170, 0),
			Texture = JudgeForecastTexture.NeedJudgeCardText
		};
	}

	/// <summary>
	/// 予想したキャラプレート
	/// </summary>
	private IVFGameObjectBuilder CreateForecastedCharaPlateBuilder() {
		var yourCharaPlate = new VFGameObjectBuilder {
			NameAndDepth = Depth.ForecastLimitLabel,
			Texture = JudgeForecastTexture.ForecastCharaText,
			LocalPosition = new VFPosition(0, 166, 0)
		};

		return yourCharaPlate;
	}

	/// <summary>
	/// 予想期限ラベル・日付
	/// </summary>
	private IVFGameObjectBuilder CreateForecastLimitDateLabelBuilder(VFPosition position, string color) {
		return new VFLabelBuilder {
			NameAndDepth = Depth.ForecastLimitLabel,
			LocalPosition = position,
			MaxLine = 1,
			FontSize = 20,
			LocalEulerAngles = new Vector3(0, 0, 10),
			Height = 20,
			Width = 70,
			Message = Dto.ForecastLimitDate,
			FontColor = StringUtil.HexToColor(color)
		};
	}

	/// <summary>
	/// 予想期限ラベル・時刻
	/// </summary>
	private IVFGameObjectBuilder CreateForecastLimitTimeLabelBuilder(VFPosition position, string color) {
		return new VFLabelBuilder {
			NameAndDepth = Depth.ForecastLimitLabel,
			LocalPosition = position,
			MaxLine = 1,
			FontSize = 12,
			LocalEulerAngles = new Vector3(0, 0, 10),
			Height = 20,
			Width = 70,
			Message = Dto.ForecastLimitTime,
			FontColor = StringUtil.HexToColor(color)
		};
	}

	/// <summary>
	/// 予想対象キャラ選択リストの初期描画　予想期限後版
	/// </summary>
	/// <returns></returns>
	private IVFGameObjectBuilder CreateTermEndSelectionNamePlateBaseBuilder() {


		VFGameObjectBuilder namePlateBase = new VFGameObjectBuilder();
		namePlateBase.NameAndDepth = Depth.NamePlateBase;
		namePlateBase.Texture = JudgeForecastTexture.NamePlateBase;
		namePlateBase.LocalPosition = new VFPosition(0f, -60f, 0f);
		

		namePlateBase.Children.Add(CreateTermEndYourForecastPlateBuilder());

		float nextPos = 102;
		for (int i = 0; i < Dto.ForecastList.Count; i++) {
			// Every slot uses the downloaded nameplate with no empty-slot default, and the caller
			// takes this path only when IsForecastSaved found a non-zero choice. Because
			// Dto.ForecastTermEndFlag is true here, CreateSelectionNamePlateBuilder attaches no
			// click handler.
			namePlateBase.Children.Add(CreateSelectionNamePlateBuilder(i, new VFPosition(34, nextPos, 0), new DlTexture(Dto.ForecastList[i].CharaNameplateFileName), new Vector3(0.9f, 0.9f)));
			nextPos -= 69;
		}

		return namePlateBase;
	}

	/// <summary>
	/// 予想期限後・未予想時のカバー
	/// </summary>
	private IVFGameObjectBuilder CreateTermEndForecastCoverBuilder() {

		var yourPlateCover = new VFGameObjectBuilder {
			NameAndDepth = Depth.ForecastLimitLabel,
			Texture = JudgeForecastTexture.ForecastTermEndCover,
			LocalPosition = new VFPosition(0, -64f, 0)
		};


		return yourPlateCover;
	}

	/// <summary>
	/// 予想した人の名前プレート・予想期限前だったら隠れる
	/// </summary>
	private IVFGameObjectBuilder CreateTermEndYourForecastPlateBuilder() {

		var yourPlate = new VFGameObjectBuilder {
			NameAndDepth = Depth.ForecastLimitLabel,
			Texture = JudgeForecastTexture.YourForecastText,
			LocalPosition = new VFPosition(0, 174f, 0)
		};

		return yourPlate;
	}

	/// <summary>
	/// 結果発表日ベース
	/// </summary>
	private IVFGameObjectBuilder CreateTermEndResultAnnouncementDateLabelBaseBuilder() {

		var dateBase = new VFGameObjectBuilder {
			NameAndDepth = Depth.ResultAnnounceDateBase,
			Texture = JudgeForecastTexture.ResultAnnounceDateBase,
			LocalPosition = new VFPosition(0, -293, 0)
		};
		return dateBase;
	}

	/// <summary>
	/// 結果発表日
	/// </summary>
	private IVFGameObjectBuilder CreateTermEndResultAnnouncementDateLabelBuilder() {

		var dateLabel = new VFLabelBuilder {
			NameAndDepth = Depth.ResultAnnounceDateLabel,
			LocalPosition = new VFPosition(52f, -281f, 0f),
			LocalEulerAngles = new Vector3(0, 0, 1.6f),
			Message = StringUtil.AddBoldTags(new VFMessage("[ffffff]" + Dto.ResultAnnouncementDateText)),
			FontSize = 40,
			Width = 450,
			Height = 50,
			Alignment = NGUIText.Alignment.Center
		};
		return dateLabel;
	}
	#endregion

	//予想済みかどうかの判定メソッド
	private bool IsForecastSaved() {
		// Reads the server data in Dto, not SelectionCharaList, and returns true as soon as any
		// saved slot has a non-zero CharaId, so local edits do not change it.
		bool saved = false;
		for (int i = 0; i < Dto.ForecastList.Count; i++) {
			if (Dto.ForecastList[i].CharaId != 0) {
				saved = true;
				break;
			}
		}
		return saved;
	}

	/// <summary>
	/// 選択が完了したかどうかの判定メソッド
	/// </summary>
	/// <returns></returns>
	private bool IsForecastSelectComplete() {

		//全て選択されているかどうか
		for(int i = 0; i < SelectionCharaList.Count; i++) {
			// Any unchosen slot (CharaId 0) fails the check, while an empty list passes both loops
			// and counts as complete.
			if(SelectionCharaList[i].CharaId == 0) {
				return false;
			}
		}

		//全員違うキャラを選択しているかどうか（キャラごとの選択人数リストを作りチェック）
		for (int i = 0; i < SelectionCharaList.Count; i++) {
			int thisCharaId = SelectionCharaList[i].CharaId;
			int thisCharaSelectValue = 0;
			// Counts how often each ID appears, so slots 2,4,2 give a count of 2 for ID 2 and the
			// check fails; the pairwise scan grows with the square of the slot count.
			for (int j = 0; j < SelectionCharaList.Count; j++) {
				if(thisCharaId == SelectionCharaList[j].CharaId) {
					thisCharaSelectValue++;
				}
			}
			if(thisCharaSelectValue > 1) {
				return false;
			}
		}


		return true;
	}

	private enum Depth {
		Background,
		NamePlateBase,
		WhatsForecastButton,
		NamePlateButton,
		ForecastButton,
		ForecastLimitLabel,
		NeedCardCoinText,

		ForecastTermEndCover,
		ResultAnnounceDateBase,
		ResultAnnounceDateLabel,

		StoryIcon,
		Rarity,
	}

}
