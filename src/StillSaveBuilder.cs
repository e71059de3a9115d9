using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Builds a masked panel that downloads the still and saves it to the device album. The panel
/// removes itself when the save ends, and Callback gets true unless the save was given up.
/// </summary>
public class StillSaveBuilder : VFPanelBuilder
{
	private enum ObjectName
	{
		Mask,
	}

	public StillSaveBuilder() : base(null)
	{
		BuilderSetting += StillSaveSetting;
	}

	public ResourceStill Still { get; set; }

	public Action<bool> Callback { get; set; }

	private void StillSaveSetting(GameObject gameObject)
	{
		new VFGameObjectBuilder()
		{
			NameAndDepth = ObjectName.Mask,
			Height = VFSettingManager.Config.BaseHeight,
			Width = VFSettingManager.Config.BaseWidth,
			HasBoxCollider = true
		}.Create(gameObject);

		bool isFinish = false;
		var destroyController = gameObject.AddComponent<VFDestroyController>();
		destroyController.IsDestroy = () => isFinish;

		new StillSaveTask(Still, (resource, result) => {
			isFinish = true;
			if (Callback != null) {
				Callback(result);
			}
		}, null).Execute();
	}
}
