using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Plays the doubt part clear effect on the story map, in full or short, and then sends the end
/// event to the prefab's VFAnimationController.
/// </summary>
public class DoubtMapClearAnimationController : MonoBehaviour
{
    private const float NormalTime = 3f;
    private const float ShortTime = 1f;

    public void SetPanelDepth(int depth)
    {
        GetComponent<UIPanel>().depth = depth;
    }

    public void PlayNormal()
    {
        StartCoroutine(PlayCoroutine(NormalTime));
    }

    public void PlayShort()
    {
        StartCoroutine(PlayCoroutine(ShortTime));
    }

    private IEnumerator PlayCoroutine(float time)
    {
        yield return new WaitForSeconds(time);
        GetComponentInChildren<VFAnimationController>().SendMessage(VFAnimationController.EndEventFunctionName);
    }
}
