/*
 * Forwards an NGUI UIInput's submit and change events to a VFInputBuilder. Awake finds the UIInput
 * on the same GameObject and registers Submit and Change. Each handler wraps the field's current
 * text in a new VFMessage and passes it to the builder's matching callback, and does nothing when
 * the builder or the callback is missing. Exceptions go to the shared error handler.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// インプット用コントローラ
	/// </summary>
	public class VFInputController : MonoBehaviour
	{
		/// <summary>UIInput</summary>
		private UIInput uiInput;

		/// <summary>処理開始済みフラグ(暫定処置)</summary>
		private bool IsStart = false;

		/// <summary>処理終了フラグ(暫定処置)</summary>
		private bool IsFinish = false;

		/// <summary>
		/// インプットビルダー
		/// </summary>
		public VFInputBuilder InputBuilder { get; set; }

		/// <summary>
		/// 開始処理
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
		/// Awake時処理
		/// </summary>
		private void OnAwake()
		{
			this.uiInput = this.gameObject.GetComponent<UIInput>();
			if (this.uiInput != null)
			{
				// Handlers are registered only when a UIInput exists, so Submit and Change can
				// only run when uiInput has been set.
				EventDelegate.Set(this.uiInput.onSubmit, Submit);
				EventDelegate.Set(this.uiInput.onChange, Change);
			}
		}

		/// <summary>
		/// 入力決定時処理
		/// </summary>
		private void Submit()
		{
			try
			{
				if (this.InputBuilder == null) return;
				if (this.InputBuilder.OnSubmit == null) return;

				this.InputBuilder.OnSubmit(new VFMessage(this.uiInput.value));
			}
			catch (Exception exception)
			{
				VFSettingManager.Delegate.HandleError(exception);
			}
		}

		/// <summary>
		/// 入力変更時処理
		/// </summary>
		private void Change()
		{
			try
			{
				if (this.InputBuilder == null) return;
				if (this.InputBuilder.OnChange == null) return;

				this.InputBuilder.OnChange(new VFMessage(this.uiInput.value));
			}
			catch (Exception exception)
			{
				VFSettingManager.Delegate.HandleError(exception);
			}
		}
	}
}
