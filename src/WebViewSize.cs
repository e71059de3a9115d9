/// <summary>
/// Three web view size presets numbered 0 to 2, with Large first.
/// </summary>
public enum WebViewSize
{
    Large = 0,
    Tall = 1,
    News = 2
}
