using UnityEngine;

/// <summary>
/// Holds the images of the event appeal time's opening (a box and a letter). The opening itself
/// is the prefab's Animation clip, which the caller plays.
/// </summary>
public class EventAppealTimeStartAnimationController : MonoBehaviour
{
    public void SetBoxTopTexture(Texture2D texture) { SetTexture("BoxTop", texture); }
    public void SetBoxBottomTexture(Texture2D texture) { SetTexture("BoxBottom", texture); }
    public void SetLetterOpenTexture(Texture2D texture) { SetTexture("LetterOpen", texture); }
    public void SetLetterCloseTexture(Texture2D texture) { SetTexture("LetterClose", texture); }
    public void SetLetterHeartTexture(Texture2D texture) { SetTexture("LetterHeart", texture); }

    private void SetTexture(string childName, Texture2D texture)
    {
        transform.Find(childName).GetComponent<UITexture>().mainTexture = texture;
    }
}
