using System;
using UnityEngine;

/// <summary>
/// ボタンのユーティリティ
/// </summary>
public static class ButtonUtility
{
	private const float PressedScale = 1.1f;

	/// <summary>
	/// 押している間ボタンを拡大する(AddSettingに渡す)
	/// </summary>
	public static readonly Action<GameObject> PressedScaleUpEffect = gameObject => gameObject.AddComponent<PressedScaleUp>();

	/// <summary>
	/// NGUI sends OnPress on press and release. The scale at press time is restored on release.
	/// </summary>
	private class PressedScaleUp : MonoBehaviour
	{
		private Vector3 NormalScale;
		private bool IsPressed;

		void OnPress(bool isDown)
		{
			if (isDown && !IsPressed)
			{
				NormalScale = transform.localScale;
				transform.localScale = NormalScale * PressedScale;
			}
			else if (!isDown && IsPressed)
			{
				transform.localScale = NormalScale;
			}
			IsPressed = isDown;
		}
	}
}
