/// <summary>
/// Carries one save slot's data from SaveSlotDao to the save slot popup. The popup reads SeasonId
/// to pick the row, StoryName for the label, PurchaseFlag to decide whether a LovePart start button
/// appears, and StoryId and SequelEventId when a story starts. The other properties, such as the
/// script file names and ticket flag, are not read by the popup.
/// </summary>
public class SaveSlotDto {
    public SaveSlotDto() {
    }

    public SeasonId SeasonId {
        get;
        set;
    }

    public int EpisodeTypeId {
        get;
        set;
    }

    public int EpisodeId {
        get;
        set;
    }

    public int ChapterId {
        get;
        set;
    }

    public int StoryId {
        get;
        set;
    }

    public string StoryName {
        get;
        set;
    }

    public int StoryTypeId {
        get;
        set;
    }

    public string StoryTypeName {
        get;
        set;
    }

    public string StoryScenarioScriptFileName {
        get;
        set;
    }

    public string StorySnsScriptFileName {
        get;
        set;
    }

    public string StoryChatScriptFileName {
        get;
        set;
    }

    public string StoryEvidenceScriptFileName {
        get;
        set;
    }

    public string StoryMemoScriptFileName {
        get;
        set;
    }

    public string StorySeekScriptFileName {
        get;
        set;
    }

    public string StorySelectionCharaScriptFileName {
        get;
        set;
    }

    public string StorySelectionScriptFileName {
        get;
        set;
    }

    public bool TicketNeedFlag {
        get;
        set;
    }

    public bool PurchaseFlag {
        get;
        set;
    }

    public int SequelEventId {
        get;
        set;
    }
}
