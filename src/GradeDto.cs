/// <summary>
/// One grade row: its message, its vote count and an IsMyGrade flag.
/// </summary>
public class GradeDto {
	public GradeDto() {
	}

	public LANNEZO.Core.IVFMessage Grade { get; set; }

	public int VoteCount { get; set; }

	public bool IsMyGrade { get; set; }
}
