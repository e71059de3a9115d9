/*
 * Holds one friend-list row: name, icon, mutual friend count, and a timeline id fixed at
 * construction. When that id is null, the row's click target gets no timeline.
 */
using LANNEZO.Core;

public class StorySnsTimelineLinkDto
{
    public string Name { get; set; }
    public IVFTexture Icon { get; set; }
    public int MutualFriendCount { get; set; }
    public int? TimelineId { get; private set; }

    public StorySnsTimelineLinkDto(int? timelineId)
    {
        TimelineId = timelineId;
    }
}
