/*
 * Describes one character option, including the nameplate texture its popup button shows.
 */
using LANNEZO.Core;

public class MatchingCharaDto
{
	public int CharaId{ get; set; }

	public IVFMessage CharaName{ get; set; }

	public IVFTexture CharaNameplate{ get; set; }

	public int SortNumber{ get; set; }

	public bool IsSelectable{ get; set; }
}
