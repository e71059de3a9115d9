/*
 * Builds the judge result screen shown in place of the usual my page: a background panel with the
 * matching character, a logo, buttons and labels for the next judge. DaoList adds a data loader
 * whose callback stores the screen data in Dto. CreateMatchingCharaBuilder and
 * CreateNextJudgeStartDateLabelBuilder read Dto, so that callback must have run before PanelList
 * is read. Init marks the result screen as displayed in the shared judge session, and only the
 * normal my page button clears that flag again. The other buttons move to the matching or result
 * effect scenes, or open web views.
 */
using UnityEngine;
using System.Collections.Generic;
using LANNEZO.Core;

public class JudgeResultMypageScene : AbstractVFScene
{
	/// <summary>
	/// 画面表示用データ
	/// </summary>
	private JudgeResultMypageDto Dto;

	/// <summary>
	/// Depth
	/// </summary>
	public enum Depth
	{
		/// <summary>
		/// Declaration order sets each value, from Background = 0 up to NormalMypageButton = 13,
		/// and each child builder passes its value as NameAndDepth.
		/// </summary>
		Background,
		BlackBand,
		MatchingCaption,
		MatchingChara,
		TapButton,
		Logo,
		ResultCheck,
		EffectReplayButton,
		NextJudgeInfoBg,
		JudgeCardCountLabel,
		HowToCollectCardButton,
		NextThemeAndChara,
		NextJudgeStartDate,
		NormalMypageButton,
	}

	#region 遷移前初期化処理

	/// <summary>
	/// 使用するDAOのリスト
	/// </summary>
	protected override IList<IVFDao> DaoList {
		get {
			// The list starts with the banner loaders for the Android my page banner. The judge
			// loader's callback is the only place Dto is assigned.
			IList<IVFDao> list = BannerBuildHelper.GetDaoList(AddDaoList, BannerType.MypageAndroid);
			list.Add(new JudgeResultMypageDao(dto => Dto = dto));

			return list;
		}
	}

	/// <summary>
	/// 使用するBGM
	/// </summary>
	/// <value>The BG.</value>
	public override IVFResourceBGM BGM {
		get { return ResourceBGM.BGM08; }
	}

	/// <summary>
	/// 使用するパネルのリスト
	/// </summary>
	public override IList<IVFPanelBuilder> PanelList {
		get {
			// Reading this property builds the background panel at once, which dereferences Dto.
			return new List<IVFPanelBuilder> {
				HeaderBuildHelper.CreateCommonHeaderPanel(),
				BannerBuildHelper.CreateBannerPanel(BannerType.MypageAndroid),
				CreateBackgroundPanel(),
			};
		}
	}

	#endregion 遷移前初期化処理

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init ()
	{
		// This stays true after leaving through the tap, replay or web view buttons; only the
		// normal my page button's click handler sets it back to false.
		SessionManager.Judge.IsJudgeResultSceneDisplay = true;
	}

