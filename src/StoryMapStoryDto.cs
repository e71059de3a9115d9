/*
 * Holds one story's ids, name, script file names and whether a ticket is needed, filled from raw
 * values by its constructor.
 */
using System;
using UnityEngine;

public class StoryMapStoryDto
{
	/// <summary>
	/// Copies each argument into its matching property in order; the eight script file names are
	/// stored exactly as given, with no extension added and null or empty values kept.
	/// </summary>
	public StoryMapStoryDto (	int m_story_id,
								int m_chapter_id,
								int	m_story_type_id,	
								string name,
                                string story_scenario_script_file_name,
                                string story_sns_script_file_name,
                                string story_chat_script_file_name,
                                string story_evidence_script_file_name,
                                string story_memo_script_file_name,
                                string story_seek_script_file_name,
                                string story_selection_chara_script_file_name,
                                string story_selection_script_file_name,
                                int ticket_need_flag)
    {
        this.StoryId = m_story_id;
        this.ChapterId = m_chapter_id;
        this.StoryTypeId = m_story_type_id;
        this.StoryName = name;
        this.StoryScenarioScriptFileName = story_scenario_script_file_name;
        this.StorySnsScriptFileName = story_sns_script_file_name;
        this.StoryChatScriptFileName = story_chat_script_file_name;
        this.StoryEvidenceScriptFileName = story_evidence_script_file_name;
        this.StoryMemoScriptFileName = story_memo_script_file_name;
        // The seek script file name is stored in StorySeekName.
        this.StorySeekName = story_seek_script_file_name;
        this.StorySelectionCharaScriptFileName = story_selection_chara_script_file_name;
        this.StorySelectionScriptFileName = story_selection_script_file_name;
        // Non-zero means a ticket is required: 0 gives false, and 1 or any other value gives true.
        this.TicketNeedFlag = ticket_need_flag == 0 ? false : true;
	}

    /// <summary>
    /// Every property has a public setter, so values set by the constructor can be changed later.
    /// </summary>
    public int StoryId { get; set; }
    public int ChapterId { get; set; }
    public int StoryTypeId { get; set; }
    public string StoryName { get; set; }
    public string StoryScenarioScriptFileName { get; set; }
    public string StorySnsScriptFileName { get; set; }
    public string StoryChatScriptFileName { get; set; }
    public string StoryEvidenceScriptFileName { get; set; }
    public string StoryMemoScriptFileName { get; set; }
    public string StorySeekName { get; set; }
    public string StorySelectionCharaScriptFileName { get; set; }
    public string StorySelectionScriptFileName { get; set; }
    public Boolean TicketNeedFlag { get; set; }
}
