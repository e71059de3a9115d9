/*
 * Carries a single evidence id as mutable session state.
 */
using LANNEZO.Core;

public class EvidenceBoxSession
{
    public int EvidenceId { get; set; }
}
