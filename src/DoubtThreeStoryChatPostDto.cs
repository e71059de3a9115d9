/// <summary>
/// Plain data holder for one chat post; it has no behaviour, and the view code fills in and reads
/// every field.
/// </summary>
public class DoubtThreeStoryChatPostDto
{
	public DoubtThreeStoryChatPostDto() {

	}
	public float WaitTime { get; set; }

	public string	Friend { get; set; }

	public LANNEZO.Core.IVFTexture Icon { get; set; }

    public LANNEZO.Core.IVFMessage Text { get; set; }

	public LANNEZO.Core.IVFTexture Thumbnail  { get; set; }
	public LANNEZO.Core.IVFTexture Stamp  { get; set; }

	public float ReadTime { get; set; }

	public string PostDate {get; set; }

	public string PostTime { get; set; }

	public LANNEZO.Core.VFPosition LocalPos { get; set; }

	public int Height { get; set; }
	public float StartPositionY { get; set; }
    public bool IsRead { get; set; }

    public bool IsDateDisplay { get; set; }

    public int EffectSetId { get; set; }

    public LANNEZO.Core.IVFTexture Image { get; set; }
    /// <summary>
    /// Read marks run from 0 up to MaxReadMarkCount, with NowReadMarkCount giving how many are
    /// shown now.
    /// </summary>
    public int MaxReadMarkCount { get; set; }
    public int NowReadMarkCount { get; set; }
}
