/*
 * Holds one post's display data, covering text, textures, counts, type codes and zoom, evidence
 * and effect ids. Only the timeline and post ids are fixed by the constructor; every other field
 * can be set afterwards.
 */
using LANNEZO.Core;

public class StorySnsPostDto
{
    public string Title { get; set; }
    public int PostType { get; set; }
    public IVFTexture Icon { get; set; }
    public string DateLocation { get; set; }
    public string Body { get; set; }
    public IVFTexture ImageThumbnail { get; set; }
    public int CommentCount { get; set; }
    public int TriggerType { get; set; }
    public int? TimelineId { get; private set; }
    public int PostId { get; private set; }
    public ZoomImageDto ZoomImage { get; set; }
    public int EvidenceId { get; set; }
    public int EffectSetId { get; set; }

    /// <summary>
    /// Both ids have private setters, so this is the only place they are assigned. A null timeline
    /// id is accepted.
    /// </summary>
    public StorySnsPostDto(int? timelineId, int postId)
    {
        TimelineId = timelineId;
        PostId = postId;
    }
}
