using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the achievement screen: the cut-in brings the frame and the scores in, the result brings
/// the rank and the buttons in. Each object is moved into the prefab's child of the same name.
/// </summary>
public class AchievementAnimationController : MonoBehaviour
{
    public GameObject PopupBase { get; set; }
    public GameObject DoubtNumber { get; set; }
    public GameObject DoubtMiss { get; set; }
    public GameObject DoubtMilume { get; set; }
    public GameObject EarlyBonusMilume { get; set; }
    public GameObject AppliBonusMilume { get; set; }
    public GameObject Rank { get; set; }
    public GameObject Pattern { get; set; }
    public GameObject EndDetailButton { get; set; }
    public GameObject EndSelectButton { get; set; }

    /// <summary>
    /// Called when the cut-in has ended.
    /// </summary>
    public Action CutinCallback { get; set; }

    /// <summary>
    /// Called when the buttons have come in.
    /// </summary>
    public Action Tutorial { get; set; }

    public void PlayAchievementStart()
    {
        StartCoroutine(PlayAchievementStartCoroutine());
    }

    public void PlayAchievementResult()
    {
        StartCoroutine(PlayAchievementResultCoroutine());
    }

    private IEnumerator PlayAchievementStartCoroutine()
    {
        yield return new WaitForSeconds(1f);
        Put(PopupBase, "PopupBase");
        Put(DoubtNumber, "DoubtNumber");
        Put(DoubtMiss, "DoubtMiss");
        Put(DoubtMilume, "DoubtMilume");
        Put(EarlyBonusMilume, "EarlyBonusMilume");
        Put(AppliBonusMilume, "AppliBonusMilume");
        yield return new WaitForSeconds(0.5f);
        if (CutinCallback != null)
        {
            CutinCallback();
        }
    }

    private IEnumerator PlayAchievementResultCoroutine()
    {
        Put(Rank, "Rank");
        Put(Pattern, "Pattern");
        yield return new WaitForSeconds(1f);
        Put(EndDetailButton, "EndDetailButton");
        Put(EndSelectButton, "EndSelectButton");
        if (Tutorial != null)
        {
            Tutorial();
        }
    }

    /// <summary>
    /// Objects the screen did not build (a bonus of 0, no decoration) are left out.
    /// </summary>
    private void Put(GameObject target, string slotName)
    {
        if (target == null)
        {
            return;
        }
        target.transform.parent = transform.Find(slotName);
        target.transform.localPosition = Vector3.zero;
    }
}
