/*
 * Carries a character image and a next-start-date message as settable properties.
 */
using LANNEZO.Core;

public class JudgeResultMypageDto
{
    public IVFTexture MatchingCharaImage { get; set; }
    public IVFMessage NextJudgeStartDate { get; set; }
}
