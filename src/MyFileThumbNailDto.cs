/// <summary>
/// Carries one my file's id, title and thumbnail file name.
/// </summary>
public class MyFileThumbNailDto
{
    //マイファイルサムネイルDTO
    public MyFileThumbNailDto() { }
    public int OtokoFileId { get; set; }
    public string FileTitle { get; set; }
    public string ThumbNailFileName { get; set; }
}
