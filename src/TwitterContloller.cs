/*
 * Holds the plugin parameters and forwards the integer result parsed from the plugin's JSON reply
 * to Callback, then marks itself finished.
 */
using System;
using UnityEngine;

using LANNEZO.Core;

public class TwitterContloller : MonoBehaviour {
	// Const Fields
	private enum JsonKey {
		result,
	}

	// Private Fields
	private bool IsFinish;
	private bool IsTweet;

	// Public Properties
	public VFJsonDictionary ParamDic { get; set; }

	public Action<int> Callback { get; set; }

	// Public Methods
	public void ExecutePlugin () {
	}

	public bool IsDestroy () {
		return IsFinish;
	}

	// Callback Method
	public void PluginCallback (string json) {
		// A null or empty reply counts as result 0; otherwise the "result" key is read.
		int result = (json == null || json == "") ? 0 : new VFJsonDictionary (json).GetInt (JsonKey.result);

		if (Callback != null) {
			Callback (result);
		}

		IsFinish = true;
	}

	// Misc Methods
	private void Update () {
		try {
			OnUpdate ();
		} catch (Exception e) {
			// A failure in a frame goes to the global error handler instead of escaping Update.
			VFSettingManager.Delegate.HandleError (e);
		}
	}

	private void OnUpdate () {
		// ExecutePlugin runs at most once, on the first frame after ParamDic has been set.
		if (IsTweet) {
			return;
		}

		if (ParamDic == null) {
			return;
		}

		ExecutePlugin ();
		IsTweet = true;
	}
}
