using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the appeal time result: the character comes into the prefab's slot "Chara", then the
/// letter into "Letter".
/// </summary>
public class AppealTimeResultAnimationController : MonoBehaviour
{
    private const float LetterDelay = 0.5f;

    /// <summary>
    /// Depth of the prefab's own panel.
    /// </summary>
    public int BasePanelDepth
    {
        get { return GetComponent<UIPanel>().depth; }
        set { GetComponent<UIPanel>().depth = value; }
    }

    /// <summary>
    /// Depth of the child panel "Mask".
    /// </summary>
    public int MaskPanelDepth
    {
        get { return transform.Find("Mask").GetComponent<UIPanel>().depth; }
        set { transform.Find("Mask").GetComponent<UIPanel>().depth = value; }
    }

    public void SetBackgroundTexture(Texture texture)
    {
        transform.Find("BackgroundTexture").GetComponent<UITexture>().mainTexture = texture;
    }

    /// <summary>
    /// The character is null unless the question shows one.
    /// </summary>
    public void PlayResult(GameObject character, GameObject letter)
    {
        StartCoroutine(PlayResultCoroutine(character, letter));
    }

    private IEnumerator PlayResultCoroutine(GameObject character, GameObject letter)
    {
        if (character != null)
        {
            Put(character, "Chara");
        }
        yield return new WaitForSeconds(LetterDelay);
        Put(letter, "Letter");
    }

    private void Put(GameObject target, string slotName)
    {
        target.transform.parent = transform.Find(slotName);
        target.transform.localPosition = Vector3.zero;
    }
}
