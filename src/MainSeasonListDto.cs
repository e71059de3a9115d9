/*
 * Holds parallel per-season lists filled by MainSeasonListDao; CentralPositioningSeasonId is only
 * meaningful when CentralPositioningFlag is true.
 */
using System.Collections.Generic;

public class MainSeasonListDto
{
    public MainSeasonListDto()
    {
    }

    public IList<int> SeasonIdList { get; set; }
    public IList<string> SeasonImageFileNameList { get; set; }
    public IList<string> StoryLineImageFileNameList { get; set; }
    public IList<string> MovieFileNameList { get; set; }
    public IList<string> AnimationColorCodeNameList { get; set; }
    public int CentralPositioningSeasonId { get; set; }
    public bool CentralPositioningFlag { get; set; }
}
