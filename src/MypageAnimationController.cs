using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Slides the my page's menu base and heroine pattern panels in from off screen, then sends the
/// end event to the prefab's VFAnimationController.
/// </summary>
public class MypageAnimationController : MonoBehaviour
{
    private const float SlideTime = 0.5f;

    public GameObject BasePanel { get; set; }
    public GameObject PatternPanel { get; set; }

    public void PlaySlide()
    {
        StartCoroutine(PlaySlideCoroutine());
    }

    private IEnumerator PlaySlideCoroutine()
    {
        yield return new WaitForSeconds(SlideTime);
        BasePanel.transform.localPosition = Vector3.zero;
        // The third part's page has no pattern panel.
        if (PatternPanel != null)
        {
            PatternPanel.transform.localPosition = Vector3.zero;
        }
        GetComponentInChildren<VFAnimationController>().SendMessage(VFAnimationController.EndEventFunctionName);
    }
}
