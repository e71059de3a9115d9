/*
 * Builds the evidence bar footer for the story seek and SNS screens and keeps it in step with the
 * player's gained evidence. An evidence DAO loads rows and hands them to a callback, which stores
 * them in static fields and builds a panel. The panel holds a background, a label, a close button,
 * and "update parts": the gained count text plus a row of icon buttons. Static flags and statuses
 * are shared between click handlers and builder delegates, and they drive the hint box slide, the
 * rebuild of the update parts after UpdateGainState, and the completion panel.
 * SessionManager.EvidenceBar.EvidenceIdList must be set before the callback builds anything,
 * because icons and totals are filtered and counted against it.
 */
using UnityEngine;
using LANNEZO.Core;
using System.Linq;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 証拠バービルドヘルパー
/// </summary>
public static class EvidenceBarBuildHelper
{
	#region 列挙

	/// <summary>
	/// 表示優先度
	/// </summary>
	private enum Depth
	{
		/// <summary>
		/// Values count up from HintBox = 0 to CompletePrefab = 11 and are passed as NameAndDepth,
		/// so reordering members changes the value each builder receives.
		/// </summary>
		HintBox = 0,
		HintLabel,
		Background,
		Label,
		UpdateParts,
		Line,
		CloseButton,
		HintBoxMask,
		SmallIcon,
		CompleteMask,
		SceneMoveButton,
		CompletePrefab
	}

	/// <summary>
	/// ヒントボックスのステータス
	/// </summary>
	private enum HintStatus
	{
		/// <summary>
		/// Destroy means no hint box exists. SlideIn is set when the box is created and becomes
		/// Apparent once it reaches DisplayPositionY. SlideOut moves the box down to
		/// DestroyPositionY and then returns to Destroy.
		/// </summary>
		Destroy = 0,
		Apparent,
		SlideIn,
		SlideOut
	}

	#endregion

	#region フィールド

	// 証拠リスト
	private static IList<EvidenceDto> EvidenceList = null;

	// 現在の証拠ID
	private static int CurrentEvidenceId = 0;

	// ヒントボックスのステータス
	private static HintStatus Status { get; set; }
	
	// ポジション
	private static VFPosition Position;

	// バーに表示されている位置
	private static int PositionCounter = 0;

	// 新たに生成する親ゲームオブジェクト
	private static GameObject ParentGameobject;

	// ヒントボックスのゲームオブジェクト
	private static GameObject HintGameobject	= null;

	// ヒントのポジション
	private const float DisplayPositionY = -238f;
	/// <summary>
	/// A hint box travels 212 units between these two values. At SlideSpeed 500 per second, that
	/// takes about 0.42 seconds each way.
	/// </summary>
	private const float DestroyPositionY = -450f;

	// スライド速度
	private const float SlideSpeed = 500f;

	// 取得状態が更新されるボタンのスタート位置
	private const float StartPositionX = -100f;
	
	// 取得状態が更新されるボタンの位置変動
	private const float UpDateEvidencePositionX = 58f;

	/// <summary>
	/// Each flag is returned by one builder's IsDestroy delegate: hint mask, hint label, update
	/// parts and complete mask. Each is cleared again in that builder's AfterDestroy.
	/// </summary>
	private static bool IsHintDestroy		= false;
	private static bool IsHintTextDestroy	= false;
	private static bool IsUpdatePartsDestroy= false;
	private static bool IsCompleteMaskDestroy= false;
	
	#endregion

	#region パブリック関数

	/// <summary>
	/// ストーリー捜査証拠件数IDリストを初期化する
	/// </summary>
	/// <param name="evidenceList">Evidence list.</param>
	public static void InitStorySeekEvidenceIdList(List<int> evidenceList)
	{
		// The list is stored as given. Icon filtering, the count denominator and the completion
		// check all read it later.
		SessionManager.EvidenceBar.EvidenceIdList = evidenceList;
	}

	/// <summary>
	/// ストーリー捜査証拠バーを生成する
	/// EFFECTから取得した証拠件数に該当するEVIDENCEから画像を取得し、証拠を表示する
	/// </summary>
	public static void CreateStorySeekBar()
	{
		// Rows from the evidence database go to SeekDaoCallback, which returns early on an empty
		// result and otherwise builds the bar.
		EvidenceDao dao = new EvidenceDao(
			ResourceSqlite.Evidence,
			SeekDaoCallback
		);
		dao.Execute();
	}

