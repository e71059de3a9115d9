/// <summary>
/// Five epilogue endings numbered 1 to 5, so zero has no member.
/// </summary>
public enum EpilogueType
{
    TrueEnd = 1,
    SecretEnd = 2,
    LoveEnd = 3,
    DameoEnd = 4,
    BadEnd = 5
}
