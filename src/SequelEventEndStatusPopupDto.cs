/// <summary>
/// 続編終了ステータスポップアップ用 dto
/// </summary>
public class SequelEventEndStatusPopupDto {
    /// <summary>
    /// A null IconFileName means no clear lamp is drawn.
    /// </summary>
    public SequelEventEndStatusPopupDto() {
    }
    // キャラ名ファイル名
    public string CharacterNameFileName { get; set; }
    
    // クリアランプファイル名
    public string IconFileName { get; set; }
}
