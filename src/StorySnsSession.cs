/*
 * Keeps the SNS screen history as a stack held in a list, with the last entry as the current
 * screen. CurrentSceneDto reads the top entry, or null when the list is empty; assigning to it
 * ignores the value and clears the whole history if any exists. AddSceneHistory pushes an entry,
 * RemoveSceneHistory pops one, and InitSceneHistory trims back to the first entry.
 */
using System.Collections.Generic;
using LANNEZO.Core;

public class StorySnsSession
{
    /// <summary>
    /// When true, the scene leaves out the footer and close button and calls the evidence bar
    /// helper instead.
    /// </summary>
    public bool IsSearch { get; set; }

    /// <summary>
    /// Set once the splash is destroyed; while false, the scene adds the splash panel.
    /// </summary>
    public bool IsInit { get; set; }
    
    public StorySnsSceneDto CurrentSceneDto
    {
        get
        {
            if (CurrentDtoIndex == null)
            {
                return null;
            }

            return HistorySceneDtoList[(int)CurrentDtoIndex];
        }
        set
        {
            if (CurrentDtoIndex == null)
            {
                return;
            }

            HistorySceneDtoList.Clear();
        }
    }

    public IVFScene BackScene { get; set; }


    private IList<StorySnsSceneDto> HistorySceneDtoList = new List<StorySnsSceneDto>();

    /// <summary>
    /// Index of the last entry, or null for an empty list. For example, with 3 entries it is 2.
    /// </summary>
    private int? CurrentDtoIndex
    {
        get
        {
            if (HistorySceneDtoList.Count == 0)
            {
                return null;
            }

            return HistorySceneDtoList.Count - 1;
        }
    }

    public void AddSceneHistory(StorySnsSceneDto dto)
    {
        // Null entries are ignored, so the list never holds null.
        if (dto == null)
        {
            return;
        }

        HistorySceneDtoList.Add(dto);
    }

    public void RemoveSceneHistory()
    {
        if (CurrentDtoIndex == null)
        {
            return;
        }

        HistorySceneDtoList.RemoveAt((int)CurrentDtoIndex);
    }

    public void InitSceneHistory()
    {
        // With zero or one entry there is nothing to trim.
        if (HistorySceneDtoList.Count <= 1)
        {
            return;
        }

        // Repeatedly removing index 1 keeps entry 0. For example, 4 entries take three removals,
        // stopping once the last index is 0.
        while (CurrentDtoIndex != 0)
        {
            HistorySceneDtoList.RemoveAt(1);
        }
    }

    public void ClearSceneHistory()
    {
        HistorySceneDtoList.Clear();
    }
}
