/*
 * Holds one ranking border entry: its id, text, sort order, scroll position and selectability.
 */
using LANNEZO.Core;

public class EventRankingBorderDto
{
    public int BorderId { get; set; }
    public IVFMessage BorderBody { get; set; }
    public int SortNumber { get; set; }
    public BorderPositionType ScrollPosition { get; set; }
    public bool IsSelectable { get; set; }
}
