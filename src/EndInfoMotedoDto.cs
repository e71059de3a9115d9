/*
 * Holds the doubt image, story id, motedo score and S, A and B rank thresholds.
 */
using LANNEZO.Core;

public class EndInfoMotedoDto
{
    public IVFTexture DoubtImage { get; set; }
    public int StoryId { get; set; }
    public int MotedoScore { get; set; }
    public int SRankHurdleMotedo { get; set; }
    public int ARankHurdleMotedo { get; set; }
    public int BRankHurdleMotedo { get; set; }
}
