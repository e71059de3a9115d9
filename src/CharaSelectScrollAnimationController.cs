using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The character selection with more icons than fit: the icons are lined up in the scroll view.
/// </summary>
public class CharaSelectScrollAnimationController : CharaSelectAnimationController
{
    private const float IconSpace = 150f;

    /// <summary>
    /// Puts each icon in a slot of its own under the scroll view, so the scene can place the
    /// hilite at the icon's parent position.
    /// </summary>
    public override void PlayIcon(List<GameObject> iconList)
    {
        Transform scrollView = GetComponentInChildren<UIScrollView>().transform;
        for (int i = 0; i < iconList.Count; i++)
        {
            var slot = new GameObject("IconSlot" + i);
            slot.transform.parent = scrollView;
            slot.transform.localPosition = new Vector3((i - (iconList.Count - 1) / 2f) * IconSpace, 0, 0);
            slot.transform.localScale = Vector3.one;
            iconList[i].transform.parent = slot.transform;
            iconList[i].transform.localPosition = Vector3.zero;
        }
    }
}
