/// <summary>
/// Plain holder for an event ID and two file names.
/// </summary>
public class EventFileNameDto
{
    public int EventId { get; set; }
    public string FileName { get; set; }
    public string DelSqlFileName { get; set; }
    public EventFileNameDto() { }
}
