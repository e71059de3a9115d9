/*
 * Resource descriptor that gives AbstractVFResource the JudgeVoteRankingDoubtynaEffect prefab file
 * name and the prefab resource directory.
 */
using LANNEZO.Core;

/// <summary>
/// 判定投票ランキングの演出Prefab
/// </summary>
public class JudgeVoteRankingDoubtynaEffectPrefab : AbstractVFResource {

    private const string PrefabName = "JudgeVoteRankingDoubtynaEffect.prefab";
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
