/*
 * Builds a panel holding one finger arrow from a FingerDto. The panel polls a static flag through
 * IsDestroy: Destroy sets the flag, the panel is removed, and AfterDestroy clears the flag so a
 * later Create starts fresh.
 */
using UnityEngine;

/// <summary>
/// 矢印チュートリアルのパネル
/// </summary>
public static class TutorialArrowBuildHelper
{

	private enum Depth
	{
		Arrow = 0,
	}

	private static bool IsDestroy = false;

	public static void Create (FingerDto dto)
	{
		IsDestroy = false;

		CreatePanel (dto).Create ();
	}

	public static void Destroy ()
	{
		IsDestroy = true;
	}

	private static LANNEZO.Core.IVFPanelBuilder CreatePanel (FingerDto dto)
	{

		LANNEZO.Core.VFPanelBuilder panelBuilder = new LANNEZO.Core.VFPanelBuilder ();
		panelBuilder.NameAndDepth = PanelDepth.TutorialArrow;

		//モジュール追加
		dto.NameAndDepth = (System.Enum)Depth.Arrow;
		// The caller's dto is changed in place, its NameAndDepth set to Arrow, before
		// FingerBuildHelper reads it.
		panelBuilder.Children.Add (FingerBuildHelper.CreateBuilder (dto));

		panelBuilder.IsDestroy += (() => IsDestroy);

		panelBuilder.AfterDestroy += (() => {
			IsDestroy = false;
		});

		return panelBuilder;
	}
}
