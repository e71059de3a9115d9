/*
 * Resource descriptor for the OtokoZukanLvUpEffect prefab in the prefab directory; it names the
 * same file as OtokoZukanLvUpEffectPrefab.
 */
using LANNEZO.Core;

/// <summary>
/// マイページの図鑑レベルアップのエフェクトPrefab
/// </summary>
public class MyPageZukanLevelUpPrefab : AbstractVFResource {

	private const string PrefabName = "OtokoZukanLvUpEffect.prefab";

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
