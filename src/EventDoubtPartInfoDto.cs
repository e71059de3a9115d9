/*
 * Carries the miss-count limit that the doubt-part info scene displays.
 */
using LANNEZO.Core;

public class EventDoubtPartInfoDto
{
    public int MissCountLimit { get; set; }
}
