/*
 * Sets the comment and profile labels, then fades every child UIWidget together by writing the
 * same alpha to each one once per frame. PlayStart and PlayEnd each start a separate coroutine,
 * and neither one stops the other.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A judge's comment over the story: PlayStart fades it in with its text, PlayEnd fades it out.
/// </summary>
public class JudgeStoryCommentAnimationController : MonoBehaviour
{
    private const float FadeInTime = 0.3f;
    private const float FadeOutTime = 1f;

    public string CommentText { get; set; }
    public string ProfileText { get; set; }
    public float Scale { get; set; }

    public void PlayStart()
    {
        transform.Find("Comment").GetComponent<UILabel>().text = CommentText;
        transform.Find("Profile").GetComponent<UILabel>().text = ProfileText;
        StartCoroutine(Fade(0f, 1f, FadeInTime));
    }

    public void PlayEnd()
    {
        StartCoroutine(Fade(1f, 0f, FadeOutTime));
    }

    private IEnumerator Fade(float from, float to, float time)
    {
        // Example: a 0.3 second fade-in at 0.1 second frames sets alpha to 0, 0.33 and 0.67. Then
        // elapsed reaches or passes time, and the SetAlpha after the loop lands exactly on the
        // target.
        for (float elapsed = 0f; elapsed < time; elapsed += Time.deltaTime)
        {
            SetAlpha(Mathf.Lerp(from, to, elapsed / time));
            yield return null;
        }
        SetAlpha(to);
    }

    private void SetAlpha(float alpha)
    {
        foreach (var widget in GetComponentsInChildren<UIWidget>())
        {
            widget.alpha = alpha;
        }
    }
}
