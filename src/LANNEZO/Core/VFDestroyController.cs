using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// 削除用コントローラ
	/// </summary>
	public class VFDestroyController : MonoBehaviour
	{
		/// <summary>
		/// 破棄する条件
		/// </summary>
		public Func<bool> IsDestroy { get; set; }

		/// <summary>
		/// 破棄後処理
		/// </summary>
		public Action AfterDestroy { get; set; }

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
			if (this.IsDestroy != null && this.IsDestroy())
			{
				// Destroy takes effect at the end of the frame, so AfterDestroy runs while the
				// object still exists.
				Destroy(this.gameObject);

				if (this.AfterDestroy != null)
				{
					this.AfterDestroy();
				}
			}
		}
	}
}
