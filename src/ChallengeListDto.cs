/*
 * Response of a challenge request: clear counts, the challenge entries and any result popups.
 */
using System.Collections.Generic;

public class ChallengeListDto
{
    public int normal_challenge_clear_count { get; set; }
    public int limited_challenge_clear_count { get; set; }
    public List<ChallengeContentDto> challenge_list { get; set; }

    // ChallengeRewardReceiveDaoのみで使われているパラメータ
    public List<IMyPagePopup> challenge_result_popup { get; set; }
}
