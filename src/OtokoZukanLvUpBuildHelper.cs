/*
 * Shows a level-up popup. A panel holds a mask, a background texture with a rotating open
 * animation, and an effect prefab. The background's children are an OK button, a "Lv." label and a
 * count label. The prefab's setup callback stores its OtokoZukanAnimationController in a static
 * field and gives it the new level padded to three digits. When the background animation ends, the
 * controller gets the count label and plays the level-up. OK sets CloseAnime, the panel's update
 * then raises IsPanelDestroy, and after destruction the caller's close action runs.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public class OtokoZukanLvUpBuildHelper
{
	#region Variable -----------------------------------------------------------------------
	private string BackgroundFileName;

	/// <summary>
	/// Polled through the panel's IsDestroy check; once true, the panel is destroyed and
	/// AfterDestroy runs.
	/// </summary>
	private bool IsPanelDestroy = false;
	private enum Status { Idle, OpenAnime, CloseAnime, }
	private Status AnimeStatus = Status.Idle;

	/// <summary>
	/// 変更された漫遊戦士のレベルカウント
	/// </summary>
	private static int AfterLvCount = 0;

	/// <summary>
	/// 漫遊戦士の変更前のレベルカウントのゲームオブジェクトを保持
	/// </summary>
	private GameObject UILabelCount;

	/// <summary>
	/// 漫遊戦士レベルアップのアニメーションをコントロールするController
	/// </summary>
	private static OtokoZukanAnimationController controller;

	private enum Depth { Mask, Background, LvCount, OKButton };
	#endregion

	#region Logic -----------------------------------------------------------------------
	public void Create(string popupFileName, int afterLvCount, Action otokoZukanPopupCloseAction)
	{
		BackgroundFileName = popupFileName;

		// Must be set before CreatePanel, because the prefab callback and the count label both
		// read it.
		AfterLvCount = afterLvCount;

		CreatePanel(otokoZukanPopupCloseAction).Create();
	}
	private IVFPanelBuilder CreatePanel(Action otokoZukanPopupCloseAction)
	{
		var panelBuilder = new VFPanelBuilder();
		panelBuilder.NameAndDepth = PanelDepth.OtokoZukanLvUpPopup;
		// The lambda reads the field each time it is polled, so the OK button's later change is
		// seen.
		panelBuilder.IsDestroy = () => IsPanelDestroy;
		panelBuilder.AfterDestroy += () =>
		{
			//漫遊戦士詳細パネルにレベルアップ時の処理を依頼
			otokoZukanPopupCloseAction();
		};

		panelBuilder.Children.Add(CreateMaskBuilder());
		panelBuilder.Children.Add(CreateLvUpPopupBuilder());

		panelBuilder.Children.Add(CreatePrefabBuilder());

		// The panel's alpha is set to 1 when its GameObject is set up.
		var alpha = 1f;
		UIPanel uiPanel = null;
		panelBuilder.AddSetting += gameObject =>
		{
			uiPanel = gameObject.GetComponent<UIPanel>();
			uiPanel.alpha = alpha;
		};

		AnimeStatus = Status.OpenAnime;
		// Only CloseAnime is checked here; it becomes the destroy flag on the next update after OK
		// is pressed.
		panelBuilder.Update += () =>
		{
			if (AnimeStatus == Status.CloseAnime)
			{
				IsPanelDestroy = true;
			}
		};

		return panelBuilder;
	}

	/// <summary>
	/// 漫遊戦士レベルアップのポップアップ背景のビルダーを作成
	/// </summary>
	private IVFGameObjectBuilder CreateLvUpPopupBuilder()
	{
		return new VFGameObjectBuilder
		{
			Texture = new DlTexture(BackgroundFileName),
			LocalPosition = new VFPosition(0, 0, 0),
			NameAndDepth = Depth.Background,
			Animation = new PopupRotateAnimation(),
			OnAnimationEnd = () =>
			{
				// Unity's bool check on the controller skips the level-up if the prefab callback
				// has not stored one or that object was destroyed.
				if (controller)
				{
					//ポップアップが開いた後にレベルアップのアニメーション開始
					controller.LvBeforeLabel = UILabelCount;
					controller.PlayLevelUp();
				}
			},
			Children =
			{
				CreateOKButtonBuilder(),
				CreateLvLabelBuilder(),
				CreateLvCountLabelBuilder(),
			},
		};
	}

	/// <summary>
	/// 背景マスク
	/// </summary>
	private IVFGameObjectBuilder CreateMaskBuilder()
	{
		return new VFGameObjectBuilder
		{
			NameAndDepth = Depth.Mask,
			LocalPosition = new VFPosition(0, 0, 0),
			Sprite = PopUpAtlas.CommonMaskBackground,
			Height = ScreenUtil.MaskHeight,
			Width = ScreenUtil.MaskWidth,
			SpriteType = UIBasicSprite.Type.Sliced,
		};
	}

	/// <summary>
	/// 漫遊戦士レベルアップ時のエフェクト
	/// </summary>
	private static IVFGameObjectBuilder CreatePrefabBuilder()
	{
		var prefabBuilder = new VFPrefabBuilder((gameObject) =>
		{
			//レベルアップエフェクトのuiPanelのdepthを98に設定
			UIPanel uiPanel = gameObject.GetComponent<UIPanel>();
			uiPanel.depth = 98;

			//controllerを取得してレベルアップ後のカウントを初期値として設定
			controller = gameObject.GetComponent<OtokoZukanAnimationController>();
			// PadLeft gives three characters at least: 7 becomes "007" and 125 stays "125"; 1234
			// is not cut.
			controller.AfterText = AfterLvCount.ToString().PadLeft(3, '0');
		});

		//漫遊戦士レベルアップエフェクトのプレハブをビルダーに設定
		var otokoZukanLvUpEffectPrefab = new OtokoZukanLvUpEffectPrefab();
		prefabBuilder.Name = "OtokoZukanLvUpEffect";
		prefabBuilder.Prefab = otokoZukanLvUpEffectPrefab;
		return prefabBuilder;
	}

	/// <summary>
	/// LVラベル部分　固定1つ
	/// </summary>
	private IVFGameObjectBuilder CreateLvLabelBuilder()
	{
		return new VFLabelBuilder()
		{
			NameAndDepth = Depth.LvCount,
			Message = new VFMessage("Lv."),

			Font = ResourceFont.MainFont,
			FontSize = 60,
			FontColor = Color.white,

			Width = 133,
			Height = 95,
			Alignment = NGUIText.Alignment.Left,
			MaxLine = 1,
			Overflow = UILabel.Overflow.ResizeHeight,

			LocalPosition = new VFPosition(-92, 11, 0)
		};
	}

	/// <summary>
	/// 漫遊戦士のLvカウント部分
	/// </summary>
	private IVFGameObjectBuilder CreateLvCountLabelBuilder()
	{
		//レベルアップアニメーションでレベルアップ前のUILabelを使用するためにゲームオブジェクトを保持
		var builder = new VFLabelBuilder((gameObject) => UILabelCount = gameObject);

		builder.NameAndDepth = Depth.LvCount;
		// The label's first text is the new level, padded the same way as the controller's
		// AfterText, for example "012" for 12.
		builder.Message = new VFMessage(AfterLvCount.ToString().PadLeft(3, '0'));
		builder.Font = ResourceFont.MainFont;
		builder.Style = FontStyle.Bold;
		builder.FontSize = 100;
		builder.FontColor = Color.white;
		builder.Width = 265;
		builder.Height = 95;
		builder.Alignment = NGUIText.Alignment.Left;
		builder.MaxLine = 1;
		builder.Overflow = UILabel.Overflow.ResizeHeight;
		builder.LocalPosition = new VFPosition(51, 31, 0);

		return builder;
	}

	/// <summary>
	/// OKボタン
	/// </summary>
	private IVFGameObjectBuilder CreateOKButtonBuilder()
	{
		var vfButtonBuilder = new VFButtonBuilder();
		vfButtonBuilder.Sprite = PopUpAtlas.ButtonPopupOK;
		vfButtonBuilder.LocalPosition = new VFPosition(0, -142, 0);
		vfButtonBuilder.NameAndDepth = Depth.OKButton;
		vfButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;

		//OKボタンを押した時にポップアップを閉じる
		vfButtonBuilder.OnClick += () =>
		{
			// Only the status changes here; the panel's Update turns it into the destroy flag.
			AnimeStatus = Status.CloseAnime;

		};
		return vfButtonBuilder;
	}
	#endregion
}
