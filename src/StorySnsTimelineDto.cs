/*
 * Holds a timeline owner's header data: name, birthday, location, profile textures, and the icons
 * for the profile and friend links. The timeline id can be set only through the constructor and
 * may be null.
 */
using LANNEZO.Core;

public class StorySnsTimelineDto
{
    public string Name { get; set; }
    public string Birthday { get; set; }
    public string Location { get; set; }
    public IVFTexture Profile { get; set; }
    public IVFTexture ProfileThumbnail { get; set; }
    public IVFSprite ProfileLinkIcon { get; set; }
    public IVFSprite FriendLinkIcon { get; set; }
    public int? TimelineId { get; private set; }

    public StorySnsTimelineDto(int? timelineId)
    {
        TimelineId = timelineId;
    }
}
