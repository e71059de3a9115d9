/// <summary>
/// Facebook transfer result: new data ID, Facebook and item transfer counts, and a status code.
/// </summary>
public class TransferFbDto
{
    //引き継いだデータID
    public string NewDlapUid { get; set; }
    //引き継いだデータ回数（FB）
    public int TransferFbCount { get; set; }
    //引き継いだデータ回数（個数）
    public int TransferCount { get; set; }
    //ステータス（0:通常、1:成功、2:サーバーエラー、3:タイムアウトエラー、55:アプリエラー）
    public int TransferFbStatus { get; set; }
}
