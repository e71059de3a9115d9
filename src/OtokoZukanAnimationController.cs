using System.Collections;
using UnityEngine;

/// <summary>
/// Counts the collection level up: the old level label is replaced by AfterText.
/// </summary>
public class OtokoZukanAnimationController : MonoBehaviour
{
    /// <summary>
    /// The prefab's child "LabelBeforeRoot", under which the caller may build the old level label.
    /// </summary>
    public GameObject LabelBeforeRoot
    {
        get { return transform.Find("LabelBeforeRoot").gameObject; }
    }

    /// <summary>
    /// The old level label. When it is not given, the label under LabelBeforeRoot is used.
    /// </summary>
    public GameObject LvBeforeLabel { get; set; }

    /// <summary>
    /// The new level as it is shown, e.g. "008".
    /// </summary>
    public string AfterText { get; set; }

    public void PlayLevelUp()
    {
        StartCoroutine(PlayLevelUpCoroutine());
    }

    private IEnumerator PlayLevelUpCoroutine()
    {
        var label = LvBeforeLabel != null ? LvBeforeLabel.GetComponent<UILabel>() : LabelBeforeRoot.GetComponentInChildren<UILabel>();
        label.transform.localScale = new Vector3(1.3f, 1.3f, 1);
        yield return new WaitForSeconds(0.5f);
        label.text = AfterText;
        label.transform.localScale = Vector3.one;
    }
}
