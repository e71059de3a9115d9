/*
 * Plain property holders for story selection data, with no logic. The question and choice text are
 * IVFMessage values, while the Swf and Se names stay strings. The evidence DTOs hold only integer
 * ids, and the evidence choice adds Score and SortNumber.
 */
using LANNEZO.Core;

public class StorySelectionDto
{
    public IVFMessage Question
    {
        get;
        set;
    }

    /// <summary>
    /// BgFileName holds an IVFTexture rather than a name string, unlike SwfFileName below it.
    /// </summary>
    public IVFTexture BgFileName
    {
        get;
        set;
    }
    public string SwfFileName
    {
        get;
        set;
    }
}

public class StorySelectionChoiceDto
{
    public int StorySelectionChoiceId
    {
        get;
        set;
    }

    public int StorySelectionId
    {
        get;
        set;
    }

    public IVFMessage ChoiceText
    {
        get;
        set;
    }
    public string SwfFileName
    {
        get;
        set;
    }
    public string SeFileName
    {
        get;
        set;
    }
}

public class StorySelectionEvidenceDto
{
    public int SelectionEvidenceId
    {
        get;
        set;
    }

    public int StoryId
    {
        get;
        set;
    }
}

public class StorySelectionEvidenceChoiceDto
{
    public int SelectionEvidenceChoiceId
    {
        get;
        set;
    }

    public int SelectionEvidenceId
    {
        get;
        set;
    }

    public int EvidenceId
    {
        get;
        set;
    }

    public int Score
    {
        get;
        set;
    }

    public int SortNumber
    {
        get;
        set;
    }
}
