/// <summary>
/// Carries one character's id, icon, name, grade message and best-match flag for display.
/// </summary>
public class GetGradeDto
{
    public int					CharaId		{ get; set; }
    public LANNEZO.Core.IVFTexture	CharaIcon	{ get; set; }
    public string				CharaName	{ get; set; }
    public LANNEZO.Core.IVFMessage	Grade		{ get; set; }
    public bool					IsBestMatch	{ get; set; }
}
