/// <summary>
/// Transfer registration data: new password, new mail address and a status code.
/// </summary>
public class TransferRegistDto
{
    //新しいパスワード
    public string NewPassword { get; set; }
    //新しいメールアドレス
    public string NewMailAddress { get; set; }
    //ステータス（0:通常、1:成功、2:サーバーエラー、3:タイムアウトエラー、55:アプリエラー）
    public int TransferRegistStatus { get; set; }
}
