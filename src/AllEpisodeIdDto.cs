/*
 * Carries two lists of episode IDs, main and event, in one object.
 */
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// すべてのエピソードIDを保持するDto
/// </summary>
public class AllEpisodeIdDto
{
    public List<int> MainEpisodeIdList { get; set; }
    public List<int> EventEpisodeIdList { get; set; }
}
