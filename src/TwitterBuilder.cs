/*
 * Builds a panel with a full-screen mask, a TwitterContloller and a destroy controller that ends
 * when the controller reports finished. It also prepares the plugin parameters, which are the
 * follow ID, the builder's Name as the object to call back and the name of the controller's
 * callback method.
 */
using System;

using UnityEngine;

using LANNEZO.Core;

public class TwitterBuilder : VFPanelBuilder {
	// Const Fields
	private enum JsonKey {
		follow_id,
		return_object_name,
		return_method_name,
	}

	private enum ObjectName {
		Mask,
	}

	public TwitterBuilder () : base () {
		// FollowSetting runs as part of the base builder's setting chain.
		BuilderSetting += FollowSetting;
	}

	// Public Properties
	public string FollowID { get; set; }

	public Action<int> Callback { get; set; }

	// Private Methods
	private void FollowSetting (GameObject gameObject) {
		CreateMaskBuilder ().Create (gameObject);

		var cs = gameObject.AddComponent <TwitterContloller> ();
		cs.Callback = Callback;
		// Taken as a delegate only to read its method name, so the plugin is told "PluginCallback"
		// and the name stays correct if the method is renamed.
		Action<string> callbackDelegate = cs.PluginCallback;

		var dController = gameObject.AddComponent <VFDestroyController> ();
		// The destroy controller reads the controller's IsDestroy, which turns true once
		// PluginCallback has run.
		dController.IsDestroy = cs.IsDestroy;

		var paramDic = new VFJsonDictionary ();
		paramDic [JsonKey.follow_id] = FollowID;
		paramDic [JsonKey.return_object_name] = Name;
		paramDic [JsonKey.return_method_name] = callbackDelegate.Method.Name;
		cs.ParamDic = paramDic;
	}

	private IVFGameObjectBuilder CreateMaskBuilder () {
		// The mask is sized to the whole display.
		var bcWidth = ScreenUtil.DisplayWidth;
		var bcHeight = ScreenUtil.DisplayHeight;

		return new VFGameObjectBuilder () {
			NameAndDepth = (Enum) ObjectName.Mask,
			Height = (int) bcHeight,
			Width = (int) bcWidth,
			HasBoxCollider = true
		};
	}
}
