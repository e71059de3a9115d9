/*
 * Resource in the persistent download directory, carrying the episode id given at construction.
 */
using LANNEZO.Core;

public class DeleteResource : VFResource
{
    public int EpisodeId { get; private set; }

    public DeleteResource(string name, int episodeId) : base(name, VFDownloadDirectory.Persistent)
    {
        EpisodeId = episodeId;
    }
}
