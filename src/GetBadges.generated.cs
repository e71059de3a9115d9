
/// <summary>
/// Two badge kinds, pinned to the explicit integer values 1 and 2.
/// </summary>
public enum BadgeType
{
    Onetime = 1,
    Alltimes = 2
}
