/*
 * Resource descriptor for the OtokoZukanLvUpEffect prefab in the prefab directory. It also carries
 * a settable BasePanel GameObject, which this class only stores.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 図鑑レベルアップのエフェクトPrefab
/// </summary>
public class OtokoZukanLvUpEffectPrefab : AbstractVFResource {

	private const string PrefabName = "OtokoZukanLvUpEffect.prefab";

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