	/// <summary>
	/// ストーリーSNS証拠バーを生成する
	/// EFFECTから取得した証拠件数IDリストに該当するEVIDENCEから画像を取得し、証拠を表示する
	/// </summary>
	public static void CreateStorySnsBar()
	{
		// On success, the callback only logs the size of the session ID list. A false result is
		// just logged, and the evidence DAO below still runs.
		GetEvidenceIdFromEffectDao getDao = new GetEvidenceIdFromEffectDao(
			ResourceSqlite.StorySns,
			delegate(bool result) {
				if(result){
					Debug.Log ("証拠件数:" + SessionManager.EvidenceBar.EvidenceIdList.Count);
				}else{
					Debug.Log ("証拠件数IDなし");
				}
			}
		);
		getDao.Execute();

		EvidenceDao dao = new EvidenceDao(
			ResourceSqlite.Evidence,
			SnsDaoCallback
		);
		dao.Execute();
	}

	/// <summary>
	/// 証拠バー取得フラグを更新する
	/// </summary>
	/// <param name="evidenceId">Evidence identifier.</param>
	public static void UpdateGainState(int evidenceId)
	{
		//証拠IDの取得フラグを立てる
		EvidenceBarPrefs.Gain (evidenceId);
		// 証拠枚数に1足す
		EvidenceBarPrefs.GainEvidenceCount = EvidenceBarPrefs.GainEvidenceCount + 1;

		// Raising this flag makes the update parts' IsDestroy delegate return true. Their
		// AfterDestroy then rebuilds them with the new gained state and checks for completion.
		IsUpdatePartsDestroy = true;
	}

	#endregion

	#region プライベート関数

	/// <summary>
	/// 証拠を取得するダオコールバック（捜査状態）
	/// </summary>
	/// <param name="evidenceList">Evidence list.</param>
	private static void SeekDaoCallback(IList<EvidenceDto> evidenceList)
	{
		// Resetting CurrentEvidenceId to 0 means no icon counts as the one whose hint or detail is
		// showing. With zero rows, nothing is built.
		EvidenceList = evidenceList;
		CurrentEvidenceId = 0;
		if(EvidenceList.Count == 0){
			return;
		}
		// SetCommonPanel's prefs checks run here, while the builder tree is assembled, before any
		// icon reads the gained flags.
		CreateSeekBarPanel().Create();
	}

	/// <summary>
	/// シークバーパネルを作成
	/// </summary>
	/// <returns>The seek bar panel.</returns>
	private static IVFPanelBuilder CreateSeekBarPanel()
	{
		VFPanelBuilder builder = SetCommonPanel();

		builder.Children.Add(CreateSeekBarBuilder());

		return builder;
	}

	/// <summary>
	/// 証拠バーを作成
	/// </summary>
	/// <returns>The seek bar builder.</returns>
	private static IVFGameObjectBuilder CreateSeekBarBuilder()
	{
		var builder = SetCommonGameObject();

		builder.Children.Add(CreateSeekCloseButtonBuilder());

		return builder;
	}

	/// <summary>
	/// シーク用閉じるボタンを作成
	/// </summary>
	/// <returns>The seek close button builder.</returns>
	private static IVFGameObjectBuilder CreateSeekCloseButtonBuilder()
	{
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.CloseButton;

		// The story type is compared by name string. StorySeek gets SeekCloseButton; every other
		// type gets the DoubtTwo sprite and, on click, the SeekClose message.
		if(SessionManager.Story.StoryTypeName == Scene.Name.StorySeek.ToString()){
			builder.Sprite = EvidenceBarAtlas.SeekCloseButton;
		}else{
			builder.Sprite = EvidenceBarAtlas.DoubtTwoSeekCloseButton;
		}
		builder.SE = ResourceSE.SE_01;
		builder.Position = new VFPosition(-189f, -385f, 0f);

		// Both popups offer My Page and Continue; only the yes delegate moves scenes, and the no
		// action is null.
		builder.OnClick += delegate{
			if(SessionManager.Story.StoryTypeName == Scene.Name.StorySeek.ToString()){
				PopupBuildHelper.CreateCommonYesNoPopup(Message.SeekRoomClose, PopUpAtlas.ButtonPopupMypage, PopUpAtlas.ButtonPopupContinue, delegate { SceneMoveUtil.MyPageSceneMove(); }, null, PopUpAtlas.CommonMaskBackground);
			}else{
				PopupBuildHelper.CreateCommonYesNoPopup(Message.SeekClose, PopUpAtlas.ButtonPopupMypage, PopUpAtlas.ButtonPopupContinue, delegate { SceneMoveUtil.MyPageSceneMove(); }, null, PopUpAtlas.CommonMaskBackground);
			}
		};

		// The button responds only once RegStep is at least TUTORIAL_TD16.
		builder.IsEnabled += delegate() {
			if (SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TD16) {
				return true;
			}

			return false;
		};

		return builder;
	}

