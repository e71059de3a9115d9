/*
 * Carries what one gained-file result shows: thumbnail, rarity, title and condition, the ungained
 * count, and level values with a level-up flag and background.
 */
using LANNEZO.Core;
using UnityEngine;

public class OtokoFileGainDto
{
	public OtokoFileGainDto(){
	}

	public IVFTexture Thumbnail { get; set; }
	public int Rarity { get; set; }
	public IVFMessage FileTitle { get; set; }
	public string GetCondition { get; set; }
	public int UnGainCount { get; set; }
	public bool ShowZukanLevelUpFlag { get; set; }
	public int CurrentLevel { get; set; }
	public int PreviousLevel { get; set; }
	public IVFTexture ZukanLevelUpBackground { get; set; }
}
