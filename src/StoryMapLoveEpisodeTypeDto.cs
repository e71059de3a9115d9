/*
 * Holds one love-part episode type with its release state, textures and episodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StoryMapLoveEpisodeTypeDto
{
	public StoryMapLoveEpisodeTypeDto() {}

    public int EpisodeId { get; set; }
    public int EpisodeTypeId { get; set; }
    public string EpisodeName { get; set; }
    public Boolean ReleaseFlag { get; set; }
    public DlTexture UnreleasedFileName { get; set; }
    public DlTexture ReleasedFileName { get; set; }

    public IList<StoryMapLoveEpisodeDto> EpisodeDtoList { get; set; }
    /// <summary>
    /// Created with the object, so DlTextureImageList is non-null unless this public field is
    /// reassigned; the property returns this same dictionary.
    /// </summary>
    public IDictionary<int, IList> _DlTextureImageList = new Dictionary<int, IList>();
    public IDictionary<int, IList> DlTextureImageList { get { return _DlTextureImageList; } }

}
