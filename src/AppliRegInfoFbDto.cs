/// <summary>
/// Carries a status code and a new first and last name.
/// </summary>
public class AppliRegInfoFbDto
{
    public int FbStatusCode { get; set; }
    public string NewFirstName { get; set; }
    public string NewLastName { get; set; }
}
