/*
 * Each frame moves the GameObject to the local position returned by UpdatePosition, and writes the
 * transform only when the value differs.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// 座標更新用コントローラ
	/// </summary>
	public class VFPositionController : MonoBehaviour
	{
		/// <summary>
		/// 座標を動的に取得するためのメソッドを取得する
		/// </summary>
		public Func<VFPosition> UpdatePosition { get; set; }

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
			if (this.UpdatePosition == null) return;

			var currentPosition = this.gameObject.transform.localPosition;
			// The callback must not return null, because Position is read from its result
			// directly.
			var newPosition = this.UpdatePosition().Position;

			if (currentPosition != newPosition)
			{
				this.gameObject.transform.localPosition = newPosition;
			}
		}
	}
}