	/// <summary>
	/// 背景パネルの作成
	/// </summary>
	/// <returns>The background panel.</returns>
	private IVFPanelBuilder CreateBackgroundPanel ()
	{
		// Each child's NameAndDepth comes from the Depth enum.
		return new VFPanelBuilder {
			NameAndDepth = PanelDepth.Background,
			Children = {
				CreateBackgroundBuilder(),
				CreateBlackBandBuilder(),
				CreateLogoBuilder(),
				CreateMatchingCaptionBuilder(),
				CreateTapButtonBuilder(),
				CreateNormalMypageButtonBuilder(),
				CreateMatchingCharaBuilder(),
				CreateNextJudgeInfoBgBuilder(),
				CreateHowToCollectCardButtonBuilder(),
				CreateResultCheckButtonBuilder(),
				CreateEffectReplayButtonBuilder(),
				CreateJudgeCardCountLabelBuilder(),
				CreateNextThemeAndCharaButtonBuilder(),
				CreateNextJudgeStartDateLabelBuilder()
			}
		};
	}
	/// <summary>
	/// 背景画像作成
	/// </summary>
	/// <returns>背景画像</returns>
	private IVFGameObjectBuilder CreateBackgroundBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Background,
			Texture = JudgeResultMypageTexture.Background
		};
	}

	/// <summary>
	/// 黒帯作成
	/// </summary>
	/// <returns>黒帯</returns>
	private IVFGameObjectBuilder CreateBlackBandBuilder ()
	{
		var builder = new VFGameObjectBuilder ();
		builder.NameAndDepth = Depth.BlackBand;
		builder.Texture = JudgeResultMypageTexture.BlackBand;
		// Same centre as the matching character image, (0, 165), so the band sits behind it as a
		// 480 by 233 strip.
		builder.LocalPosition = new VFPosition (0, 165, 0);
		builder.Width = 480;
		builder.Height = 233;
		builder.AddSetting += (gameObject) => {
			var uiTexture = gameObject.GetComponent<UITexture> ();
			// Runs after the game object exists, because the UITexture component is only available
			// then; it gives the texture a 1-pixel border on each side.
			uiTexture.border = new Vector4 (1, 1, 1, 1);
		};

		return builder;
	}

	/// <summary>
	/// ロゴ作成
	/// </summary>
	/// <returns>ロゴ</returns>
	private IVFGameObjectBuilder CreateLogoBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Logo,
			Texture = JudgeResultMypageTexture.JudgeLogo,
			LocalPosition = new VFPosition (-148, 302, 0),
		};
	}

	/// <summary>
	/// マッチングキャプション作成
	/// </summary>
	/// <returns>マッチングキャプション</returns>
	private IVFGameObjectBuilder CreateMatchingCaptionBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.MatchingCaption,
			Texture = JudgeResultMypageTexture.MatchingCaption,
			LocalPosition = new VFPosition (70, 315, 0),
		};
	}

	/// <summary>
	/// 通常マイページボタンの作成
	/// </summary>
	/// <returns>The normal mypage button builder.</returns>
	private IVFGameObjectBuilder CreateNormalMypageButtonBuilder ()
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.NormalMypageButton,
			Sprite = EventMypageAtlas.NormalMypage,
			LocalPosition = new VFPosition (-242f, -354f, 0f),
			SE = ResourceSE.SE_01,
		};
		builder.AddSetting += (gameObject) => {
			var buttonAnimation = gameObject.AddComponent<UISpriteAnimationEx> ();
			var widget = gameObject.GetComponent<UIWidget> ();
			// With a bottom-left pivot, the position (-242, -354) places the button's bottom-left
			// corner rather than its centre.
			widget.pivot = UIWidget.Pivot.BottomLeft;
			buttonAnimation.namePrefix = "button_event_mypage_link_normal_";
			// The animation is added at setup and plays once through the eight frame entries
			// below; it does not repeat.
			buttonAnimation.loop = false;
			buttonAnimation._frames = new int[]{18, 2, 2, 2, 2, 2, 2, 2};
		};
		builder.OnClick = () => {
			// The flag is cleared and both prefs are reset before the scene move, so the next
			// screen starts from the normal my page state.
			SessionManager.Judge.IsJudgeResultSceneDisplay = false;
			StorySnsPrefs.ResetPrefs ();
			EvidenceBarPrefs.ResetPrefs ();
			SceneMoveUtil.MyPageSceneMoveFromJudge ();
		};
		return builder;
	}

	/// <summary>
	/// マッチングキャラ作成
	/// </summary>
	/// <returns>マッチングキャラ</returns>
	private IVFGameObjectBuilder CreateMatchingCharaBuilder ()
	{
		// Throws if Dto is still null, meaning the judge loader has not delivered data yet.
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.MatchingChara,
			Texture = Dto.MatchingCharaImage,
			LocalPosition = new VFPosition (0, 165, 0),
		};
	}

	/// <summary>
	/// タップボタンボタン作成
	/// </summary>
	/// <returns>タップボタンボタン</returns>
	private IVFGameObjectBuilder CreateTapButtonBuilder ()
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.TapButton,
			Texture = JudgeResultMypageTexture.TapButton,
			LocalPosition = new VFPosition (189, 92, 0),
			SE = ResourceSE.SE_01,
		};
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += () => Scene.Matching.Move();

		return builder;
	}

	/// <summary>
	/// 結果チェックボタン作成
	/// </summary>
	/// <returns>結果チェックボタン</returns>
	private IVFGameObjectBuilder CreateResultCheckButtonBuilder ()
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.ResultCheck,
			Texture = JudgeResultMypageTexture.ResultCheckButton,
			LocalPosition = new VFPosition (81, 13, 0),
			SE = ResourceSE.SE_01,
		};
		builder.OnClick += () => {
			// The page key is the announcement name with the result judge id appended; an id of 12
			// gives "judge_result_announcement_12". That key is encoded before going into the tf
			// parameter.
			var url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode ("judge_result_announcement_" + SessionManager.Judge.ResultJudgeId);
			new WebViewBuilder (1) { Url = url }.Create (null);
		};

		return builder;
	}

	/// <summary>
	/// 演出再生ボタン作成
	/// </summary>
	/// <returns>演出再生ボタン</returns>
	private IVFGameObjectBuilder CreateEffectReplayButtonBuilder ()
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.EffectReplayButton,
			Texture = JudgeResultMypageTexture.EffectReplayButton,
			LocalPosition = new VFPosition (-150, 10, 0),
			SE = ResourceSE.SE_01,
		};
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += () => Scene.JudgeResultEffect.Move();

		return builder;
	}

	/// <summary>
	/// 次回ジャッジ情報背景作成
	/// </summary>
	/// <returns>次回ジャッジ情報</returns>
	private IVFGameObjectBuilder CreateNextJudgeInfoBgBuilder ()
	{
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.NextJudgeInfoBg,
			Texture = JudgeResultMypageTexture.NextJudgeInfoBg,
			LocalPosition = new VFPosition (1, -186, 0),
		};
	}

	/// <summary>
	/// ジャッジカード獲得数作成
	/// </summary>
	/// <returns>ジャッジカード獲得数</returns>
	private IVFGameObjectBuilder CreateJudgeCardCountLabelBuilder ()
	{
		// The count is read from the session once, when the builder is made, and is not updated
		// while the screen stays open.
		return new VFLabelBuilder {
			NameAndDepth = Depth.JudgeCardCountLabel,
			LocalPosition = new VFPosition (18, -125, 0),
			FontSize = 32,
			Height = 32,
			Width = 110,
			Message = new VFMessage (SessionManager.Judge.JudgeCardCount.ToString ()),
			Overflow = UILabel.Overflow.ShrinkContent,
			FontColor = SiteSettings.SiteColorMain,
		};
	}

	/// <summary>
	/// ジャッジカード獲得方法ボタン作成
	/// </summary>
	/// <returns>ジャッジカード獲得方法ボタン</returns>
	private IVFGameObjectBuilder CreateHowToCollectCardButtonBuilder ()
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.HowToCollectCardButton,
			Texture = JudgeResultMypageTexture.HowToCollectCardButton,
			LocalPosition = new VFPosition (158, -120, 0),
			SE = ResourceSE.SE_01,
		};
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += () => {
			// Uses the same URL pattern as the result check button, but with a fixed page key.
			var url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode ("judge_card_get_info");
			new WebViewBuilder (1) { Url = url }.Create (null);
		};

		return builder;
	}

	/// <summary>
	/// ジャッジテーマとキャラボタン作成
	/// </summary>
	/// <returns>ジャッジテーマとキャラボタン</returns>
	private IVFGameObjectBuilder CreateNextThemeAndCharaButtonBuilder ()
	{
		var builder = new VFButtonBuilder {
			NameAndDepth = Depth.NextThemeAndChara,
			Texture = JudgeResultMypageTexture.NextThemeAndCharaButton,
			LocalPosition = new VFPosition (2, -232, 0),
			SE = ResourceSE.SE_01,
		};
		builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		builder.OnClick += () => {
			// Same pattern again, with the fixed key for the next judge information page.
			var url = WebCgi.FlickBannerToWeb.Url + "&tf=" + VFEncryptUtil.Encode ("judge_next_info");
			new WebViewBuilder (1) { Url = url }.Create (null);
		};

		return builder;
	}

	/// <summary>
	/// 次回ジャッジ開始日作成
	/// </summary>
	/// <returns>次回ジャッジ開始日</returns>
	private IVFGameObjectBuilder CreateNextJudgeStartDateLabelBuilder ()
	{
		return new VFLabelBuilder {
			NameAndDepth = Depth.NextJudgeStartDate,
			LocalPosition = new VFPosition (96, -300, 0),
			FontSize = 31,
			Height = 31,
			Width = 247,
			FontColor = SiteSettings.SiteColorMain,
			Message = Dto.NextJudgeStartDate,
			LocalEulerAngles = new Vector3 (0, 0, 2),
			Alignment = NGUIText.Alignment.Left,
		};
	}
}
