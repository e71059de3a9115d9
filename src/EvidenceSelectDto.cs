/*
 * Carries only the title message for an evidence selection view.
 */
using LANNEZO.Core;

public class EvidenceSelectDto
{
    public IVFMessage Title { get; set; }
}
