using UnityEngine;

/// <summary>
/// The appeal time result of the second part; Good and Excellent have prefabs of their own.
/// </summary>
public class DoubtTwoAppealTimeResultAnimationController : AppealTimeResultAnimationController
{
    public void PlayResultGood(GameObject character, GameObject letter)
    {
        PlayResult(character, letter);
    }

    public void PlayResultExcellent(GameObject character, GameObject letter)
    {
        PlayResult(character, letter);
    }
}
