using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Plays the appeal time question: PlayChoiceStart moves the balloon, the character and the
/// choice buttons into the prefab's slots; a PlayChoice method leaves only the chosen button and
/// then sends the end event to the prefab's VFAnimationController.
/// </summary>
public class AppealTimeSelectAnimationController : MonoBehaviour
{
    private const float ChoiceTime = 1f;

    public GameObject Balloon { get; set; }
    public GameObject Chara { get; set; }
    public GameObject SelectA { get; set; }
    public GameObject SelectB { get; set; }
    public GameObject SelectC { get; set; }

    /// <summary>
    /// Depth of the prefab's own panel.
    /// </summary>
    public int BasePanelDepth
    {
        get { return GetComponent<UIPanel>().depth; }
        set { GetComponent<UIPanel>().depth = value; }
    }

    /// <summary>
    /// Depth of the child panel "SelectButton" that the choice buttons are moved into.
    /// </summary>
    public int SelectButtonPanelDepth
    {
        get { return transform.Find("SelectButton").GetComponent<UIPanel>().depth; }
        set { transform.Find("SelectButton").GetComponent<UIPanel>().depth = value; }
    }

    /// <summary>
    /// Depth of the child panel "Footer".
    /// </summary>
    public int FooterPanelDepth
    {
        get { return transform.Find("Footer").GetComponent<UIPanel>().depth; }
        set { transform.Find("Footer").GetComponent<UIPanel>().depth = value; }
    }

    public virtual void PlayChoiceStart()
    {
        Put(Balloon, "Balloon");
        Put(Chara, "Chara");
        Put(SelectA, "SelectButton/SelectA");
        Put(SelectB, "SelectButton/SelectB");
        Put(SelectC, "SelectButton/SelectC");
    }

    public void PlayChoiceA() { StartCoroutine(PlayChoice(SelectA)); }
    public void PlayChoiceB() { StartCoroutine(PlayChoice(SelectB)); }
    public void PlayChoiceC() { StartCoroutine(PlayChoice(SelectC)); }

    protected IEnumerator PlayChoice(GameObject chosen)
    {
        foreach (Transform select in transform.Find("SelectButton"))
        {
            select.gameObject.SetActive(select == chosen.transform.parent);
        }
        yield return new WaitForSeconds(ChoiceTime);
        GetComponentInChildren<VFAnimationController>().SendMessage(VFAnimationController.EndEventFunctionName);
    }

    /// <summary>
    /// The character exists only for some questions; a missing one is left out.
    /// </summary>
    protected void Put(GameObject target, string slotName)
    {
        if (target == null)
        {
            return;
        }
        target.transform.parent = transform.Find(slotName);
        target.transform.localPosition = Vector3.zero;
    }
}
