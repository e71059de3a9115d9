/*
 * Holds one love episode's ids, purchase state, price, name, header and button textures, and its
 * chapters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoryMapLoveEpisodeDto
{
	public StoryMapLoveEpisodeDto() {}

    public int EpisodeId { get; set; }
    public int EpisodeTypeId { get; set; }
    public int EpisodeRateId { get; set; }
    public Boolean PurchaseFlag { get; set; }
    public string Name { get; set; }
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
    /// <summary>
    /// Chapters of this episode; not initialised here, so it is null until a caller sets it.
    /// </summary>
    public IList<StoryMapLoveChapterDto> ChapterDtoList { get; set; }
}
