/*
 * One entry of the SNS screen history. It records which screen type and ids to load, its header
 * title, a base flag and a saved scroll offset.
 */
using LANNEZO.Core;

public class StorySnsSceneDto
{
    public bool BaseFlag { get; set; }
    public float ScrolledOffsetY { get; set; }
    public IVFMessage HeaderTitle { get; set; }
    public StorySnsType Type { get; set; }
    public int? TimelineId { get; set; }
    public int? PostId { get; set; }
}
