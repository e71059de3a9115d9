
/// <summary>
/// Six banner kinds, one per placement and platform, each pinned to an explicit, non-sequential
/// integer.
/// </summary>
public enum BannerType
{
    PopupIOS = 969,
    PopupAndroid = 973,
    FooterIOS = 971,
    FooterAndroid = 975,
    MypageIOS = 972,
    MypageAndroid = 976
}
