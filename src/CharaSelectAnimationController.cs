using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Brings the parts of the character selection on screen: the heroine box, the icons, the chosen
/// character and the decide button.
/// </summary>
public class CharaSelectAnimationController : MonoBehaviour
{
    /// <summary>
    /// Icon x positions for 2 to 5 icons, in choice order, as the scene's hilite positions.
    /// </summary>
    private static readonly float[][] IconX =
    {
        new float[] { -102.5f, 102.5f },
        new float[] { 0, 149.5f, -149.5f },
        new float[] { -172.5f, 171, -57, 57 },
        new float[] { 0, 184, -184, 92.5f, -92.5f },
    };

    /// <summary>
    /// Height of the icon row.
    /// </summary>
    protected virtual float IconY
    {
        get { return 40.5f; }
    }

    /// <summary>
    /// The heroine and the title come in from the left and the right edge.
    /// </summary>
    public void PlayHeroin(GameObject heroin, GameObject whoIsDoubt)
    {
        heroin.transform.localPosition = new Vector3(-170, heroin.transform.localPosition.y, 0);
        whoIsDoubt.transform.localPosition = new Vector3(110, whoIsDoubt.transform.localPosition.y, 0);
    }

    /// <summary>
    /// Places every icon in its slot of the row for that many icons.
    /// </summary>
    public virtual void PlayIcon(List<GameObject> iconList)
    {
        for (int i = 0; i < iconList.Count; i++)
        {
            iconList[i].transform.localPosition = new Vector3(IconX[iconList.Count - 2][i], IconY, 0);
        }
    }

    /// <summary>
    /// Moves the character image next to its description. Their alpha is left to the caller.
    /// </summary>
    public void PlayTarget(GameObject target, GameObject text)
    {
        target.transform.localPosition = new Vector3(170, text.transform.localPosition.y, 0);
        StartCoroutine(Pop(target.transform));
    }

    /// <summary>
    /// Pops the decide button once.
    /// </summary>
    public void Play(GameObject button)
    {
        StartCoroutine(Pop(button.transform));
    }

    private IEnumerator Pop(Transform target)
    {
        target.localScale = new Vector3(1.1f, 1.1f, 1);
        yield return new WaitForSeconds(0.1f);
        target.localScale = Vector3.one;
    }
}
