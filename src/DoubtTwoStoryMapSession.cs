/*
 * Mutable story map state shared between screens: the selected tab, a season override, loaded tab
 * data and display flags.
 */
using System.Collections.Generic;

public class DoubtTwoStoryMapSession
{
    public StoryMapTab Tab { get; set; }

    /// <summary>
    /// When set, the scene's DAO uses it instead of the story season and then clears it.
    /// </summary>
    public SeasonId? SeasonId { get; set; }

    public int? EpisodeId { get; set; }

    public StoryMapCommonDto CommonDto { get; set; }

    public IList<StoryMapDoubtDto> DoubtDtoList { get; set; }

    public int PurchaseEpilogueSetRateId { get; set; }

    public bool IsDisplayEndPopup { get; set; }

    public bool IsClearAnimationPlayed { get; set; }

    public string RoundPlayWarningMessage { get; set; }

    public int EpisodeTypeId { get; set; }

    public StoryMapEventTabDto EventTab { get; set; }
}
