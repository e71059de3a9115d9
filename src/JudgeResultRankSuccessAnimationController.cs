/*
 * Fills the reward thumbnail and rarity label from the properties, then after a fixed delay moves
 * the Next button into view. The properties must be set before PlayAnimation is called, because
 * they are read once at its start.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows the reward of a right forecast, then brings the OK button in.
/// </summary>
public class JudgeResultRankSuccessAnimationController : MonoBehaviour
{
    private const float ButtonDelay = 1.5f;

    public int ZukanRarity { get; set; }
    public Texture2D ZukanThumbTexture { get; set; }
    public GameObject NextButton { get; set; }

    public void PlayAnimation()
    {
        transform.Find("ZukanThumb").GetComponent<UITexture>().mainTexture = ZukanThumbTexture;
        transform.Find("ZukanRarity").GetComponent<UILabel>().text = ZukanRarity.ToString();
        StartCoroutine(PlayAnimationCoroutine());
    }

    private IEnumerator PlayAnimationCoroutine()
    {
        // NextButton is only read after the 1.5 second wait, so it may still be assigned during
        // the wait; if it is null when the wait ends, this line throws.
        yield return new WaitForSeconds(ButtonDelay);
        NextButton.transform.localPosition = new Vector3(0, -300, 0);
    }
}
