/*
 * Queues native Android dialogs and shows them one at a time through a Java plugin, reporting each
 * button result to the dialog's own callback. AddDialog appends to the queue on the shared
 * instance, and Update shows the head dialog whenever none is on screen. CallBack receives the
 * plugin's result string, notifies the dialog, then removes the head and clears the flag so the
 * next one can be shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	public class VFDialogManager : AbstractVFPermanent
	{
		private const string ERROR = "-1";

		private const string UnityPlayerClassName = "com.unity3d.player.UnityPlayer";

		private const string DialogPluginClassName = "com.ixderix.dialog.VFDialogPlugin";

		private const string CurrentActivityName = "currentActivity";

		private const string RunOnUiThread = "runOnUiThread";

		public delegate void CallBackMethod(string result);

		private static IList<IVFDialog> DialogList
		{
			get
			{
				return GetInstance<VFDialogManager>()._DialogList;
			}
		}

		private bool IsDialogDisplay;
		private IList<IVFDialog> _DialogList = new List<IVFDialog>();

		private IVFDialog DisplayingDialog;

		/// <summary>
		/// Always shows the head of the queue; the object's name and the callback's method name are
		/// passed to the plugin as strings, so renaming CallBack changes what the plugin is given.
		/// </summary>
		private void ShowDialog(CallBackMethod callback)
		{
			DisplayingDialog = _DialogList[0];

			// 引数を指定
			using (AndroidJavaObject activity = new AndroidJavaClass(UnityPlayerClassName).GetStatic<AndroidJavaObject>(CurrentActivityName))
			{

				using (AndroidJavaObject plugin = new AndroidJavaObject(DialogPluginClassName, activity, DisplayingDialog.TitleMessage, DisplayingDialog.MessageMessage, DisplayingDialog.ButtonOKMessage, DisplayingDialog.ButtonNGMessage, name, callback.Method.Name))
				{

					activity.Call(RunOnUiThread, plugin);

				}
			}
		}

		public void CallBack(string result)
		{

			if (DisplayingDialog.CallBack != null)
			{
				DialogResult dialogResult = DialogResult.OK;
				int intResult;
				// Only an integer that is a defined DialogResult value is accepted; anything else
				// is logged and reported as OK.
				if (int.TryParse(result, out intResult) && Enum.IsDefined(typeof(DialogResult), intResult))
				{
					dialogResult = (DialogResult)(int)Enum.Parse(typeof(DialogResult), result);
				}
				else
				{
					VFDebug.LogError("ダイアログ表示処理中にエラーが発生しました");
				}
				DisplayingDialog.CallBack(dialogResult);
			}

			// フラグを下げて次のダイアログを表示できるように
			IsDialogDisplay = false;
			// The head stays queued while it is on screen, so removing it here is what advances
			// the queue.
			_DialogList.RemoveAt(0);

		}

		public static void AddDialog(IVFDialog dialog)
		{
			VFDebug.LogMethodStart();

			if (dialog == null)
			{
				VFDebug.LogError("ダイアログ表示処理中にエラーが発生しました");
				return;
			}

			VFDebug.Log("Dialog : ", dialog.ToString());
			VFDebug.Log("ButtonOK : ", dialog.ButtonOKMessage);
			VFDebug.Log("ButtonNG : ", dialog.ButtonNGMessage);

			// A dialog with no text for either button is rejected and never queued.
			if (string.IsNullOrEmpty(dialog.ButtonOKMessage) && string.IsNullOrEmpty(dialog.ButtonNGMessage))
			{
				VFDebug.LogError("ダイアログ表示処理中にエラーが発生しました");
				return;
			}

			DialogList.Add(dialog);
			VFDebug.LogMethodEnd();
		}

		private void Update()
		{

			try
			{
				OnUpdate();
			}
			catch (Exception ex)
			{
				VFSettingManager.Delegate.HandleError(ex);
			}
		}

		private void OnUpdate()
		{

			// ダイアログが1つもない場合はそのまま何もしないで処理を終了
			if (_DialogList.Count > 0)
			{
				// ダイアログが表示されていない場合はダイアログを一つ表示
				if (!IsDialogDisplay)
				{
					ShowDialog(CallBack);
					// フラグを立ててダイアログの多重起動を制限
					IsDialogDisplay = true;
				}
			}
		}



	}
}
