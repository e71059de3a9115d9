/*
 * Carries one ranked user's display data: rank, name, grade, vote count, whether the row is the
 * player's own, a file texture and a previous border value.
 */
using LANNEZO.Core;

/// <summary>
/// Rank表示部の各ユーザのDTO
/// </summary>
public class VoteRankingUserDto
{
    public int Rank { get; set; }
    public IVFMessage UserName { get; set; }
    public IVFMessage Grade { get; set; }
    public int VoteCount { get; set; }
    public bool IsMyRank { get; set; }
    public IVFTexture MyFile { get; set; }
    public int PrevBorder { get; set; }

    public VoteRankingUserDto()
    {
    }
}
