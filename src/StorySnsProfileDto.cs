/*
 * Holds one profile entry's category name, icon, body text and effect set id.
 */
using LANNEZO.Core;

public class StorySnsProfileDto
{
    public string CategoryName { get; set; }
    public IVFTexture Icon { get; set; }
    public string Body { get; set; }
    public int EffectSetId { get; set; }
}
