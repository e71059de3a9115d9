/*
 * Resource descriptor that gives AbstractVFResource the MypageEventNoticeEffect prefab file name
 * and the prefab directory.
 */
using LANNEZO.Core;

public class MypageEventNoticeEffectPrefab : AbstractVFResource {

    private const string PrefabName = "MypageEventNoticeEffect.prefab";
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
