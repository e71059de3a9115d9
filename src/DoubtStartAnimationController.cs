using System.Collections;
using UnityEngine;

/// <summary>
/// Slides the two curtain bars of the doubt start in from both sides, holds them and slides them
/// out again.
/// </summary>
public class DoubtStartAnimationController : MonoBehaviour
{
    public GameObject ObjectUp { get; set; }
    public GameObject ObjectLow { get; set; }

    /// <summary>
    /// ObjectUp and ObjectLow must be assigned first. They start 800 to the right and to the left.
    /// </summary>
    public void PlayStart()
    {
        StartCoroutine(PlayStartCoroutine());
    }

    private IEnumerator PlayStartCoroutine()
    {
        yield return new WaitForSeconds(0.3f);
        ObjectUp.transform.localPosition = Vector3.zero;
        ObjectLow.transform.localPosition = Vector3.zero;
        // The bars leave on the side opposite to the one they came from, before the heroine box
        // shows at 5 s.
        yield return new WaitForSeconds(4f);
        ObjectUp.transform.localPosition = new Vector3(-800, 0, 0);
        ObjectLow.transform.localPosition = new Vector3(800, 0, 0);
    }
}
