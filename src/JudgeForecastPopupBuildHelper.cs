/*
 * Builds the popup that picks a character for one forecast slot. Create stores the slot index,
 * then builds a panel with a mask and a background holding a header, a charm image, one name-plate
 * button per entry in the scene's PopupChoiceList, and a close button. The close button and every
 * name plate share one close action, which flips a local flag that the panel's IsDestroy check
 * reads. A name-plate click writes its character into JudgeForecastScene.SelectionCharaList and
 * raises IsSceneRedraw so the scene rebuilds its slot list.
 */
using System;
using LANNEZO.Core;
using UnityEngine;

public static class JudgeForecastPopupBuildHelper {

	/// <summary>
	/// This is static, so name-plate clicks read it at click time rather than at build time, and
	/// the next Create call overwrites it.
	/// </summary>
	private static int SelectedIndex;

	#region VF.Create
	public static void Create(int selectedIndex) {
		SelectedIndex = selectedIndex;
		IVFGameObjectBuilder popupPanel = CreatePanel();
		popupPanel.Create();
	}
	#endregion

	#region IVFPanelBuilder
	private static IVFGameObjectBuilder CreatePanel() {
		// Both lambdas capture this flag, so calling close makes the IsDestroy check return true.
		bool isExist = true;
		Action close = () => {
			isExist = false;
		};
		var panelBuilder = new VFPanelBuilder {
			NameAndDepth = PanelDepth.JudgeResultPopup,
			Children = {
				CreateMaskBuilder(),
				CreateBackgroundBuilder(close)
			}
		};
		panelBuilder.IsDestroy += () => !isExist;
		return panelBuilder;
	}

	private static IVFGameObjectBuilder CreateMaskBuilder() {
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			Height = VFSettingManager.Config.BaseHeight + 100,
			Width = VFSettingManager.Config.BaseWidth + 100,
		};
	}

	private static IVFGameObjectBuilder CreateBackgroundBuilder(Action close) {

		var backgroundBuilder= new VFGameObjectBuilder {
			NameAndDepth = Depth.Background,
			Texture = JudgeForecastTexture.ForecastPopupBase,
			LocalPosition = new VFPosition(0, 11, 0),
			Animation = new PopupAnimation()
		};

		backgroundBuilder.Children.Add(CreateApproachHeaderBuilder());
		backgroundBuilder.Children.Add(CreateCharmBuilder());
		// Plates stack downward 70 units apart from 40, so three choices sit at 40, -30 and -100.
		var nextPosY = 40f;
		for (int i = 0; i < JudgeForecastScene.Dto.PopupChoiceList.Count; i++) {
			var choice = JudgeForecastScene.Dto.PopupChoiceList[i];
			backgroundBuilder.Children.Add(CreateCharaNamePlateBuilder(new VFPosition(0, nextPosY, 0), choice, close));
			nextPosY -= 70f;
		}
		backgroundBuilder.Children.Add(CreateCloseButtonBuilder(close));
		return backgroundBuilder;
	}

	private static IVFGameObjectBuilder CreateApproachHeaderBuilder() {
		// SelectedIndex must be a valid index into Dto.ForecastList or the header lookup throws.
		return new VFGameObjectBuilder {
			NameAndDepth = Depth.ApproachHeader,
			Texture = new DlTexture(JudgeForecastScene.Dto.ForecastList[SelectedIndex].PlanPlateFileName),
			LocalPosition = new VFPosition(-3, 192, 0),
			LocalScale = new Vector3(0.671f, 0.671f)
		};
	}

	private static IVFGameObjectBuilder CreateCharaNamePlateBuilder( VFPosition position, JudgeForecastCharaDto dto, Action close) {
		var namePlateBuilder = new VFButtonBuilder {
			NameAndDepth = Depth.NamePlate,
			Texture = new DlTexture(dto.CharaNameplateFileName),
			LocalPosition = position,
			SE = ResourceSE.SE_01
		};
		namePlateBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		namePlateBuilder.OnClick += () => {
			int setId = dto.CharaId;
			string setFileName = dto.CharaNameplateFileName;
			// Clears every slot that already holds this character so it ends up in at most one
			// slot; with slots 3,5,0 and character 3 chosen for slot 2, the result is 0,5,3.
			for (int i = 0; i < JudgeForecastScene.SelectionCharaList.Count; i++) {
				if (JudgeForecastScene.SelectionCharaList[i].CharaId == setId) {
					JudgeForecastScene.SelectionCharaList[i].CharaId = 0;
					JudgeForecastScene.SelectionCharaList[i].CharaNameplateFileName = string.Empty;
				}
			}
			JudgeForecastScene.SelectionCharaList[SelectedIndex].CharaId = setId;
			JudgeForecastScene.SelectionCharaList[SelectedIndex].CharaNameplateFileName = setFileName;
			// The scene background's Update sees this flag and rebuilds the slot list; close then
			// lets the panel be destroyed.
			JudgeForecastScene.IsSceneRedraw = true;
			close();
		};
		return namePlateBuilder;
	}

	private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action action) {
		var closeButtonBuilder = new VFButtonBuilder {
			NameAndDepth = Depth.CloseButton,
			Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
			LocalPosition = new VFPosition(5, -294, 0),
			SE = ResourceSE.SE_02
		};
		closeButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
		closeButtonBuilder.OnClick += action;
		return closeButtonBuilder;
	}

	private static IVFGameObjectBuilder CreateCharmBuilder() {
		return new VFGameObjectBuilder(gameObject => {
			// Sets the charm widget's pivot to Top once its game object exists.
			var sprite = gameObject.GetComponent<UIWidget>();
			sprite.pivot = UIWidget.Pivot.Top;
		}) {
			NameAndDepth = Depth.Charm,
			Texture = VoteRankingTexture.Charm,
			LocalPosition = new VFPosition(143, 211, 0),
			Animation = new CharmRightAnimation()
		};
	}

	private enum Depth {
		Mask,
		Background,
		ApproachHeader,
		NamePlate,
		CloseButton,
		Charm
	}
	#endregion
}