	/// <summary>
	/// 証拠を取得するダオコールバック（SNS状態の捜査）
	/// </summary>
	/// <param name="evidenceList">Evidence list.</param>
	private static void SnsDaoCallback(IList<EvidenceDto> evidenceList)
	{
		EvidenceList = evidenceList;
		CurrentEvidenceId = 0;
		if(EvidenceList.Count == 0){
			return;
		}
		// Same flow as the seek callback; only the close button differs.
		CreateSnsBarPanel().Create();
	}

	/// <summary>
	/// シークバーパネルを作成
	/// </summary>
	/// <returns>The Sns bar panel.</returns>
	private static IVFPanelBuilder CreateSnsBarPanel()
	{
		VFPanelBuilder builder = SetCommonPanel();

		builder.Children.Add(CreateSnsBarBuilder());

		return builder;
	}

	/// <summary>
	/// 証拠バーを作成
	/// </summary>
	/// <returns>The Sns bar builder.</returns>
	private static IVFGameObjectBuilder CreateSnsBarBuilder()
	{
		var builder = SetCommonGameObject();
		
		builder.Children.Add(CreateSnsCloseButtonBuilder());
		
		return builder;
	}

	/// <summary>
	/// Sns用閉じるボタンを作成
	/// </summary>
	/// <returns>The Sns close button builder.</returns>
	private static IVFGameObjectBuilder CreateSnsCloseButtonBuilder()
	{
		VFButtonBuilder builder = new VFButtonBuilder();
		builder.NameAndDepth = Depth.CloseButton;
		
		// Unlike the seek button, the sprite and popup message do not depend on the story type.
		builder.Sprite = EvidenceBarAtlas.SnsCloseButton;
		builder.SE = ResourceSE.SE_01;
		builder.Position = new VFPosition(-189f, -385f, 0f);
		
		builder.OnClick += delegate{

			PopupBuildHelper.CreateCommonYesNoPopup(Message.SearchCloose, PopUpAtlas.ButtonPopupMypage, PopUpAtlas.ButtonPopupContinue, delegate { SceneMoveUtil.MyPageSceneMove(); }, null, PopUpAtlas.CommonMaskBackground);
		};

		// Same RegStep gate as the seek close button.
		builder.IsEnabled += delegate() {
			if (SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TD16) {
				return true;
			}
			
			return false;
		};

		return builder;
	}

	/// <summary>
	/// パネル共通設定
	/// </summary>
	/// <returns>The common panel.</returns>
	private static VFPanelBuilder SetCommonPanel()
	{
		//バーに表示されている位置
		PositionCounter = 0;

		// パネル作成
		VFPanelBuilder builder = new VFPanelBuilder();
		// The three prefs checks below run in this order. Example: prefs hold story 5 and the
		// session story is 7. ResetPrefs clears everything and sets InitFlag. The InitFlag step
		// then records 7 and clears the flag. Returning to story 7 later skips both steps, so
		// gained flags are kept.
		builder.NameAndDepth = PanelDepth.EvidenceBar;

		if (EvidenceBarPrefs.StoryId != SessionManager.Story.StoryId)
		{
			// 証拠バーPrefs初期化
			EvidenceBarPrefs.ResetPrefs();
		}

		//スタートフラグが立っていたら取得フラグを初期化する
		if (EvidenceBarPrefs.InitFlag) {
			InitGainState();
		}

		//破棄時に最初から表示するフラグが立っていたら証拠バーの初期化をする
		if (EvidenceBarPrefs.CompleteFlag) {
			// ResetPrefs always sets CompleteFlag false, so this branch runs only when the flag
			// was true and neither reset above happened. That includes a first run, since the flag
			// defaults to true. It then leaves StoryId 0 and InitFlag true, so the next build
			// resets again and records the story.
			EvidenceBarPrefs.ResetPrefs();
		}

		return builder;
	}
	
