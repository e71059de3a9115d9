/*
 * Keeps a UILabel's text in step with a VFLabelBuilder. Awake caches the label, then every Update
 * asks the builder for text, wraps it in the builder's font-colour tag and assigns the result.
 */
using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// ラベル用コントローラ
	/// </summary>
	public class VFLabelController : MonoBehaviour
	{
		/// <summary>UILabel</summary>
		private UILabel uiLabel;

		/// <summary>
		/// ラベルビルダー
		/// </summary>
		public VFLabelBuilder LabelBuilder { get; set; }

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
		/// Awake時処理
		/// </summary>
		private void OnAwake()
		{
			this.uiLabel = this.gameObject.GetComponent<UILabel>();
		}

		/// <summary>
		/// 更新処理を行う
		/// </summary>
		private void OnUpdate()
		{
			if (this.uiLabel == null) return;

			var message = this.LabelBuilder.UpdateText();

			// A null message leaves the previous text in place, so the builder can return null on
			// frames where nothing changed.
			if (message == null) return;

			this.uiLabel.text = this.LabelBuilder.ConcatWithColorTag(message, this.LabelBuilder.FontColor);
		}
	}
}
