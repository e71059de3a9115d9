using UnityEngine;

public class OfferAnimationController : MonoBehaviour
{
    public Texture2D Item00 { get; set; }
    public Texture2D Item01 { get; set; }
    public Texture2D Doubtyna { get; set; }

    /// <summary>
    /// An image left unassigned keeps the one of the prefab's child of the same name. Plays the
    /// default clip of the Animation component.
    /// </summary>
    public void Play()
    {
        SetTexture("Item00", Item00);
        SetTexture("Item01", Item01);
        SetTexture("Doubtyna", Doubtyna);
        var animation = gameObject.GetComponent<Animation>();
        animation.Play(animation.clip.name);
    }

    private void SetTexture(string childName, Texture2D texture)
    {
        if (texture != null)
        {
            transform.Find(childName).GetComponent<UITexture>().mainTexture = texture;
        }
    }
}
