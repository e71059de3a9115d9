/*
 * Carries the cleared episode's name and the three textures the round-request scene draws.
 */
using LANNEZO.Core;

/// <summary>
/// EventRoundRequestDto
/// </summary>
public class EventRoundRequestDto
{
    public string ClearedEpisodeName { get; set; }

    public IVFTexture BackgroundImage { get; set; }
    public IVFTexture BodyImage { get; set; }
    public IVFTexture BackToCharactorSelectionButton { get; set; }
}
