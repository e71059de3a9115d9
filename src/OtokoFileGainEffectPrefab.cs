/*
 * Resource descriptor for the OtokoFileGainEffect prefab, located in the prefab resource
 * directory.
 */
using LANNEZO.Core;

public class OtokoFileGainEffectPrefab : AbstractVFResource {
	private const string PrefabName = "OtokoFileGainEffect.prefab";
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
