/*
 * Resource descriptor for the OtokoFileGainPopupEffect prefab, located in the prefab resource
 * directory.
 */
using LANNEZO.Core;

public class OtokoFileGainPopupEffectPrefab : AbstractVFResource {
	private const string PrefabName = "OtokoFileGainPopupEffect.prefab";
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
