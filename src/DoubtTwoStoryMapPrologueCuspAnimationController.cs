using System.Collections;
using UnityEngine;

/// <summary>
/// The hint shown on the prologue of the second part's story map. PlayBackwards plays it out;
/// IsAnimationPlaying stays true until that has ended.
/// </summary>
public class DoubtTwoStoryMapPrologueCuspAnimationController : MonoBehaviour
{
    private const float BackwardTime = 0.5f;

    public bool IsAnimationPlaying { get; private set; }

    public void PlayBackwards()
    {
        // Set at once, so a check in the same frame already sees the play.
        IsAnimationPlaying = true;
        StartCoroutine(PlayBackwardsCoroutine());
    }

    private IEnumerator PlayBackwardsCoroutine()
    {
        yield return new WaitForSeconds(BackwardTime);
        IsAnimationPlaying = false;
    }
}
