/*
 * Shows the tutorial's normal picture on a panel. When the dto sets NormalPicHasCollider, it also
 * adds a button sized to the whole display. Both are children of one panel whose removal follows
 * the static IsDestroy flag: Destroy or a tap sets it, the panel polls it, and AfterDestroy clears
 * it.
 */
using UnityEngine;

/// <summary>
/// チュートリアルの画像表示
/// </summary>
public class TutorialPictureBuildHelper
{
	public TutorialPictureBuildHelper ()
	{
	}

	private enum Depth
	{
		NormalPic = 0,
		TapJudgeButton,
	}

	private static bool IsDestroy = false;

	public static void Create (TutorialDto dto)
	{
		IsDestroy = false;

		CreatePanel (dto).Create ();
	}

	public static void Destroy ()
	{
		IsDestroy = true;
	}

	private static LANNEZO.Core.IVFPanelBuilder CreatePanel (TutorialDto dto)
	{
		LANNEZO.Core.VFPanelBuilder panelBuilder = new LANNEZO.Core.VFPanelBuilder ();
		panelBuilder.NameAndDepth = PanelDepth.TutorialNormalPic;

		//画像
		panelBuilder.Children.Add (CreatePictureBuilder (dto));

		//画像判定
		if (dto.NormalPicHasCollider) {
			panelBuilder.Children.Add (CreateTapJudgeButtonBuilder (dto));
		}

		panelBuilder.IsDestroy += (() => IsDestroy);

		panelBuilder.AfterDestroy += (() => {
			IsDestroy = false;
		});

		return panelBuilder;
	}

	private static LANNEZO.Core.IVFGameObjectBuilder CreatePictureBuilder (TutorialDto dto)
	{
		LANNEZO.Core.VFGameObjectBuilder builder = new LANNEZO.Core.VFGameObjectBuilder ();
		builder.NameAndDepth = Depth.NormalPic;
		builder.Texture = dto.NormalPic;
		builder.Position = dto.NormalPicPosition;

		return builder;
	}

	private static LANNEZO.Core.IVFGameObjectBuilder CreateTapJudgeButtonBuilder (TutorialDto dto)
	{
		LANNEZO.Core.VFButtonBuilder buttonBuilder = new LANNEZO.Core.VFButtonBuilder ();
		buttonBuilder.NameAndDepth = Depth.TapJudgeButton;
		buttonBuilder.Position = new LANNEZO.Core.VFPosition (0, 0, 0);
		// The button takes the full display width and height from ScreenUtil, so it covers more
		// than the picture itself.
		buttonBuilder.Height = (int)ScreenUtil.DisplayHeight;
		buttonBuilder.Width = (int)ScreenUtil.DisplayWidth;
		buttonBuilder.OnClick += (() => {

			// The flag is set before the callback runs, so the panel is marked for removal even
			// when no callback is given.
			IsDestroy = true;

			if (dto.NormalPicTapCallback != null) {
				dto.NormalPicTapCallback ();
			}
		});

		return buttonBuilder;
	}



}
