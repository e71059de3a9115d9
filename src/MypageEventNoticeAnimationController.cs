using System.Collections;
using UnityEngine;

/// <summary>
/// Slides the event notice balloon in beside the event button.
/// </summary>
public class MypageEventNoticeAnimationController : MonoBehaviour
{
    private const float BalloonX = -190f;

    public GameObject Balloon { get; set; }

    public void PlayStart()
    {
        StartCoroutine(PlayStartCoroutine());
    }

    private IEnumerator PlayStartCoroutine()
    {
        yield return new WaitForSeconds(0.3f);
        Balloon.transform.localPosition = new Vector3(BalloonX, Balloon.transform.localPosition.y, 0);
    }
}
