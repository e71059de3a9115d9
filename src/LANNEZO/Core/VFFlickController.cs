using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// フリック用コントローラ
	/// </summary>
	public class VFFlickController : MonoBehaviour
	{
		/// <summary>
		/// フリックされた際のイベント
		/// </summary>
		public Action<VFFlickDirection> OnFlick { get; set; }

		/// <summary>
		/// フリックタイプ
		/// </summary>
		public IVFFlickType FlickType { get; set; }

		/// <summary>
		/// フリック判定距離
		/// </summary>
		public float Threshold { get; set; }

		/// <summary>
		/// フリック開始座標
		/// </summary>
		private Vector3? TouchStartPosition { get; set; }

		/// <summary>
		/// フリック終了座標
		/// </summary>
		private Vector3? TouchEndPosition { get; set; }

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public VFFlickController()
		{
			// デフォルトは十字入力
			this.FlickType = VFFlickType.FourWay;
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
		/// UITouchEvent Press
		/// </summary>
		/// <param name="isDown"></param>
		void OnPress(bool isDown)
		{
			try
			{
				Press(isDown);
			}
			catch (Exception exception)
			{
				VFSettingManager.Delegate.HandleError(exception);
			}
		}

		/// <summary>
		/// UITouchEvent DragStart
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
		/// UITouchEvent DragEnd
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
			if (this.OnFlick == null) return;

			if (this.TouchStartPosition != null && this.TouchEndPosition != null)
			{
				// Fires once per press and release pair, then clears both points so the next flick
				// needs a new press.
				this.OnFlick(this.FlickType.GetDirection((Vector3)this.TouchStartPosition, (Vector3)this.TouchEndPosition, this.Threshold));

				this.TouchStartPosition = null;
				this.TouchEndPosition = null;
			}
		}

		/// <summary>
		/// プレス時の制御
		/// </summary>
		/// <param name="isDown">全プレス中 or 1プレス時</param>
		private void Press(bool isDown)
		{
			// OnPress and OnDrag events both route here; NGUI sends OnDragStart after OnPress, so
			// the start point is re-taken once dragging begins.
			if (isDown)
			{
				DragStart();
			}
			else
			{
				DragEnd();
			}
		}

		/// <summary>
		/// ドラッグスタート時処理
		/// </summary>
		private void DragStart()
		{
			// Positions come from Input.mousePosition in screen pixels, the same space the flick
			// type compares against Threshold.
			this.TouchStartPosition = Input.mousePosition;
		}

		/// <summary>
		/// ドラッグ終了時処理
		/// </summary>
		private void DragEnd()
		{
			if (this.TouchStartPosition != null)
			{
				// A release with no recorded start is ignored.
				this.TouchEndPosition = Input.mousePosition;
			}
		}
	}
}
