/*
 * Holds one comment's display data. The timeline id is fixed at construction and may be null,
 * while the other fields are set freely afterwards.
 */
using LANNEZO.Core;

public class StorySnsCommentDto
{
    public string Name { get; set; }
    public IVFTexture Icon { get; set; }
    public string Body { get; set; }
    public string Date { get; set; }
    public int EffectSetId { get; set; }
    public int? TimelineId { get; private set; }

    public StorySnsCommentDto(int? timelineId)
    {
        TimelineId = timelineId;
    }
}
