/*
 * Holds one love-part chapter: its ids, name, status code, opening story id, and the normal,
 * unreleased and clear icon textures.
 */
using UnityEngine;

public class StoryMapLoveChapterDto
{
	public StoryMapLoveChapterDto() {}

    public int ChapterId { get; set; }
    public int Episodeid { get; set; }
    public int ChapterTypeId { get; set; }
    public string Name { get; set; }
    public int ChapterStatus { get; set; }
    public int OpeningStoryId { get; set; }
    public DlTexture IconFileName { get; set; }
    public DlTexture UnreleasedIconFileName { get; set; }
    public DlTexture ClearIconFileName { get; set; }
}
