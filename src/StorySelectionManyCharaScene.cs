/*
 * Builds a story scene in which the player picks one of several characters as the suspect, then
 * confirms the pick with a button. The two DAOs fill the static fields CharaDto and
 * CharaChoiceDtoList through instance callbacks. PanelList then calls Create, which returns null
 * if the choice list has not been filled yet. Create uses both DTOs to build the scene objects,
 * and the delegate given to each builder stores its created object in a static field. A timed
 * coroutine and the click handlers later drive those stored objects. Clicking an icon records the
 * choice and reveals the OK button, which continues the story once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class StorySelectionManyCharaScene : AbstractVFScene
{
	private enum Depth
	{
		Base,
		EnterBtn,
		CharaIconCaptionBase,
		CharaIconBase,
		QuestionLabel,
		DoubtStartObjectTop,
		DoubtStartObjectBottom,
		WhoIsDoubtText,
		CharaIcon,
		HiliteIcon,
		CharaDoubtText,
		HeroineImage,
		CharaImage,
	}

	private enum Status
	{
		Idle,
		BaseOnly,
		HeroineAnimeStart,
		HeroineAnime,
		CharBranchAnimeStart,
		CharAnimeStart,
		CharAnime,
	}

	/// <summary>
	/// Gate the OK button: a click does nothing until an icon has been chosen (Active), and does
	/// nothing again once the story has continued (Decided).
	/// </summary>
	private static bool IsOKButtonActive;
	private static bool IsOKButtonDecided;
	private static List<List<VFPosition>> CharaPositionList;
	private static CharaSelectScrollAnimationController Controller;
	private static List<GameObject>	CharaIconList;
	private static GameObject Heroin;
	private static GameObject WhoIsDoubt;
	private static GameObject Target;
	private static GameObject Text;
	private static GameObject Button;
	private static DoubtStartAnimationController DoubtStartController;
	private static UISprite HiliteIconSprite;

	private static StorySelectionCharaDto CharaDto;
	private static IList<StorySelectionCharaChoiceDto> CharaChoiceDtoList;
	private static UIScrollView	scrollView;


	/// <summary>
	/// Both DAOs read the same SQLite resource; their callbacks must have run before Create, which
	/// dereferences CharaDto and the choice list.
	/// </summary>
	protected override IList<IVFDao> DaoList
	{
		get
		{
			IList<IVFDao> VFDaoList = new List<IVFDao>();
			VFDaoList.Add(new StorySelectionCharaDao(ResourceSqlite.StorySelectionChara, DaoCallback));
			VFDaoList.Add(new StorySelectionCharaChoiceDao(ResourceSqlite.StorySelectionChara, DaoCallback2));
			return VFDaoList;
		}
	}

	public override IVFResourceBGM BGM
	{
		get
		{
			return ResourceBGM.BGM07;
		}
	}

	public override IList<IVFPanelBuilder> PanelList
	{
		get
		{
			return new List<IVFPanelBuilder>
			{
				Create(),
			};
		}
	}

	/// <summary>
	/// Static so the whole scene shares one set of fields. Header and footer panels are built here
	/// as a side effect of building the background panel.
	/// </summary>
	public static IVFPanelBuilder Create()
	{
		if (CharaChoiceDtoList == null)
		{
			return null;
		}

		// Reset on every build so a selection from an earlier showing does not leave the OK button
		// live.
		IsOKButtonActive = false;
		IsOKButtonDecided = false;

		// A fresh list on each build; every icon builder's creation delegate appends to it, and
		// the coroutine hands it to PlayIcon.
		CharaIconList = new List<GameObject>();

		HeaderBuildHelper.CreateStoryHeaderPanel().Create();
		FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story, FooterBuildHelper.DoubtCharaSelectionState).Create();

		VFPanelBuilder panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.Background;
		panelBuilder.Children.Add(CreateHeroineImageBuilder(CharaDto.HeroineImageFileName));
		panelBuilder.Children.Add(CreateBackgroundBuilder());
		panelBuilder.Children.Add(CreateEnterButtonBuilder());
		panelBuilder.Children.Add(CreateWhoIsDoubtImageBuilder());
		panelBuilder.Children.Add(CreateCharaImageBuilder());
		panelBuilder.Children.Add(CreateCharaHiliteIconBuilder());
		panelBuilder.Children.Add(CreateCharaSuspicionImageBuilder());
		panelBuilder.Children.Add(CreatePrefabBuilder());

		//================================================================================
		//キャラ選択アイコンの作成
		//================================================================================
		List<IVFGameObjectBuilder> builderList = CreateCharaIconBuilderList(CharaChoiceDtoList);
		foreach (IVFGameObjectBuilder builder in builderList)
		{
			panelBuilder.Children.Add(builder);
		}

		//ダウトスタートのアニメーション追加
		panelBuilder.Children.Add(CreateDoubtStartPrefabBuilder());

		//アニメーションコルーチンの開始
		VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());


		return panelBuilder;
	}

	private void DaoCallback(StorySelectionCharaDto dto)
	{
		CharaDto = dto;
	}

	private void DaoCallback2(IList<StorySelectionCharaChoiceDto> dtoList)
	{
		CharaChoiceDtoList = dtoList;
	}

	// アニメーションの開始
	private static IEnumerator AnimationCoroutine()
	{
		// Timeline from start: curtains at 0.5 s, heroine at 5.5 s, icons at 6.3 s, target and
		// text at 6.8 s, tutorial popup at 8.3 s. The first wait also lets the builder delegates
		// assign DoubtStartController and Controller before they are used.
		yield return new WaitForSeconds(0.5f);

		DoubtStartController.PlayStart();

		//1.2	ヒロインが少し遅れて止まる。（左へ横揺れ）
		//1.3	「この中に 死中ウソギがいます」表示。
		yield return new WaitForSeconds(5);
		Controller.PlayHeroin(Heroin, WhoIsDoubt);

		//1.4		疑わしい人が、少し遅れて止まる。（中央へ横揺れ）
		yield return new WaitForSeconds(0.8f);
		Controller.PlayIcon(CharaIconList);

		//1.5		疑わしい、怪しくない、の描画
		yield return new WaitForSeconds(0.5f);
		Controller.PlayTarget(Target, Text);

		// チュートリアルの場合
		if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD13)
		{
			yield return new WaitForSeconds(1.5f);
			StorySelectionTutorialHelper.Create();
			StorySelectionTutorialHelper.SetTutorialNumber(StorySelectionTutorialHelper.TutorialSelection.TD13Popup1);
		}
	}

	private static IVFGameObjectBuilder CreatePrefabBuilder()
	{
		// Caches the animation controller and the scroll view; both the coroutine and every icon
		// click rely on them.
		VFPrefabBuilder builder = new VFPrefabBuilder(delegate(GameObject gameObject) {
			Controller = gameObject.GetComponent<CharaSelectScrollAnimationController>();
			scrollView = gameObject.GetComponentInChildren<UIScrollView>();
		});
		CharaSelectScrollPrefab prefab = new CharaSelectScrollPrefab();
		builder.Name = "CharaSelectAnimRoot";
		builder.Prefab = prefab;

		return builder;
	}

	private static IVFGameObjectBuilder CreateDoubtStartPrefabBuilder()
	{
		// Inside this delegate the controller already exists, so the two curtain objects are built
		// as children of the prefab and handed to it.
		VFPrefabBuilder builder = new VFPrefabBuilder(delegate(GameObject gameObject) {
			DoubtStartController = gameObject.GetComponent<DoubtStartAnimationController>();

			// ダウトスタートの黒い幕(上)
			CreateDoubtStartObjectTopBuilder().Create(gameObject, delegate(GameObject ObjUp) {
				DoubtStartController.ObjectUp = ObjUp;
			});

			// ダウトスタートの黒い幕(下)
			CreateDoubtStartObjectBottomBuilder().Create(gameObject, delegate(GameObject ObjLow) {
				DoubtStartController.ObjectLow = ObjLow;
			});

		});
		DoubtStartPrefab prefab = new DoubtStartPrefab();
		builder.Name = "DoubtStartAnimRoot";
		builder.Prefab = prefab;
		// Tilts the whole curtain group 10 degrees about the z axis.
		builder.LocalEulerAngles = new Vector3(0f, 0f, 10f);
		return builder;
	}

	// ダウトスタートの黒い幕(上)
	private static IVFGameObjectBuilder CreateDoubtStartObjectTopBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject) {
			DoubtStartController.ObjectUp = gameObject;
		});
		builder.NameAndDepth = Depth.DoubtStartObjectTop;
		builder.Texture = new VFTexture(CharaDto.FadeInImageFileNameTop, ResourceDirectory.DoubtStartTexture);
		// Each curtain is 800 wide and starts one width off centre: top at +800, bottom at -800.
		builder.LocalPosition = new VFPosition(800, 0, 0);
		builder.Width = 800;
		builder.Height = 80;
		return builder;
	}

	// ダウトスタートの黒い幕(下)
	private static IVFGameObjectBuilder CreateDoubtStartObjectBottomBuilder()
	{

		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.DoubtStartObjectBottom;
		builder.Texture = new VFTexture(CharaDto.FadeInImageFileNameBottom, ResourceDirectory.DoubtStartTexture);
		builder.LocalPosition = new VFPosition(-800, 0, 0);
		builder.Width = 800;
		builder.Height = 80;
		return builder;
	}

	private static IVFGameObjectBuilder CreateBackgroundBuilder()
	{
		VFGameObjectBuilder backgroundBuilder = new VFGameObjectBuilder();
		backgroundBuilder.NameAndDepth = Depth.Base;
		// Background sits at depth Base, the first member of Depth.
		backgroundBuilder.Texture = StorySelectionTexture.Background;
		backgroundBuilder.LocalPosition = new VFPosition(0, 0, 0);
		return backgroundBuilder;
	}

	private static IVFGameObjectBuilder CreateEnterButtonBuilder()
	{
		VFButtonBuilder buttonBuilder = new VFButtonBuilder(delegate(GameObject gameObject) {
			Button = gameObject;
		});
		buttonBuilder.NameAndDepth = Depth.EnterBtn;
		buttonBuilder.LocalPosition = new VFPosition(-89f, -296f, 0);
		buttonBuilder.Sprite = StorySelectionAtlas.PinkSelectButton;

		// 初期状態は表示されていない。
		buttonBuilder.AddSetting += delegate(GameObject gameObject) {
			UISprite sprite = gameObject.GetComponent<UISprite>();
			sprite.alpha = 0f;
		};

		buttonBuilder.OnClick += delegate {
			// Decided is set before ContinueStory, so repeated taps can trigger the continuation
			// only once.
			if (IsOKButtonActive && !IsOKButtonDecided)
			{
				IsOKButtonDecided = true;
				// The story indicator is hidden during ContinueStory and shown again right after.
				SessionManager.Story.IsShowIndicator = false;
				StoryManager.ContinueStory();
				SessionManager.Story.IsShowIndicator = true;
			}
		};
		return buttonBuilder;
	}

	private static IVFGameObjectBuilder CreateHeroineImageBuilder(IVFTexture heroineImage)
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject) {
			Heroin = gameObject;
		});
		builder.NameAndDepth = Depth.HeroineImage;
		builder.Texture = heroineImage;
		// Uses Position rather than LocalPosition; the "who is doubt" label mirrors it at (370,
		// 271).
		builder.Position = new VFPosition(-370f, 271f, 0);
		return builder;
	}

	private static IVFGameObjectBuilder CreateWhoIsDoubtImageBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject) {
			WhoIsDoubt = gameObject;
		});
		builder.NameAndDepth = Depth.WhoIsDoubtText;
		builder.Sprite = StorySelectionAtlas.WhoIsDoubtAnimeText;
		builder.LocalPosition = new VFPosition(370, 271, 0);
		return builder;
	}

	private static IVFGameObjectBuilder CreateCharaImageBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject) {
			Target = gameObject;
		});
		builder.NameAndDepth = Depth.CharaImage;
		// whiteBG.png is only a placeholder: a click swaps in the chosen character's image and
		// makes it visible.
		builder.Texture = new VFTexture("whiteBG.png");
		// Starts off screen and transparent until PlayTarget and an icon click bring it in.
		builder.LocalPosition = ScreenUtil.OffscreenPosition;
		builder.Width = 280;
		builder.Height = 266;

		builder.AddSetting += delegate(GameObject gameObject) {
			UITexture texture = gameObject.GetComponent<UITexture>();
			texture.alpha = 0;
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateCharaSuspicionImageBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder(delegate(GameObject gameObject) {
			Text = gameObject;
		});
		builder.NameAndDepth = Depth.CharaDoubtText;
		// Same placeholder scheme for the suspicion text image, 300 by 185 near the button.
		builder.Texture = new VFTexture("whiteBG.png");
		builder.LocalPosition = new VFPosition(-90, -166, 0);
		builder.Width = 300;
		builder.Height = 185;

		builder.AddSetting += delegate(GameObject gameObject) {
			UITexture texture = gameObject.GetComponent<UITexture>();
			texture.alpha = 0;
		};
		return builder;
	}

	private static IVFGameObjectBuilder CreateCharaHiliteIconBuilder()
	{
		VFGameObjectBuilder builder = new VFGameObjectBuilder();
		builder.NameAndDepth = Depth.HiliteIcon;
		int size = CharaChoiceDtoList.Count;
		// Picks the highlight size from the number of choices: 3 choices give the large frame, 4
		// or more the small one.
		if (size <= 3)
		{
			builder.Sprite = StorySelectionAtlas.LargeHiliteSelectIcon;
		}
		else
		{
			builder.Sprite = StorySelectionAtlas.SmallHiliteSelectIcon;
		}
		builder.LocalPosition = new VFPosition(370f, 40.5f, 0);
		// Without a box collider, NGUI does not treat the highlight as a touch target.
		builder.HasBoxCollider = false;
		builder.AddSetting += delegate(GameObject gameObject) {
			// Kept so icon clicks can move it; it is visible from the start at its initial spot.
			HiliteIconSprite = gameObject.GetComponent<UISprite>();
			HiliteIconSprite.type = UIBasicSprite.Type.Sliced;
			HiliteIconSprite.alpha = 1f;
		};

		return builder;
	}

	private static List<IVFGameObjectBuilder> CreateCharaIconBuilderList(IList<StorySelectionCharaChoiceDto> dtoList)
	{
		List<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
		int size = dtoList.Count;

		// One button per choice in list order, each given the total count and its own index.
		for (int i = 0; i < size; i++)
		{
			IVFGameObjectBuilder builder = CreateCharaIconBuilder(dtoList[i], size, i);
			builderList.Add(builder);
		}

		return builderList;
	}

	private static IVFGameObjectBuilder CreateCharaIconBuilder(StorySelectionCharaChoiceDto dto, int charaNum, int charaIndex)
	{
		// アニメーション用のゲームオブジェクトを渡してもらう
		GameObject iconGameObject = null;

		VFButtonBuilder iconBuilder = new VFButtonBuilder(delegate(GameObject gameObject) {
			iconGameObject = gameObject;
			CharaIconList.Add(gameObject);
		});
		iconBuilder.NameAndDepth = Depth.CharaIcon;
		iconBuilder.Texture = dto.IconFileName;
		iconBuilder.Position = new VFPosition(-370f, 0, 0);

        iconBuilder.OnClick += delegate {
			// Swaps the shared target and text textures to this choice's images and shows them, so
			// the last clicked icon wins.
			UITexture texture = Target.GetComponent<UITexture>();
			texture.mainTexture = dto.ImageFileName.GetTexture();
			texture.alpha = 1;

			UITexture textureText = Text.GetComponent<UITexture>();
			textureText.mainTexture = dto.SuspicionImageFileName.GetTexture();
			textureText.alpha = 1;

			// Replays the target animation with the new images, then reveals and animates the OK
			// button.
			Controller.PlayTarget(Target, Text);

			UISprite sprite = Button.GetComponent<UISprite>();
			sprite.alpha = 1f;
			Controller.Play(Button);

			// Reparenting first means the next localPosition is measured in the scroll view's
			// space, placing the highlight at the icon's parent position.
			HiliteIconSprite.gameObject.transform.parent = scrollView.gameObject.transform;

			HiliteIconSprite.transform.localPosition = iconGameObject.transform.parent.localPosition;

			// Enables the OK button and stores this choice's id, which ContinueStory runs with
			// when the button is pressed.
			IsOKButtonActive = true;

			SessionManager.Story.ChoiceNumber = dto.SelectionCharaChoiceId;
		};

		return iconBuilder;
	}
}
