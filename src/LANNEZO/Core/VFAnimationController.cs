/*
 * Passes an end-of-animation callback through: EndEvent has the name held in EndEventFunctionName,
 * so it can be looked up by that string, and it invokes OnAnimationEnd if set, sending any
 * exception to the shared error handler.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// アニメーションコントローラ
	/// </summary>
	public class VFAnimationController : MonoBehaviour
	{
		/// <summary>アニメーションイベント関数名：終了</summary>
		public const string EndEventFunctionName = "EndEvent";

		/// <summary>
		/// アニメーション終了時のイベント
		/// </summary>
		public Action OnAnimationEnd { get; set; }

		/// <summary>
		/// アニメーション終了イベント
		/// </summary>
		private void EndEvent()
		{
			try
			{
				if (this.OnAnimationEnd == null) return;

				this.OnAnimationEnd();
			}
			catch (Exception exception)
			{
				VFSettingManager.Delegate.HandleError(exception);
			}
		}
	}
}
