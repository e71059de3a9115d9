/*
 * Reports a two-finger pinch as the change in finger distance each frame. A press or release
 * samples the distance between touches 0 and 1, which is null unless exactly two touches are down.
 * Each Update that has this baseline calls OnPinch with the new distance minus the previous one,
 * then makes the new distance the baseline.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// ピンチ用コントローラ
	/// </summary>
	public class VFPinchController : MonoBehaviour
	{
		/// <summary>
		/// ピンチされた際のイベント
		/// </summary>
		public Action<float> OnPinch { get; set; }

		/// <summary>
		/// ピンチの開始時の距離
		/// </summary>
		private float? Distance { get; set; }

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
		/// UITouchEvent Press
		/// </summary>
		/// <param name="isDown"></param>
		void OnPress(bool isDown)
		{
			try
			{
				this.Distance = GetDistance();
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
			if (this.Distance == null) return;
			if (this.OnPinch == null) return;
			var distanceTemp = this.GetDistance();
			// A frame without exactly two touches reports nothing and keeps the old baseline.
			// Example: 200 px followed by 230 px reports +30, so spreading the fingers gives a
			// positive value.
			if (distanceTemp == null) return;

			this.OnPinch((float)distanceTemp - (float)this.Distance);
			this.Distance = distanceTemp;
		}

		/// <summary>
		/// タッチ間の距離を割り出す
		/// </summary>
		/// <returns>距離</returns>
		private float? GetDistance()
		{
			return Input.touchCount == 2 ? Vector2.Distance(Input.touches[0].position, Input.touches[1].position) : (float?)null;
		}
	}
}
