/*
 * Each frame applies the local scale returned by UpdateScale, assigning it only when it differs
 * from the current scale. This sets an absolute value, unlike the rotate controller, which adds an
 * increment.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// 拡縮用コントローラ
	/// </summary>
	public class VFScaleController : MonoBehaviour
	{
		/// <summary>
		/// 拡大縮小を動的に設定するためのメソッドを取得する
		/// </summary>
		public Func<Vector3> UpdateScale { get; set; }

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
		/// 更新処理
		/// </summary>
		private void OnUpdate()
		{
			if (this.UpdateScale == null) return;

			var currentScale = this.gameObject.transform.localScale;
			var newScale = this.UpdateScale();

			if (currentScale != newScale)
			{
				this.gameObject.transform.localScale = newScale;
			}
		}
	}
}
