/// <summary>
/// Plain holder for Facebook login state and profile fields. The age range is kept as strings and
/// Gender as an integer, so readers must convert.
/// </summary>
public class FacebookSession
{
    #region プロパティ
    /// <summary>
    /// FacebookId
    /// </summary>
    public string FacebookId { get; set; }
    /// <summary>
    /// ログイン状態(1：ログイン中、9：ログアウト中)
    /// </summary>
    public int LoginState { get; set; }
    #endregion

    #region パーミッション
    /// <summary>
    /// メールアドレス
    /// </summary>
    public string Email { get; set; }
    /// <summary>
    /// 氏名
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 名前
    /// </summary>
    public string FirstName { get; set; }
    /// <summary>
    /// 苗字
    /// </summary>
    public string LastName { get; set; }
    /// <summary>
    /// 最大年齢
    /// </summary>
    public string MaxAge { get; set; }
    /// <summary>
    /// 最小年齢
    /// </summary>
    public string MinAge { get; set; }
    /// <summary>
    /// プロフィールURL
    /// </summary>
    public string Link { get; set; }
    /// <summary>
    /// 性別
    /// </summary>
    public int Gender { get; set; }
    /// <summary>
    /// ロケール
    /// </summary>
    public string Locale { get; set; }
    /// <summary>
    /// 画像
    /// </summary>
    public string Picture { get; set; }
    /// <summary>
    /// タイムゾーン
    /// </summary>
    public string Timezone { get; set; }
    /// <summary>
    /// 更新日時
    /// </summary>
    public string UpdatedTime { get; set; }
    #endregion
}
