/*
 * Builds and animates a popup with a stamp board. It plays a stamping animation for each newly
 * earned stamp, then points at the next stamp. Create stores the DTO, builds the panel tree and
 * starts a scene-level coroutine that runs the sequence on a timer. The coroutine and the
 * builders' per-update lambdas communicate only through shared fields: AnimeStatus tells the
 * balloon-2 root when to grow and shrink, the balloon flags tell balloons 1 and 3 to collapse, and
 * StampBoardObject is the parent for everything added later. Closing the popup stops the coroutine
 * before the caller's callback runs.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;

public class JudgeVoteCampaignGetPopupBuildHelper {
	public delegate bool DestroyStatus(bool status);

	/// <summary>
	/// Shared animation phase, written by the coroutine and by the balloon-2 root's Update. The
	/// root grows in OpenAnime, shrinks in CloseAnime and sets Idle once fully open; the stamp
	/// board fades only in FadeoutAnime.
	/// </summary>
	private enum Status {
		Idle,
		OpenAnime,
		CloseAnime,
		FadeoutAnime,
	}

	/// <summary>
	/// Member order fixes the numeric value each builder receives through NameAndDepth, from Mask
	/// as 0 to BalloonLabel as 10.
	/// </summary>
	private enum Depth {
		Mask,
		Background,
		Icon,
		Label,
		StampBoardStamp,
		OKButton,
		CloseButton,
		Stamp,
		Balloon, 
		BalloonIcon, 
		BalloonLabel,
	}
	
	/// <summary>
	/// Must be set before any builder is made, because the stamp board and limit-date builders read
	/// it while building.
	/// </summary>
	private JudgeVoteCampaignDto Dto;
	/// <summary>
	/// Assigned when the board object is set up; the coroutine parents every stamp and balloon it
	/// creates to this object.
	/// </summary>
	private GameObject StampBoardObject;
	private GameObject StampObject;
	private Status AnimeStatus = Status.Idle;
	/// <summary>
	/// Raised by the coroutine after its first wait; until then balloon 1's Update returns early,
	/// and afterwards it shrinks the balloon to zero scale.
	/// </summary>
	private bool TalkBalloon1Destroy = false;
	private bool TalkBalloon3Destroy = false;
	/// <summary>
	/// Kept so AfterDestroy can stop this exact coroutine instance and clear it, so no later step
	/// builds onto a closed popup.
	/// </summary>
	private IEnumerator AnimationRoutine;
	
	/// <summary>
	/// Dto is assigned before CreatePanelBuilder because the board builder reads it; the coroutine
	/// starts only after the panel exists and runs on the scene controller, since this class cannot
	/// host coroutines itself.
	/// </summary>
	public void Create(JudgeVoteCampaignDto dto, Action afterClosePopup) {
		Dto = dto;
		CreatePanelBuilder(afterClosePopup).Create(null);
		AnimationRoutine = AnimationCoroutine();
		VFSceneManager.SceneController.StartCoroutine(AnimationRoutine);
	}
	
	/// <summary>
	/// Timeline: balloon 1 collapses 2.5 s after opening. Each earned stamp then takes 4 s: the
	/// stamp lands, balloon 2 opens 1 s later, closes 2.5 s after that, and gets 0.5 s to finish.
	/// With two earned stamps, balloon 3 appears at 2.5 + 8 = 10.5 s and the highlight 1 s later.
	/// </summary>
	private IEnumerator AnimationCoroutine() {
		yield return new WaitForSeconds(2.5f);
		TalkBalloon1Destroy = true;
		
		for (int i = 0; i < Dto.GetStampList.Count; i++) {
			// StampIndex is one-based, so an earned stamp with StampIndex 3 lands on StampList[2].
			var getStampIndex = Dto.GetStampList[i].StampIndex - 1;
			var stampPosition = Dto.StampList[getStampIndex].StampPosition;
			var stampBuilder = CreateAnimationStampBuilder(stampPosition);
			
			stampBuilder.Create(StampBoardObject, null);
			yield return new WaitForSeconds(1.0f);
			// Set before balloon 2 is built so its first Update already sees OpenAnime and grows
			// from zero.
			AnimeStatus = Status.OpenAnime;
			CreateTalkBalloon2RootBuilder(Dto.StampList[getStampIndex].StampIcon, Dto.GetStampList[i].StampCaption).Create(StampBoardObject, null);
			yield return new WaitForSeconds(2.5f);
			// In CloseAnime the root shrinks and removes itself at zero scale; the 0.5 s wait
			// gives it that time before the next stamp sets OpenAnime again.
			AnimeStatus = Status.CloseAnime;
			yield return new WaitForSeconds(0.5f);
		}
		
		// A NextStampIndex of 0 shows nothing more; any other value is used directly as a
		// StampList index, with no minus one as for earned stamps.
		if (Dto.NextStampIndex != 0) {
			CreateTalkBalloon3RootBuilder(Dto.StampList[Dto.NextStampIndex].StampIcon, Dto.NextStampCaption).Create(StampBoardObject, null);
			yield return new WaitForSeconds(1.0f);
			// The highlight sits on the next stamp's slot and stays until its predicate, which
			// reads TalkBalloon3Destroy, returns true.
			CreateIconHiliteBuilder(() => { return TalkBalloon3Destroy; }, Dto.StampList[Dto.NextStampIndex].StampPosition).Create(StampBoardObject, null);
		}
	}
	
	/// <summary>
	/// isExist is shared by the close button and the panel's IsDestroy check, so one tap makes
	/// IsDestroy true and the panel tears down.
	/// </summary>
	private VFPanelBuilder CreatePanelBuilder(Action afterClosePopup) {
		var isExist = true;
		Action close = () => isExist = false;

		var panel = new VFPanelBuilder();
		panel.NameAndDepth = PanelDepth.MyPagePopup;

		panel.Children.Add(CreateMaskBuilder());
		panel.Children.Add(CreateStampBoardBuilder());
		panel.Children.Add(CreatePrefabBuilder());
		panel.Children.Add(CreateCloseButton(close));
		panel.IsDestroy += () => !isExist;
		// Stops the sequence first, then returns control to the caller through afterClosePopup.
		panel.AfterDestroy += () => {
			if (AnimationRoutine != null) {
				VFSceneManager.SceneController.StopCoroutine(AnimationRoutine);
				AnimationRoutine = null;
			}
			afterClosePopup();
		};
		
		// Fade-in: AddSetting makes the panel fully transparent, and each Update adds 0.1 alpha,
		// reaching full opacity after about ten updates. Update depends on AddSetting having
		// stored uiPanel.
		var alpha = 0f;
		UIPanel uiPanel = null;
		panel.AddSetting += (gameObject) => {
			uiPanel = gameObject.GetComponent<UIPanel>();
			uiPanel.alpha = alpha;
		};
		panel.Update += () => {
			if (alpha < 1f) {
				alpha += 0.1f;
				uiPanel.alpha = alpha;
			}
		};
		
		return panel;
	}
	
	private VFGameObjectBuilder CreateMaskBuilder() {
		return new VFGameObjectBuilder() {
			NameAndDepth = Depth.Mask,
			Sprite = PopUpAtlas.CommonMaskBackground,
			SpriteType = UIBasicSprite.Type.Sliced,
			LocalPosition = new VFPosition(VFPositionType.Center),
			Height = (int)ScreenUtil.DisplayHeight,
			Width = (int)ScreenUtil.DisplayWidth,
		};
	}
	
	private IVFGameObjectBuilder CreateStampBoardBuilder() {
		var builder = new VFGameObjectBuilder() {
			Texture = Dto.GetPopupBackgroundFileName,
			LocalPosition = new VFPosition(0, 30, 0),
			NameAndDepth = Depth.Background,
		};

		// The board starts transparent when set up, and it records itself in StampBoardObject for
		// the coroutine.
		UITexture uiTexture = null;
		builder.AddSetting += (gameObject) => { 
			StampBoardObject = gameObject;
			uiTexture = StampBoardObject.GetComponent<UITexture>();
			uiTexture.alpha = 0;
		};
		
		builder.Animation = new PopupRotateAnimation();
		
		// The board loses 0.2 alpha per update only in FadeoutAnime; once alpha is no longer
		// positive, the phase returns to Idle.
		var alpha = 1f;
		builder.Update += () => {
			if (AnimeStatus == Status.FadeoutAnime) {
				if (alpha > 0f) {
					alpha -= 0.2f;
					uiTexture.alpha = alpha;
				}
				else {
					AnimeStatus = Status.Idle;
				}
			}
		};

		builder.Children.Add(CreateCampaignLimitDateLabelBuilder());
		// Every slot shows its own icon; stamp marks are layered on top by the next loop and by
		// the coroutine.
		for (int i = 0; i < Dto.StampList.Count; i++) {
			builder.Children.Add(CreateStampBoardStampBuilder(Dto.StampList[i]));
		}
		
		// Stamps earned before this popup are drawn already stamped. If the first new stamp has
		// StampIndex 4, StampList[0] to StampList[2] get marks. This reads GetStampList[0], so
		// that list needs at least one entry.
		for (int i = 1; i < Dto.GetStampList[0].StampIndex; i++) {
			builder.Children.Add(CreateStampBuilder(Dto.StampList[i - 1]));
		}
		
		builder.Children.Add(CreateTalkBalloon1Builder(new VFPosition(62, 180, 0)));
		
		return builder;
	}
	
	private IVFGameObjectBuilder CreateStampBuilder(JudgeVoteCampaignStampDto dto) {
		return new VFGameObjectBuilder() {
			LocalPosition = dto.StampPosition,
			Texture = TicketUseBeginnerTexture.GetStamp,
			NameAndDepth = Depth.Stamp,
			Width = 64,
			Height = 66,
		};
	}

	private IVFGameObjectBuilder CreateStampBoardStampBuilder(JudgeVoteCampaignStampDto dto) {
		return new VFGameObjectBuilder() {
			LocalPosition = dto.StampPosition,
			Texture = dto.StampIcon,
			NameAndDepth = Depth.StampBoardStamp,
			Width = 64,
			Height = 66,
		};
	}

	/// <summary>
	/// Stamp landing: angle starts at 90 and drops 3 per update, and progress is its sine. Scale is
	/// 5 × progress + 0.8, about 5.79 on the first update and 0.8 at angle 0, then it settles at 1.
	/// Alpha is 1.5 − progress, rising from about 0.5 as the stamp lands.
	/// </summary>
	private IVFGameObjectBuilder CreateAnimationStampBuilder(VFPosition stampPosition) {
		const float startScale = 5;
		const float animeSpeed = 3;
		
		var angle  = 90f;
		var scale = startScale;
		var progress = 1f;
		UITexture stampSprite = null;

		var builder =  new VFGameObjectBuilder();
		builder.LocalPosition = stampPosition;
		builder.Texture = TicketUseBeginnerTexture.GetStamp;
		builder.NameAndDepth = Depth.Stamp;
		// Matches the starting scale, so the stamp appears enlarged before its first Update.
		builder.LocalScale = new Vector3(scale, scale, 1);
		builder.AddSetting += (gameObject) => {
			StampObject = gameObject;
			stampSprite = StampObject.GetComponent<UITexture>();
			stampSprite.alpha = 0;
		};
		builder.Update += () => {
			angle -= animeSpeed;
			if (progress > 0) {
				progress = Mathf.Sin(angle * Mathf.Deg2Rad);
				scale = startScale * progress + 0.8f; 
				stampSprite.alpha = 1 - progress + 0.5f;
			}
			else {
				scale = 1;
			}
		};
		builder.UpdateScale += () => {
			return new Vector3(scale, scale);
		};
		
		return builder;
	}
	
	/// <summary>
	/// Static because it only wires a tap to the supplied close action, which clears the panel's
	/// isExist flag.
	/// </summary>
	private static VFButtonBuilder CreateCloseButton(Action close) {
		var button = new VFButtonBuilder();
		button.NameAndDepth = Depth.CloseButton;
		button.Sprite = PopUpAtlas.ButtonPopupClose;
		button.Position = new VFPosition(5, -380, 0);
		button.SE = ResourceSE.SE_02;
		button.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
		button.OnClick += () => close();
		
		return button;
	}
	
	/// <summary>
	/// Adds the effect prefab and sets the depth of the prefab's own UIPanel to 101 when it is set
	/// up.
	/// </summary>
	private static IVFGameObjectBuilder CreatePrefabBuilder() {
		var prefab = new VFPrefabBuilder((gameObject) => {
			var uiPanel = gameObject.GetComponent<UIPanel>();
			uiPanel.depth = 101;
		});
		var effect = new LoginBonusEffectPrefab();
		prefab.Name = "LoginBonusEffect";
		prefab.Prefab = effect;
		prefab.LocalPosition = new VFPosition(0, 62 );
		return prefab;
	}

	/// <summary>
	/// Balloon 1 waits for TalkBalloon1Destroy. Its scale then follows the sine of an angle that
	/// falls 5 per update from 90, reaching 0 after 18 updates, and it stays at zero scale rather
	/// than being destroyed.
	/// </summary>
	private IVFGameObjectBuilder CreateTalkBalloon1Builder(VFPosition stampPosition) {
		const float startScale = 1;
		const float animeSpeed = 5;
		
		var angle  = 90f;
		var scale = startScale;
		var progress = 1f;
		
		// A bottom-left pivot makes the collapse shrink toward the balloon's bottom-left corner at
		// its position.
		var builder = new VFGameObjectBuilder((gameObject) => { 
			var uiWidget = gameObject.GetComponent<UIWidget>();
			uiWidget.pivot = UIWidget.Pivot.BottomLeft;
		});
		builder.LocalPosition = stampPosition;
		builder.Texture = TicketUseBeginnerTexture.TalkBalloon1;
		builder.NameAndDepth = Depth.Balloon;
		builder.Update += () => {
			
			if (TalkBalloon1Destroy == false) {
				return;
			}
			
			angle -= animeSpeed;
			if (progress > 0) {
				progress = Mathf.Sin(angle * Mathf.Deg2Rad);
				scale = startScale * progress; 
			}
			else {
				scale = 0;
			}
		};
		builder.UpdateScale += () => {
			return new Vector3(scale, scale);
		};
		
		return builder;
	}
	
	/// <summary>
	/// Balloon body with the stamp icon on its left and the caption on its right.
	/// </summary>
	private IVFGameObjectBuilder CreateTalkBalloon2Builder(VFPosition stampPosition, IVFTexture stampIcon, string stampCaption) {
		var builder = new VFGameObjectBuilder() {
			LocalPosition = stampPosition,
			Texture = TicketUseBeginnerTexture.TalkBalloon2,
			NameAndDepth = Depth.Balloon,
			Children = {
				CreateTalkBalloonIconBuilder(stampIcon),
				CreateTalkBalloonLabelBuilder(stampCaption)
			}
		};

		return builder;
	}
	
	private IVFGameObjectBuilder CreateTalkBalloon3Builder(VFPosition stampPosition, IVFTexture stampIcon, string stampCaption) {
		var builder = new VFGameObjectBuilder() {
			LocalPosition = stampPosition,
			Texture = TicketUseBeginnerTexture.TalkBalloon3,
			NameAndDepth = Depth.Balloon,
			Children = {
				CreateTalkBalloonIconBuilder(stampIcon),
				CreateTalkBalloonLabelBuilder(stampCaption)
			}
		};
		
		return builder;
		
	}
	
	/// <summary>
	/// Balloon 2 opens as angle rises 5 per update from 0, with scale equal to its sine; when
	/// progress reaches 1, it snaps to full size and sets the shared phase to Idle. In CloseAnime,
	/// the angle falls back from 90, and once progress is no longer positive, isExist is cleared so
	/// IsDestroy removes the root.
	/// </summary>
	private IVFGameObjectBuilder CreateTalkBalloon2RootBuilder(IVFTexture stampIcon, string stampCaption) {
		const float startScale = 1;
		const float animeSpeed = 5;
		
		var angle  = 0f;
		var scale = startScale;
		var progress = 0f;
		var isExist = true;
		
		var builder = new VFGameObjectBuilder();
		builder.LocalPosition = new VFPosition(-74, 162, 0);
		builder.Name = "Balloon2Root";
		builder.IsDestroy += () => !isExist;
		builder.Update += () => { 
			switch (AnimeStatus) {
			case Status.OpenAnime:
				angle += animeSpeed;
				if (progress < 1f) {
					progress = Mathf.Sin(angle * Mathf.Deg2Rad);
					scale = startScale * progress;
				}
				else {
					scale = 1;
					progress = 1;
					angle = 90;
					AnimeStatus = Status.Idle;
				}
				break;
			case Status.Idle:
				break;
			case Status.CloseAnime: 
				angle -= animeSpeed;
				if (progress > 0f) {
					progress = Mathf.Sin(angle * Mathf.Deg2Rad);
					scale = startScale * progress; 
				}
				else {
					scale = 0;
					isExist = false;
				}
				break;
			}
		};
		builder.UpdateScale += () => {
			return new Vector3(scale, scale);
		};
		// The body is offset inside this root, so scaling the root grows and shrinks the balloon
		// around the root's point at (-74, 162).
		builder.Children.Add(CreateTalkBalloon2Builder(new VFPosition(134, 18, 0), stampIcon, stampCaption));
		
		return builder;
	}
	
	/// <summary>
	/// Balloon 3 appears through AppearScaleAnimation and collapses like balloon 1 once
	/// TalkBalloon3Destroy is true.
	/// </summary>
	private IVFGameObjectBuilder CreateTalkBalloon3RootBuilder(IVFTexture stampIcon, string stampCaption) {
		const float startScale = 1;
		const float animeSpeed = 5;
		
		var angle  = 90f;
		var scale = startScale;
		var progress = 1f;
		
		var builder = new VFGameObjectBuilder();
		builder.LocalPosition = new VFPosition(-74, 162, 0);
		builder.Name = "Balloon3Root";
		builder.Animation = new AppearScaleAnimation();
		builder.Update += () => { 
			
			if (TalkBalloon3Destroy == false) {
				return;
			}
			
			angle -= animeSpeed;
			if (progress > 0) {
				progress = Mathf.Sin(angle * Mathf.Deg2Rad);
				scale = startScale * progress; 
			}
			else {
				scale = 0;
			}
		};
		builder.UpdateScale += () => {
			return new Vector3(scale, scale);
		};
		builder.Children.Add(CreateTalkBalloon3Builder(new VFPosition(134, 18, 0), stampIcon, stampCaption));
		
		return builder;
	}

	private IVFGameObjectBuilder CreateTalkBalloonIconBuilder(IVFTexture icon) {
		return new VFGameObjectBuilder() {
			LocalPosition = new VFPosition(-61, 1, 0),
			Texture = icon,
			NameAndDepth = Depth.BalloonIcon,
		};
	}
	
	/// <summary>
	/// The [b] prefix is NGUI bold markup, so captions render bold.
	/// </summary>
	private IVFGameObjectBuilder CreateTalkBalloonLabelBuilder(string message) {
		return new VFLabelBuilder() {
			NameAndDepth = Depth.BalloonLabel,
			LocalPosition = new VFPosition(45, 1, 0),
			Message = new VFMessage("[b]" + message),
			Width = 200,
			Height = 40,
			Font = ResourceFont.MainFont,
			FontColor = SiteSettings.SiteColorMain,
			FontSize = 18,
			Alignment = NGUIText.Alignment.Center,
		};
	}
	
	/// <summary>
	/// Pulsing highlight: angle starts at 15 and rises 3.5 per update, with alpha as its sine,
	/// peaking at 1 near 90. Past 160 it wraps to 20, so alpha keeps cycling between about 0.3 and
	/// 1.
	/// </summary>
	private static IVFGameObjectBuilder CreateIconHiliteBuilder(Func<bool> destroy, VFPosition position) {
		var angle = 15f;
		UITexture effectTexture = null;
		
		var builder = new VFGameObjectBuilder();
		builder.LocalPosition = position;
		builder.Texture = TicketUseBeginnerTexture.IconHilite;
		builder.NameAndDepth = Depth.BalloonIcon;
		builder.Width = 74;
		builder.Height = 70;
		builder.IsDestroy += destroy;
		builder.HasBoxCollider = false;
		builder.AddSetting += (gameObject) => {
			effectTexture = gameObject.GetComponent<UITexture>();
			effectTexture.alpha = 1;
		};
		builder.Update += () => {
			angle += 3.5f;
			effectTexture.alpha = Mathf.Sin(angle * Mathf.Deg2Rad);

			if (angle > 160) {
				angle = 20; 
			}
		};
		
		return builder;
	}

	/// <summary>
	/// Shows the DTO's limit-date text in white, centered, in up to four lines within a 400-wide
	/// box.
	/// </summary>
	private IVFGameObjectBuilder CreateCampaignLimitDateLabelBuilder() {
		return new VFLabelBuilder() {
			NameAndDepth = Depth.Label,
			LocalPosition = new VFPosition(0, 62, 0),
			Message = new VFMessage(Dto.JudgeVoteBonusLimitDate),
			FontSize = 20,
			Width = 400,
			Height = 77,
			MaxLine = 4,
			Alignment = NGUIText.Alignment.Center,
			FontColor = "#ffffff".HexToColor(),
		};
	}
}
