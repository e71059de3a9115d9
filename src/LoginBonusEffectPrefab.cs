/*
 * Resource descriptor that gives AbstractVFResource the LoginBonusEffect prefab file name and the
 * prefab resource directory.
 */
using LANNEZO.Core;

/// <summary>
/// ログインボーナスの演出Prefab
/// </summary>
public class LoginBonusEffectPrefab : AbstractVFResource {

    private const string PrefabName = "LoginBonusEffect.prefab";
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
