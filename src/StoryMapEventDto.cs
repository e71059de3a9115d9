/*
 * Describes one story map event: its id, whether it is open, and its thumbnail file name.
 */
using System;
using UnityEngine;

public class StoryMapEventDto
{
    public StoryMapEventDto() { }
    public int EventId { get; set; }
    public Boolean IsOpen { get; set; }
    public string ThumbNailFileName { get; set; }
}
