/*
 * Describes one border option, with its display text, sort order and scroll position.
 */
using LANNEZO.Core;

public class MatchingBorderDto
{
	public int BorderId{ get; set; }

	public IVFMessage BorderBody{ get; set; }

	public int SortNumber{ get; set; }

	public BorderPositionType ScrollPosition{ get; set; }

	public bool IsSelectable{ get; set; }
}
