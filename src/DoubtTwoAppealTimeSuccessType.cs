/// <summary>
/// Values of SessionManager.DoubtTwoAppealTime.SuccessType, which is kept as a plain int.
/// </summary>
public static class DoubtTwoAppealTimeSuccessType
{
    public const int GOOD = (int)DoubtTwoAppealTimeHelper.SuccessType.Good;
}
