using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Plays the effect of an event appeal time item: the child of the effect's name is shown for a
/// while, then the end event goes to the prefab's VFAnimationController. IsAnimationPlaying is
/// true in between.
/// </summary>
public class EventAppealTimeItemAnimationController : MonoBehaviour
{
    private const float EffectTime = 1f;

    public bool IsAnimationPlaying { get; private set; }

    /// <summary>
    /// Depth of the prefab's own panel.
    /// </summary>
    public int BasePanelDepth
    {
        get { return GetComponent<UIPanel>().depth; }
        set { GetComponent<UIPanel>().depth = value; }
    }

    public void PlayTimerEffect() { Play("TimerEffect"); }
    public void PlayChoiceEffect() { Play("ChoiceEffect"); }
    public void PlayFever3Effect() { Play("Fever3Effect"); }
    public void PlayFever10Effect() { Play("Fever10Effect"); }

    /// <summary>
    /// The child "Mask" blocks touches while an item works.
    /// </summary>
    public void SwitchMaskActive(bool isActive)
    {
        transform.Find("Mask").gameObject.SetActive(isActive);
    }

    private void Play(string effectName)
    {
        IsAnimationPlaying = true;
        StartCoroutine(PlayCoroutine(transform.Find(effectName).gameObject));
    }

    private IEnumerator PlayCoroutine(GameObject effect)
    {
        effect.SetActive(true);
        yield return new WaitForSeconds(EffectTime);
        effect.SetActive(false);
        IsAnimationPlaying = false;
        GetComponentInChildren<VFAnimationController>().SendMessage(VFAnimationController.EndEventFunctionName);
    }
}
