using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ショップの土台パネル
/// <para>Every shop panel is created under ShopBaseGameObject. Setting IsBaseDestroy removes the
/// base and so every shop panel on it.</para>
/// </summary>
public static class ShopBaseBuildHelper
{
	public static bool IsBaseDestroy;

	public static GameObject ShopBaseGameObject { get; private set; }

	/// <summary>
	/// 土台パネルを生成する
	/// </summary>
	public static void Create()
	{
		IsBaseDestroy = false;
		new VFPanelBuilder
		{
			NameAndDepth = PanelDepth.ShopBase,
			IsDestroy = () => IsBaseDestroy,
		}.Create(gameObject => ShopBaseGameObject = gameObject);
	}
}
