/*
 * Carries the data loaded for one SNS screen: a timeline header plus lists of posts, comments,
 * linked timelines and profile entries, which the scene hands whole to the scroll builder.
 */
using System.Collections.Generic;

public class StorySnsBuildDto
{
    public StorySnsTimelineDto Timeline { get; set; }
    public IList<StorySnsPostDto> PostList { get; set; }
    public IList<StorySnsCommentDto> CommentList { get; set; }
    public IList<StorySnsTimelineLinkDto> TimelineLinkList { get; set; }
    public IList<StorySnsProfileDto> ProfileList { get; set; }
}
