/*
 * Holds one love episode's purchase data, price, and button and image textures, together with a
 * single story in StoryDto.
 */
using System;
using UnityEngine;

public class StoryMapLoveSummaryDto
{
	public StoryMapLoveSummaryDto() {}

    public int EpisodeId { get; set; }
    public int EpisodeTypeId { get; set; }
    public int EpisodeRateId { get; set; }
    /// <summary>
    /// PurchaseFlag is a plain bool set directly, unlike the int flags converted in
    /// StoryMapLoveDto.
    /// </summary>
    public Boolean PurchaseFlag { get; set; }
    public int Price { get; set; }
    public DlTexture HeaderFileName { get; set; }
    public DlTexture ImageFileName { get; set; }
    public DlTexture FreeReadButtonFileName { get; set; }
    public DlTexture PayButtonFileName { get; set; }
    public DlTexture EpisodeDetailButtonFileName { get; set; }
    public DlTexture NameIconFileName { get; set; }
    public DlTexture ChapterLinkButtonFileName { get; set; }
    public DlTexture AlbumLinkButtonFileName { get; set; }
    public DlTexture OutlineLinkButtonFileName { get; set; }
    public StoryMapStoryDto StoryDto { get; set; }
}
