/// <summary>
/// Turns one vote-plan entry from a VFJsonDictionary into a DTO through CreateJudgeVotePlanDto.
/// Missing text fields default to an empty string and missing id fields to 0. The two image file
/// names become DlTexture instances whose names end in a .png name.
/// </summary>
public class JudgeVotePlanDto
{
    /// <summary>
    /// The members serve as the keys for every lookup in CreateJudgeVotePlanDto.
    /// </summary>
    private enum JsonKey
    {
        chara_comment,
        image_file_name,
        m_chara_id,
        m_judge_id,
        m_judge_plan_id,
        name,
        plan_nameplate_file_name
    }

    public string CharaComment { get; set; }

    public LANNEZO.Core.IVFTexture ApproachHeaderPlate { get; set; }

    public int CharaId { get; set; }

    public int JudgeId { get; set; }

    public int PlanId { get; set; }

    public string PlanName { get; set; }

    public LANNEZO.Core.IVFTexture ApproachNamePlate { get; set; }

    public static JudgeVotePlanDto CreateJudgeVotePlanDto(LANNEZO.Core.VFJsonDictionary votePlan)
    {
        var obj = new JudgeVotePlanDto();
        obj.CharaComment = votePlan.GetString(JudgeVotePlanDto.JsonKey.chara_comment, string.Empty);
        // The .png suffix is added only if the name does not already contain .png anywhere:
        // "head_01" becomes "head_01.png", "head_01.png" is kept, and a missing key gives ".png".
        obj.ApproachHeaderPlate = new DlTexture(votePlan.GetString(JudgeVotePlanDto.JsonKey.image_file_name, string.Empty).Contains(".png") ? votePlan.GetString(JudgeVotePlanDto.JsonKey.image_file_name, string.Empty) : (votePlan.GetString(JudgeVotePlanDto.JsonKey.image_file_name, string.Empty) + ".png"));
        obj.CharaId = votePlan.GetInt(JudgeVotePlanDto.JsonKey.m_chara_id, 0);
        obj.JudgeId = votePlan.GetInt(JudgeVotePlanDto.JsonKey.m_judge_id, 0);
        obj.PlanId = votePlan.GetInt(JudgeVotePlanDto.JsonKey.m_judge_plan_id, 0);
        obj.PlanName = votePlan.GetString(JudgeVotePlanDto.JsonKey.name, string.Empty);
        obj.ApproachNamePlate = new DlTexture(votePlan.GetString(JudgeVotePlanDto.JsonKey.plan_nameplate_file_name, string.Empty).Contains(".png") ? votePlan.GetString(JudgeVotePlanDto.JsonKey.plan_nameplate_file_name, string.Empty) : (votePlan.GetString(JudgeVotePlanDto.JsonKey.plan_nameplate_file_name, string.Empty) + ".png"));
        return obj;
    }
}