	/// <summary>
	/// 証拠取得状態初期化
	/// 同じストーリーの捜査に繰り返し参加した時のみ戻らない。
	/// ストーリーが切り替わった時は、証拠取得状態が初期状態に戻る。
	/// </summary>
	private static void InitGainState()
	{
		// ストーリーID更新
		EvidenceBarPrefs.StoryId = SessionManager.Story.StoryId;
		// Only the count and InitFlag are cleared here. The gained dictionary is emptied by
		// ResetPrefs, which is what sets InitFlag true in the shown code.
		EvidenceBarPrefs.GainEvidenceCount = 0;
		EvidenceBarPrefs.InitFlag = false;
	}

	/// <summary>
	/// 証拠バー共通設定
	/// </summary>
	/// <returns>The common game object.</returns>
	private static VFGameObjectBuilder SetCommonGameObject()
	{
		// 証拠Barの設定
		var builder = new VFGameObjectBuilder ();
		// The bar spans the display width at footer height. Its centre is placed half a footer
		// height above DisplayBottom.
		builder.NameAndDepth = Depth.Background;
		builder.Sprite = EvidenceBarAtlas.Background;
		builder.Height = (int)ScreenUtil.FooterHeight;
		builder.Width = (int)ScreenUtil.DisplayWidth;
		builder.SpriteType = UIBasicSprite.Type.Tiled;
		builder.LocalPosition = new VFPosition(0, ScreenUtil.DisplayBottom + ScreenUtil.FooterHeight/2, 0);

		// 仕切り線の表示
		builder.Children.Add (CreateLineBuilder ());

		builder.Children.Add (CreateLabelBuilder ());

		// 証拠取得パーツ（左側）の作成
		builder.Children.Add (CreateUpdatePartsBuilder ());

		// 生成時に親GameObjectを保持
		builder.AddSetting += delegate(GameObject gameObject) {
			// The rebuilt update parts and the hint mask are created under this object, so the bar
			// must already exist when either is made.
			ParentGameobject = gameObject;
		};
		
		return builder;
	}

