/*
 * Resource descriptor for the OtokoZukanLvEffect prefab in the prefab directory. It also carries a
 * settable BasePanel GameObject, which this class only stores.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 図鑑レベルのエフェクトPrefab
/// </summary>
public class OtokoZukanLvEffectPrefab : AbstractVFResource {

	private const string PrefabName = "OtokoZukanLvEffect.prefab";

	public GameObject BasePanel {
		get;
		set;
	}

	protected override string Name {
		get {
			return PrefabName;
		}
	}
	protected override IVFLocalDirectory LocalDir {
		get {
			return VFResourceDirectory.Prefab;
		}
	}
}
