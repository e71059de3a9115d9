/*
 * Moves the clip offset of a clipped UIPanel to a value from a callback each frame. It also moves
 * the UIScrollView's transform by the opposite amount from InitPos. VFScrollViewBuilder adds this
 * component only when it has an UpdateOffset callback, and sets InitPos to its own local position.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// オフセット更新用コントローラ
	/// </summary>
	public class VFOffsetController : MonoBehaviour
	{
		/// <summary>UIPanel</summary>
		private UIPanel uiPanel;

		/// <summary>UIScrollView</summary>
		private UIScrollView uiScrollView;

		/// <summary>現在のオフセット</summary>
		private Vector2 CurrentOffset;

		/// <summary>
		/// オフセットを動的に取得するためのメソッドを取得する
		/// </summary>
		public Func<Vector2?> UpdateOffset { get; set; }

		/// <summary>
		/// オフセット初期値
		/// </summary>
		public VFPosition InitPos { get; set; }

		/// <summary>
		/// 開始時処理
		/// </summary>
		void Awake()
		{
			try
			{
				OnAwake();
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
		private void OnAwake()
		{
			this.uiPanel = this.gameObject.GetComponent<UIPanel>();
			this.uiScrollView = this.gameObject.GetComponent<UIScrollView>();
		}

		/// <summary>
		/// 更新処理を行う
		/// </summary>
		private void OnUpdate()
		{
			if (this.UpdateOffset == null) return;

			if (this.uiPanel == null) return;

			var currentOffset = this.UpdateOffset();

			if (this.uiPanel.hasClipping && currentOffset != null)
			{
				// Example: with InitPos (0, 100) and an offset of (0, -40), clipOffset becomes (0,
				// -40) and the scroll view is placed at (0, 140). The transform moves by minus the
				// offset while the clip moves by plus it.
				this.CurrentOffset = (Vector2)currentOffset;
				this.uiPanel.clipOffset = this.CurrentOffset;

				// ピボットを変えるとしおりが消える対策
				this.uiScrollView.transform.localPosition = new Vector3(this.InitPos.X - this.CurrentOffset.x, this.InitPos.Y - this.CurrentOffset.y);
			}
		}
	}
}
