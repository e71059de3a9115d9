/*
 * One ending row: story to start, name, images, and whether it is selectable or cleared.
 */
using UnityEngine;
using LANNEZO.Core;

public class EndDto
{
    
	public int StoryId { get; set; }
    public string EndName { get; set; }
    public IVFTexture ButtonImage { get; set; }
    public IVFTexture EndExplainImage { get; set; }
    public bool IsRelease { get; set; }
    public bool IsClear { get; set; }
	
}
