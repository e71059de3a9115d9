/// <summary>
/// Holds the display selections and tab type as plain integers, without any checks.
/// </summary>
public class MatchingSession {
	public int DisplayBorderId { get; set; }
	public int DisplayCharaId { get; set; }
	public int DisplayJudgeId { get; set; }
	public int DisplayGradeCharaId { get; set; }
	public int TabType { get; set; }
}
