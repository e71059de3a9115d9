/*
 * Resource descriptor for the OtokoFileHighRarityEffect prefab, located in the prefab resource
 * directory.
 */
using LANNEZO.Core;

public class OtokoFileHighRarityEffectPrefab : AbstractVFResource {
	private const string PrefabName = "OtokoFileHighRarityEffect.prefab";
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
