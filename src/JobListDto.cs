/// <summary>
/// Data holder for one job list entry: its id, name and whether it is selected.
/// </summary>
public class JobListDto
{
	public int JobId { get; set; }

	public string JobName { get; set; }

	public bool IsSelect { get; set; }
}
