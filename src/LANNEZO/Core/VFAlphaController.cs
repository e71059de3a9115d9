/*
 * Copies an opacity value supplied each frame into the UIWidget on the same GameObject. Start
 * caches the widget, then each Update asks the UpdateAlpha callback for a value. Exceptions from
 * either step go to the shared error handler and do not propagate out of Unity's message loop.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// アルファ更新用コントローラ
	/// </summary>
	public class VFAlphaController : MonoBehaviour
	{
		/// <summary>Widget</summary>
		private UIWidget Widget;

		/// <summary>
		/// 現在の透明度を取得する
		/// </summary>
		public Func<float?> UpdateAlpha { get; set; }

		/// <summary>
		/// 開始時処理
		/// </summary>
		void Start()
		{
			try
			{
				OnStart();
			}
			catch (Exception exception)
			{
				VFSettingManager.Delegate.HandleError(exception);
			}
		}

		/// <summary>
		/// 更新時処理
		/// </summary>
		void Update()
		{
			try
			{
				OnUpdate();
			}
			catch (Exception exception)
			{
				VFSettingManager.Delegate.HandleError(exception);
			}
		}

		/// <summary>
		/// 開始時処理
		/// </summary>
		private void OnStart()
		{
			this.Widget = this.gameObject.GetComponent<UIWidget>();
		}

		/// <summary>
		/// 更新処理を行う
		/// </summary>
		private void OnUpdate()
		{
			if (this.Widget == null) return;

			if (this.UpdateAlpha == null) return;

			var currentAlpha = this.UpdateAlpha();

			// A null result leaves the widget's alpha unchanged for this frame, so the callback
			// can decline to update.
			if (currentAlpha == null) return;

			this.Widget.alpha = (float)currentAlpha;
		}
	}
}
