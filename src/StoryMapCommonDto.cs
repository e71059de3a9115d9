/*
 * Carries four flags marking new info on the doubt, love, event and recommend parts.
 */
using UnityEngine;

public class StoryMapCommonDto
{
    public StoryMapCommonDto() { }
    public bool HasDoubtPartNewInfo { get; set; }
    public bool HasLovePartNewInfo { get; set; }
    public bool HasEventNewInfo { get; set; }
    public bool HasRecommendNewInfo { get; set; }
}
