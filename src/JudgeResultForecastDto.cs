/*
 * Holds one forecast entry: a character ID, its plan and a name image.
 */
using LANNEZO.Core;

public class JudgeResultForecastDto
{
    public int CharaId { get; set; }
    public PlanType Plan { get; set; }
    public IVFTexture NameImage { get; set; }
}
