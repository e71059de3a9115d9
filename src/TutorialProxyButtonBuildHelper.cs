/*
 * Places a single button on its own panel, with position, width and height taken from the
 * TutorialDto. Create, Destroy and the panel's AfterDestroy share a static IsDestroy flag that the
 * panel polls to decide when it is removed.
 */
using UnityEngine;

/// <summary>
/// チュートリアル代理ボタン用
/// </summary>
public class TutorialProxyButtonBuildHelper
{
	public TutorialProxyButtonBuildHelper ()
	{
	}

	private enum Depth
	{
		ProxyButton = 0,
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
		panelBuilder.NameAndDepth = PanelDepth.TutorialProxyButton;

		//ボタン
		panelBuilder.Children.Add (CreateProxyButtonBuilder (dto));
	
		panelBuilder.IsDestroy += (() => IsDestroy);

		panelBuilder.AfterDestroy += (() => {
			IsDestroy = false;
		});

		return panelBuilder;
	}

	private static LANNEZO.Core.IVFGameObjectBuilder CreateProxyButtonBuilder (TutorialDto dto)
	{
		LANNEZO.Core.VFButtonBuilder buttonBuilder = new LANNEZO.Core.VFButtonBuilder ();
		buttonBuilder.NameAndDepth = Depth.ProxyButton;
		buttonBuilder.Position = dto.ProxyButtonPosition;
		buttonBuilder.Width = dto.ProxyButtonWidth;
		buttonBuilder.Height = dto.ProxyButtonHeight;

		// Without OnClickAction, the button is still built but gets no click handler, and only a
		// log line is written. That log calls ToString on TutorialNumber, which throws if
		// TutorialNumber is null.
		if (dto.OnClickAction != null) {
			buttonBuilder.OnClick += dto.OnClickAction;
		} else {
			Debug.Log ("Tutorial TutorialProxyButtonBuildHelper Error : " + dto.TutorialNumber.ToString () + " 代理ボタンのActionが指定されていません");
		}

		return buttonBuilder;
	}
}
