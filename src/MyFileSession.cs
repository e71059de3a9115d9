/// <summary>
/// Session holder for the current my-file DTO and the update-request flag.
/// </summary>
public class MyFileSession
{
    //マイファイル
    //フルリロードしない限りはRankingControllerからのみ取引されるクラス
    public MyFileSession() { }
    public MyFileThumbNailDto CurrentMyFileThumbNailDto { get; set; }
    public bool isUpdateRequest { get; set; }
}
