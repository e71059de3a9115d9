/*
 * Shows the dto's effect picture on its own panel and makes it pulse by setting the texture's
 * alpha from a sine on each update. Create clears the static flag and builds the panel, Destroy
 * sets the flag, the panel's IsDestroy reads it, and AfterDestroy clears it again.
 */
using UnityEngine;

/// <summary>
/// チュートリアルのエフェクト
/// </summary>
public class TutorialEffectBuildHelper
{
	public TutorialEffectBuildHelper ()
	{
	}

	private enum Depth
	{
		Effect = 0,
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
		panelBuilder.NameAndDepth = PanelDepth.TutorialEffect;

		//エフェクト
		panelBuilder.Children.Add (CreateEffectBuilder (dto));

		panelBuilder.IsDestroy += (() => IsDestroy);

		panelBuilder.AfterDestroy += (() => {
			IsDestroy = false;
		});

		return panelBuilder;
	}

	private static LANNEZO.Core.IVFGameObjectBuilder CreateEffectBuilder (TutorialDto dto)
	{
		// Angle is in degrees and gains 4 on each update before alpha is computed. The first frame
		// uses 19 degrees, giving alpha of about 0.33. When angle passes 160, it is reset to 20
		// after that frame's alpha is set. Later cycles therefore run from 24 to 164 degrees, and
		// alpha climbs to nearly 1 and falls to about 0.28.
		float angle = 15;
		// Both lambdas capture this variable. AddSetting must assign it before the first Update
		// writes alpha through it.
		UITexture effectTexture = null;

		LANNEZO.Core.VFGameObjectBuilder effectBuilder = new LANNEZO.Core.VFGameObjectBuilder ();
		effectBuilder.NameAndDepth = Depth.Effect;
		effectBuilder.Texture = dto.EffectPic;
		effectBuilder.Position = dto.EffectPosition;
		effectBuilder.HasBoxCollider = false;
		effectBuilder.AddSetting += (gameObject) => {
			effectTexture = gameObject.GetComponent<UITexture> ();
			effectTexture.alpha = 1;
		};
		effectBuilder.Update += (() => {
			angle += 4;
			effectTexture.alpha = Mathf.Sin (angle * Mathf.Deg2Rad);
			if (angle > 160) {
				angle = 20;
			}
		});

		return effectBuilder;
	}
}
