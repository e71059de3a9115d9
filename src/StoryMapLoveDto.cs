/*
 * Holds one love-part episode with its release flag and its released and unreleased textures,
 * normalising raw constructor values.
 */
using System;
using System.Linq;
using UnityEngine;

public class StoryMapLoveDto
{
	public StoryMapLoveDto (int m_episode_id,
                            int m_episode_type_id,
                            string name,
                            string caption,
                            string released_file_name,
                            string unreleased_file_name,
                            int episode_release_flag)
    {
        this.EpisodeId = m_episode_id;
        this.EpisodeTypeId = m_episode_type_id;
        this.EpisodeName = name;
        this.Caption = caption;
        // Any non-zero value counts as released, e.g. 0 gives false and 2 gives true.
        this.ReleaseFlag = episode_release_flag == 0 ? false : true;

        // Null or empty names leave the texture null; otherwise .png is appended unless the name
        // already contains it anywhere, so "icon" becomes "icon.png" while "icon.png" stays as is.
        if (!string.IsNullOrEmpty(released_file_name))
        {
            this.ReleasedFileName = new DlTexture(released_file_name.Contains(".png") ? released_file_name : released_file_name + ".png");
        }

        if (!string.IsNullOrEmpty(unreleased_file_name))
        {
            this.UnreleasedFileName = new DlTexture(unreleased_file_name.Contains(".png") ? unreleased_file_name : unreleased_file_name + ".png");
        }
    }

    public int EpisodeId { get; set; }
    public int EpisodeTypeId { get; set; }
    public string EpisodeName { get; set; }
    public string Caption { get; set; }
    public Boolean ReleaseFlag { get; set; }
    public DlTexture UnreleasedFileName { get; set; }
    public DlTexture ReleasedFileName { get; set; }
}