	/// <summary>
	/// 証拠バーの仕切り線作成
	/// </summary>
	/// <returns>The line builder.</returns>
	private static IVFGameObjectBuilder CreateLineBuilder()
	{
		// Fixed size and position; it does not scale with ScreenUtil values.
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Line,
			Height = 62,
			Width = 297,
			Sprite = EvidenceBarAtlas.Line,
			Position = new VFPosition(91.5f, -385f, 0f),
			SpriteType = UIBasicSprite.Type.Sliced
		};
	}

	/// <summary>
	/// 「証拠取得状態」テキストを作成
	/// </summary>
	/// <returns>The label builder.</returns>
	private static IVFGameObjectBuilder CreateLabelBuilder()
	{
		return new VFLabelBuilder {
			NameAndDepth = Depth.Label,
			Message = Message.GainEvidenceLabel,
			Font = ResourceFont.MainFont,
			FontSize = 15,
			FontColor = Color.white,
			Width = 126,
			Height = 42,
			Alignment = NGUIText.Alignment.Center,
			MaxLine = 2,
			Overflow = UILabel.Overflow.ShrinkContent,
			LocalPosition = new VFPosition(-96, 8, 0),
		};
	}

	/// <summary>
	/// 証拠を取得するたびに破棄して更新するパーツの作成
	/// 「証拠状態」のテキスト作成、証明ボタンのスクロールビューパネル作成
	/// </summary>
	/// <returns>The update parts builder.</returns>
	private static IVFGameObjectBuilder CreateUpdatePartsBuilder ()
	{
		// Everything that changes when evidence is gained lives under this node, so destroying and
		// recreating it refreshes the count and icons together.
		var builder = new VFGameObjectBuilder ();
		builder.NameAndDepth = Depth.UpdateParts;
		builder.LocalPosition = new VFPosition(0f, 0f, 0f);

		// 証拠取得状態テキスト
		builder.Children.Add (CreateEvidenceStateBuilder());
		
		// スクロールビューパネル
		builder.Children.Add (CreateEvidenceScrollViewPanel());

		// バー更新パーツを任意タイミングで破棄する
		builder.IsDestroy += delegate {
			// While IsUpdatePartsDestroy is true, this delegate reports true; UpdateGainState is
			// where it is set.
			return IsUpdatePartsDestroy;
		};

		// ゲームオブジェクト破棄後の処理
		builder.AfterDestroy += delegate {
			// フラグを落とす
			IsUpdatePartsDestroy = false;
			// 証拠取得状態を管理する変数とボタンのポジションの初期化
			PositionCounter = 0;
			// 作り直せばアップデートできる。
			CreateUpdatePartsBuilder().Create(ParentGameobject);
			// 全ての証拠を取得していたら、完成画面を表示する。
			if(EvidenceBarPrefs.GainEvidenceCount == SessionManager.EvidenceBar.EvidenceIdList.Count){
				// The flag is cleared before rebuilding so the fresh parts are not reported for
				// destruction straight away. PositionCounter restarts at 0 so icons begin at
				// StartPositionX again. Example: with three IDs listed, the third gain makes
				// GainEvidenceCount 3, and 3 == 3 opens the completion panel.
				CreateCompleteMaskPanelBuilder().Create();
			}
		};

		return builder;
	}

	/// <summary>
	/// 証拠取得状態作成（取得している証拠数/証拠の数分母）
	/// 証拠バーに表示されている
	/// </summary>
	/// <returns>The evidence state builder.</returns>
	private static IVFGameObjectBuilder CreateEvidenceStateBuilder()
	{
		// The numerator counts keys in the gained dictionary, not GainEvidenceCount. "[ffffff]" is
		// an NGUI colour tag, so 2 of 5 shows a red "2" and a white "/5".
		return new VFLabelBuilder {
			NameAndDepth = Depth.Label,
			Message = new VFMessage (EvidenceBarPrefs.EvidenceFlagDic.Count.ToString() + "[ffffff]/" + SessionManager.EvidenceBar.EvidenceIdList.Count.ToString()),
			Font = ResourceFont.MainFont,
			FontSize = 17,
			Style = FontStyle.Normal,
			FontColor = Color.red,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ResizeFreely,
			LocalPosition = new VFPosition(-97, -25, 0),
		};
	}

	/// <summary>
	/// 証拠を取得するたびに作られるスクロールビューの作成
	/// ストーリーに含まれている証拠を表示する
	/// タップすると、証拠の内容がみれる
	/// </summary>
	/// <returns>The evidence scroll view panel.</returns>
	private static IVFPanelBuilder CreateEvidenceScrollViewPanel()
	{
		//スクロールビュー作成
		var builder = new VFScrollViewBuilder {
			NameAndDepth = PanelDepth.EvidenceBarScrollView,
			Height = 49,
			Width = 248,
			Movement = UIScrollView.Movement.Horizontal,

			//情報量が多いので、無駄なドラッグを禁止する処理
			DisableDragIfFits = SessionManager.EvidenceBar.EvidenceIdList.Count < 4 ? true : false,

			DragEffect = UIScrollView.DragEffect.Momentum,
			LocalPosition = new VFPosition(106, 2, 0),
		};

		//証拠リスト作成
		builder.Children.AddRange (CreateEvidenceBuilderList());

		// Drag is disabled-if-fits only when fewer than four IDs are listed.
		return builder;
	}

	/// <summary>
	/// ゲットしている証拠の表示
	/// </summary>
	/// <returns>The evidence builder list.</returns>
	private static IList<IVFGameObjectBuilder> CreateEvidenceBuilderList ()
	{
		// Rows are visited in DAO order, not ID list order. Only rows whose ID is in the session
		// list get an icon, and PositionCounter rises only for those, so slots stay contiguous.
		// Example: three matches give X = -100, -42 and 16.
		var builder = new List<IVFGameObjectBuilder> ();
		foreach (EvidenceDto dto in EvidenceList) {
			
			// ストーリーに含まれる証拠だったら追加
			if(SessionManager.EvidenceBar.EvidenceIdList.Contains(dto.EvidenceId)){
				
				//ゲームオブジェクトの追加
				builder.AddRange (CreateEvidenceList (dto));
				// ポジションの加算
				PositionCounter++;
			}
		}
		
		return builder;
	}

	/// <summary>
	/// スクロールビュー内のオブジェクトのリスト
	/// 今は小さいアイコンだけ
	/// </summary>
	/// <returns>The evidence list.</returns>
	private static IList<IVFGameObjectBuilder> CreateEvidenceList (EvidenceDto dto)
	{
		IList<IVFGameObjectBuilder> list = new List<IVFGameObjectBuilder> ();
		// Each row yields one icon button carrying its bar icon, enlarged image and hint.
		list.Add (CreateSmallIconBuilder (dto.EvidenceId, dto.EvidenceBarIcon, dto.ExpandImage, dto.Hint));
		return list;
	}

	/// <summary>
	///  スクロールビュー内に追加する画像付きボタン
	/// </summary>
	/// <returns>The small icon builder.</returns>
	/// <param name="evidenceId">Evidence identifier.</param>
	/// <param name="smallIcon">Small icon.</param>
	/// <param name="image">Image.</param>
	/// <param name="hint">Hint.</param>
	private static IVFGameObjectBuilder CreateSmallIconBuilder(int evidenceId, IVFTexture smallIcon, IVFTexture image, IVFMessage hint)
	{
		// 証拠を取得したかどうかに応じて「?」にするかを決める
		VFButtonBuilder builder = new VFButtonBuilder();
		// PositionCounter is read before CreateEvidenceBuilderList increments it, so the first
		// matched row gets slot 0.
		builder.NameAndDepth = Depth.SmallIcon;

		// ポジションをずらしながら、バーに生成する。
		builder.LocalPosition = new VFPosition(StartPositionX + UpDateEvidencePositionX * PositionCounter, 0, 0);
		
		// テクスチャはボタンの中に収まるサイズでないと機能しないのでこれでOK
		builder.Hover = Color.white;
		// Gained icons use the row's texture; others use the atlas UngetIcon sprite.
		builder.Pressed = Color.white;
		
		// 取得状態に応じたアイコンを表示する
		if (EvidenceBarPrefs.IsGain(evidenceId)) {
			// 取得済みアイコンをセット
			builder.Texture = smallIcon;
		}else{
			// 未取得アイコンをセット
			builder.Sprite = EvidenceBarAtlas.UngetIcon;
		}
		
		// 証拠枠をクリックしたら、ポップアップする処理
		builder.OnClick += delegate {
			// Gained state is checked at click time, not build time. A gained tap closes a fully
			// shown hint; a hint that is still sliding is left alone.
			if (EvidenceBarPrefs.IsGain(evidenceId)) {
				//ヒントが出ていたら
				if(Status == HintStatus.Apparent){
					// ヒントをここから消す処理を加える
					IsHintDestroy = true;
					// 次表示するために初期化
					Status = HintStatus.Destroy;
				}
				
				//証拠ボタンを２回以上の短いスパンで押した時の挙動を調整する処理
				switch (EvidenceDetailBuildHelper.Status) {
				// If a detail for another evidence is showing, the old one is flagged for
				// destruction and a new one opened. Tapping the same evidence again does nothing.
				case EvidenceDetailBuildHelper.EvidenceDetailSceneStatus.Apparent:
					if (CurrentEvidenceId != evidenceId) {
						EvidenceDetailBuildHelper.IsDestroy = true;
						EvidenceDetailBuildHelper.EvidenceDetailCreate(image, true);
						CurrentEvidenceId = evidenceId;
					}
					break;
				// With no detail shown, the tap opens one and remembers its ID.
				case EvidenceDetailBuildHelper.EvidenceDetailSceneStatus.Destroy:
					EvidenceDetailBuildHelper.EvidenceDetailCreate(image, true);
					CurrentEvidenceId = evidenceId;
					break;
				}
			} else {
				// ヒントを出すための処理
				switch (Status) {
				// A hint box opens only for a non-empty message and starts from DestroyPositionY.
				// Taps during SlideIn or SlideOut match no case and are ignored.
				case HintStatus.Destroy:
					// 消えてるとき
					if(!string.IsNullOrEmpty(hint.Message)){
						// ヒントのパネルを生成
						CreateHintBoxMaskBuilder(hint, DestroyPositionY).Create(ParentGameobject);
						// ステータスを表示前に変化
						Status = HintStatus.SlideIn;
						// IDを保存
						CurrentEvidenceId = evidenceId;
					}
					break;
				case HintStatus.Apparent:
					// 出現しているとき
					if(CurrentEvidenceId != evidenceId){
						// 違う証拠ボタンタップで、ヒントを即座に書き換える処理
						IsHintTextDestroy = true;
						// Only the label is replaced, under the existing hint box, so the box
						// stays in place.
						CreateHintLabelBuilder(hint).Create(HintGameobject);
						CurrentEvidenceId = evidenceId;
					}else{
						// 出現時に同じ証拠ボタンを押したら、ヒントを下におろして消す処理。
						Status = HintStatus.SlideOut;
						// Tapping the shown evidence again slides the box out. Clearing the ID
						// means the next tap compares against 0.
						CurrentEvidenceId = 0;
					}
					break;
				}
			}
		};
		
		return builder;
	}
	
	/// <summary>
	/// ヒントボックス用パネルの作成
	/// </summary>
	/// <returns>The hint box mask builder.</returns>
	private static IVFGameObjectBuilder CreateHintBoxMaskBuilder(IVFMessage hint, float startPositionY)
	{
		// Covers the body area below the header, so a tap anywhere there slides the hint down
		// while it stays clickable.
		var builder = new VFButtonBuilder{
			NameAndDepth = Depth.HintBoxMask,
			Width = (int)ScreenUtil.DisplayWidth,
			Height = (int)ScreenUtil.BodyAreaHeightOnlyHeader,
			Position = ScreenUtil.BodyAreaPositionOnlyHeader,
		};

		// 中のオブジェクトのリスト
		builder.Children.Add (CreateHintBoxBuilder(hint, startPositionY));

		builder.OnClick += delegate {
			// クリック可能にしたまま、ヒントを下におろす
			Status = HintStatus.SlideOut;
		};
		
		// The mask is removed when the slide-out reaches the bottom, or when a gained icon is
		// tapped while the hint is fully shown.
		builder.IsDestroy += delegate {
			return IsHintDestroy;
		};

		builder.AfterDestroy += delegate {
			IsHintDestroy = false;
		};
		
		return builder;
	}
	
	/// <summary>
	/// ヒントテキストボックスを作成
	/// </summary>
	/// <returns>The hint box builder.</returns>
	private static IVFGameObjectBuilder CreateHintBoxBuilder(IVFMessage hint, float startPositionY)
	{
		// The static Position is set here, moved by UpdatePosition and returned by it each time.
		Position = new VFPosition(0f, startPositionY, 0f);

		var builder = new VFGameObjectBuilder ()
		{
			NameAndDepth = Depth.HintBox,
			Sprite = EvidenceBarAtlas.HintBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			Height = 133,
			Width = (int)ScreenUtil.DisplayWidth,
			Position = Position,
			Children = {
				CreateHintLabelBuilder (hint)
			},

			UpdatePosition  = delegate() {

				// Each update moves the box by deltaTime × 500. At 60 fps that is about 8.3 units
				// per frame, so a slide takes roughly 26 frames, then Y is clamped to its target.
				// Destroy and Apparent leave the position unchanged.
				switch(Status){
				case HintStatus.SlideOut:
					if (DestroyPositionY < Position.Y) {
						Position.Y -= Time.deltaTime * SlideSpeed;
					} else {
						Position.Y = DestroyPositionY;
						Status = HintStatus.Destroy;
						//ゲームオブジェクト削除
						IsHintDestroy = true;
					}
					break;
				case HintStatus.SlideIn:
					if (Position.Y < DisplayPositionY) {
						Position.Y += Time.deltaTime * SlideSpeed;
					} else {
						Position.Y = DisplayPositionY;
						Status = HintStatus.Apparent;
					}
					break;
				}
				return Position;
			}
		};

		// Kept so a different ungained tap can create a replacement label under this box.
		builder.AddSetting += delegate(GameObject gameObject) {
			HintGameobject = gameObject;
		};

		return builder;
	}
	
	/// <summary>
	/// ヒントラベルを作成
	/// </summary>
	/// <returns>The hint label builder.</returns>
	private static IVFGameObjectBuilder CreateHintLabelBuilder(IVFMessage hint) {
		// Centred in the hint box, growing to fit the hint text.
		var builder = new VFLabelBuilder
		{
			NameAndDepth = Depth.HintLabel,
			Message = hint,
			Font = ResourceFont.MainFont,
			FontSize = 18,
			Style = FontStyle.Normal,
			FontColor = Color.white,
			Alignment = NGUIText.Alignment.Center,
			Overflow = UILabel.Overflow.ResizeFreely,
			LocalPosition = new VFPosition(0f, 0f, 0f)
		};
		
		// While IsHintTextDestroy is true, this delegate reports true.
		builder.IsDestroy += delegate {
			return IsHintTextDestroy;
		};
	
		builder.AfterDestroy += delegate {
			IsHintTextDestroy = false;
		};
		
		return builder;
	}

	/// <summary>
	/// 証拠を全て取得して完成した時に表示するパネルを作成
	/// </summary>
	/// <returns>The complete mask panel builder.</returns>
	private static IVFPanelBuilder CreateCompleteMaskPanelBuilder ()
	{
		// 初期化
		IsCompleteMaskDestroy = false;

		// IsCompleteMaskDestroy is cleared before building, so the panel stays until finish sets
		// it three seconds later.
		var builder = new VFPanelBuilder {
			NameAndDepth = PanelDepth.CompleteMask,
			Position = new VFPosition(0, 0, 0),
			Children = {
				CreatePrefabBuilder(),
				CreateSceneMoveButtonBuilder()
			}
		};

		builder.IsDestroy += delegate{
			return IsCompleteMaskDestroy;
		};

		builder.AfterDestroy += delegate {
			IsCompleteMaskDestroy = false;
		};

		return builder;
	}

	/// <summary>
	/// プレハブを作成
	/// </summary>
	/// <returns>The prefab builder.</returns>
	private static IVFGameObjectBuilder CreatePrefabBuilder()
	{
		// Runs when the prefab is instantiated. A static class cannot start coroutines itself, so
		// the scene controller's StartCoroutine is used.
		var builder = new VFPrefabBuilder(gameObject => {
			//アニメーションを再生したいゲームオブジェクトを検索
			Animation animation = gameObject.GetComponent<Animation>();
			// コルーチンをスタート
			VFSceneManager.SceneController.StartCoroutine (AnimationCoroutine(animation));
		});

		var prefab = new CompleteEffectPrefab ();
		builder.Prefab = prefab;
		builder.NameAndDepth = Depth.CompleteMask;
		return builder;
	}
	/// <summary>
	/// シーン遷移させるボタン作成
	/// </summary>
	/// <returns>The scene move button builder.</returns>
	private static IVFGameObjectBuilder CreateSceneMoveButtonBuilder() {

		// A full-display button with no click handler attached.
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.SceneMoveButton,
			Height = (int)ScreenUtil.DisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth,
		};
		// The timer starts while the panel's children are assembled, before the panel's Create is
		// called.
		VFSceneManager.SceneController.StartCoroutine(finish());
		return builder;
	}

	/// <summary>
	/// 証拠バーが完成した後は削除可能にするメソッド
	/// </summary>
	/// <returns>The evidence bar completely disappear.</returns>
	private static IEnumerator finish(){
		// 証拠バーPrefs初期化
		EvidenceBarPrefs.ResetPrefs();
		// All three prefs are reset before the wait, so InitFlag is set again and the next bar
		// build records the story anew.
		StoryChatPrefs.ResetPrefs();
		StorySnsPrefs.ResetPrefs();
		
		//一定時間待つ
		yield return new WaitForSeconds(3f);
		
		// 破壊可能にする。
		IsCompleteMaskDestroy = true;
		
		// 会話を再開させる。
		StoryManager.ContinueStory();
	}

	/// <summary>
	/// 証拠バー演出後、ちょっとしてから完成画像を表示させる
	/// </summary>
	/// <returns>The coroutine.</returns>
	/// <param name="animation">Animation.</param>
	private static IEnumerator AnimationCoroutine (Animation animation)
	{
		// Waits half a second after the prefab appears, then plays the component's default clip by
		// its name.
		yield return new WaitForSeconds (0.5f);
		// アニメーションを表示
		animation.Play(animation.clip.name);
	}
	
	#endregion
}
