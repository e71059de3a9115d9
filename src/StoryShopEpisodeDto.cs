/*
 * One episode in a story shop list, with its type, name, open flag and summary index.
 */
using LANNEZO.Core;

public class StoryShopEpisodeDto
{
    public int EpisodeId { get; set; }
    public int EpisodeTypeId { get; set; }
    public string Name { get; set; }
    public bool EpisodeOpenFlag { get; set; }
    public int SummaryIndex { get; set; }
}
