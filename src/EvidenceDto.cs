/*
 * Describes one evidence item: its id, name, caption, hint, sort number and selection flag, plus
 * textures ranging from bar and small icons to a large icon, an image and an expanded image.
 */
using LANNEZO.Core;

public class EvidenceDto
{
    /// <summary>エビデンスID</summary>
    public int EvidenceId { get; set; }

    public string Name { get; set; }

    public IVFTexture EvidenceBarIcon { get; set; }

    public IVFTexture DefaultSmallIcon { get; set; }

    public IVFTexture SmallIcon { get; set; }

    public IVFTexture LargeIcon { get; set; }

    public IVFTexture Image { get; set; }

    public IVFTexture ExpandImage { get; set; }

    public string Caption { get; set; }

    public bool Select { get; set; }

    public IVFMessage Hint { get; set; }

    public int SortNumber { get; set; }
}
