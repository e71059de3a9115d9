/// <summary>
/// Four plans, A to D, valued 1 to 4, so zero is unnamed.
/// </summary>
public enum PlanType
{
    A = 1,
    B = 2,
    C = 3,
    D = 4
}
