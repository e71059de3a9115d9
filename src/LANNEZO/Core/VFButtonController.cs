/*
 * Connects an NGUI UIButton to a VFButtonBuilder. On Awake, and again on Start, the button is
 * looked up, its enabled state is synced and Click is registered as its onClick handler; every
 * Update re-syncs the enabled state from the builder's IsEnabled callback. A click sets the static
 * IsInhibit flag, which all instances share and which blocks clicks on any button until the
 * EnableEvent coroutine clears it 0.2 s later. The click also covers the draw area with a mask
 * panel whose removal condition is tied to that flag, plays the optional sound, and then runs the
 * builder's OnClick.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// ボタン用コントローラ
	/// </summary>
	public class VFButtonController : MonoBehaviour
	{
		#region クラス定数定義

		/// <summary>ボタン押下後操作禁止時間</summary>
		private const float ButtonInhibitTime = 0.2f;

		#endregion

		#region クラス変数定義

		/// <summary>UIButton</summary>
		private UIButton uiButton;

		/// <summary>操作禁止フラグ</summary>
		public static bool IsInhibit = false;

		#endregion

		/// <summary>
		/// ボタンビルダー
		/// </summary>
		public VFButtonBuilder ButtonBuilder { get; set; }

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
		/// 開始時処理
		/// </summary>
		void Start()
		{
			try
			{
				OnStart();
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
			this.uiButton = this.gameObject.GetComponent<UIButton>();
			if (this.uiButton != null)
			{
				this.CheckEnabled();

				// EventDelegate.Set replaces the contents of the onClick list rather than
				// appending, so registering again in OnStart still leaves a single Click handler.
				EventDelegate.Set(this.uiButton.onClick, Click);
			}
		}

		/// <summary>
		/// 開始時処理
		/// </summary>
		private void OnStart()
		{
			this.uiButton = this.gameObject.GetComponent<UIButton>();
			if (this.uiButton != null)
			{
				this.CheckEnabled();

				EventDelegate.Set(this.uiButton.onClick, Click);
			}
		}

		/// <summary>
		/// 更新処理を行う
		/// </summary>
		private void OnUpdate()
		{
			this.CheckEnabled();
		}

		/// <summary>
		/// ボタンクリック時の処理
		/// </summary>
		private void Click()
		{
			try
			{
				if (this.ButtonBuilder == null) return;
				if (this.ButtonBuilder.OnClick == null) return;
				// The flag is static, so a click on any button during the lock window is ignored
				// here, even when a different button set it.
				if (VFButtonController.IsInhibit) return;

				VFButtonController.IsInhibit = true;
				// The coroutine runs on the scene controller, not on this component, so it keeps
				// running even if OnClick disables or destroys this button's GameObject.
				VFSceneManager.SceneController.StartCoroutine(this.EnableEvent());

				VFDebug.Log("Button Click : ", this.ButtonBuilder.Name);

				// ボタンクリックイベント中操作を遮断する
				this.CreateMaskPanel().Create();

				// ボタンがクリックされた際のSE
				if (this.ButtonBuilder.SE != null) {
					this.ButtonBuilder.SE.Play();
				}

				// クリック時の処理
				this.ButtonBuilder.OnClick();
			}
			catch (Exception exception)
			{
				VFSettingManager.Delegate.HandleError(exception);
			}
		}

		/// <summary>
		/// ボタンの有効無効を制御する
		/// </summary>
		private void CheckEnabled()
		{
			if (this.ButtonBuilder == null) return;
			if (this.ButtonBuilder.IsEnabled == null) return;

			var isEnabled = this.ButtonBuilder.IsEnabled();

			if (this.uiButton != null)
			{
				// The property is written only on a change, so the per-frame sync leaves isEnabled
				// untouched while the builder's answer stays the same.
				if (this.uiButton.isEnabled != isEnabled) this.uiButton.isEnabled = isEnabled;
			}
		}

		/// <summary>
		/// ボタンクリックイベント中操作を遮断するためのパネルを作成する
		/// </summary>
		/// <returns>パネルビルダー</returns>
		private VFPanelBuilder CreateMaskPanel()
		{
			var panelBuilder = new VFPanelBuilder();
			panelBuilder.Name = "DisplayLockMask";
			panelBuilder.Depth = 2147483; // タッチイベントは最大であるこの値を取る
			panelBuilder.Children.Add(this.CreateMaskObject());
			// Ties the mask's removal to the lock: this condition becomes true once EnableEvent
			// resets IsInhibit.
			panelBuilder.IsDestroy += () => { return !IsInhibit; };

			return panelBuilder;
		}

		/// <summary>
		/// ボタンクリックイベント中操作を遮断するためのオブジェクトを作成する
		/// </summary>
		/// <returns>GameObjectビルダー</returns>
		private IVFGameObjectBuilder CreateMaskObject()
		{
			// The mask is sized to the configured draw width and height, so it covers that whole
			// area.
			return new VFGameObjectBuilder()

			{
				Name = "MaskObject",

				Width = (int)VFSettingManager.Config.Scale.DrawWidth,
				Height = (int)VFSettingManager.Config.Scale.DrawHeight,
			};
		}

		/// <summary>
		/// ボタンクリックイベント中操作を遮断解除
		/// </summary>
		/// <returns>IEnumerator</returns>
		IEnumerator EnableEvent()
		{
			// Unscaled time is counted, so the 0.2 s lock also ends while Time.timeScale is 0.
			var endTime = Time.realtimeSinceStartup + VFButtonController.ButtonInhibitTime;
			while (Time.realtimeSinceStartup < endTime) yield return null;
			// Reopens clicks for every button, and at the same moment the mask panel's IsDestroy
			// condition turns true.
			VFButtonController.IsInhibit = false;
		}
	}
}
