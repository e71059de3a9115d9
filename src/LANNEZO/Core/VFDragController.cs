/*
 * Reports a drag as a growing list of touch positions. The OnDragStart message starts a fresh
 * list; each Update while a touch is down appends the first touch's screen position with z set to
 * 0; OnDragEnd, or a frame with no touches, drops the list. Once OnDrag is set, it is called every
 * frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// ドラッグ用コントローラ
	/// </summary>
	public class VFDragController : MonoBehaviour
	{
		/// <summary>
		/// ドラッグされた際のイベント
		/// </summary>
		public Action<IList<VFPosition>> OnDrag { get; set; }

		/// <summary>
		/// 座標履歴
		/// </summary>
		List<VFPosition> PositionList { get; set; }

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
		/// ドラッグ開始時処理
		/// </summary>
		void OnDragStart()
		{
			try
			{
				DragStart();
			}
			catch (Exception exception)
			{
				VFSettingManager.Delegate.HandleError(exception);
			}
		}

		/// <summary>
		/// ドラッグ終了時処理
		/// </summary>
		void OnDragEnd()
		{
			try
			{
				DragEnd();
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
			if (this.OnDrag == null) return;

			if (this.PositionList != null)
			{
				if (Input.touchCount > 0)
				{
					this.AddPosition();
				}
				else
				{
					this.PositionList = null;
				}
			}
			// This call is made even when PositionList is null, so handlers must read null as "not
			// dragging". While a drag lasts, the same list instance is passed each frame and keeps
			// growing.
			this.OnDrag(this.PositionList);
		}

		/// <summary>
		/// ドラッグスタート時処理
		/// </summary>
		private void DragStart()
		{
			this.PositionList = new List<VFPosition>();
		}

		/// <summary>
		/// ドラッグ終了時処理
		/// </summary>
		private void DragEnd()
		{
			this.PositionList = null;
		}

		/// <summary>
		/// 座標を追加
		/// </summary>
		private void AddPosition()
		{
			var position = (Vector3)Input.touches[0].position;

			this.PositionList.Add(new VFPosition(position.x, position.y, 0));
		}
	}
}
