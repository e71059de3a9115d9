
/// <summary>
/// AppLogo表示用のsession
/// 使用先 LogoScene.cs
/// </summary>
public class LogoSession
{
    /// <summary>
    /// BgImageType starts at 0, and LogoScene treats 0 as its first logo.
    /// </summary>
    public LogoSession()
    {
    }

    /// <summary>
    /// Skip指定時間
    /// </summary>
    public int WaitTime { get; set; }

    /// <summary>
    /// 表示イメージ名
    /// </summary>
    public string BgImageName { get; set; }

    /// <summary>
    /// 表示イメージの種類
    /// </summary>
    public int BgImageType { get; set; }
}
