/*
 * Holds two serialized texture slots. Play copies the Item and Doubtyna textures into them and
 * plays the Animation component's default clip by name.
 */
using UnityEngine;

public class ComebackAnimationController : MonoBehaviour
{
    [SerializeField]
    private UITexture ItemTexture;
    [SerializeField]
    private UITexture DoubtynaTexture;

    public Texture2D Item { get; set; }
    public Texture2D Doubtyna { get; set; }

    void Start()
    {
    }

    public void Play()
    {
        ItemTexture.mainTexture = Item;
        DoubtynaTexture.mainTexture = Doubtyna;
        var animation = gameObject.GetComponent<Animation>();
        animation.Play(animation.clip.name);
    }
}
