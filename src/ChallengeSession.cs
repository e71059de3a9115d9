/*
 * Mutable session values for challenges. challenge_type_id is written by the challenge popup
 * before each list request.
 */
using System.Collections.Generic;

public class ChallengeSession
{
    public ChallengeSession()
    {
    }

    public int challenge_type_id { get; set; }
    public int ChallengeAchievementCount { get; set; }
    public List<int> MChallengeStatusIdList { get; set; }
}
