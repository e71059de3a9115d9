using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// 回転用コントローラ
	/// </summary>
	public class VFRotateController : MonoBehaviour
	{
		/// <summary>
		/// 回転角度を動的に設定するためのメソッドを取得する
		/// </summary>
		public Func<Vector3> UpdateRotation { get; set; }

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
			if (this.UpdateRotation == null) return;

			// Rotate adds to the current rotation, so the vector is a per-frame increment in
			// degrees, e.g. (0,0,1) at 60 fps turns 60 degrees per second.
			this.gameObject.transform.Rotate(this.UpdateRotation());
		}
	}
}
