using UnityEngine;

/// <summary>
/// The event appeal time question: a fourth choice, the genre, the item bar's timer, and
/// textures and fever effects of its own.
/// </summary>
public class EventAppealTimeSelectAnimationController : AppealTimeSelectAnimationController
{
    public GameObject SelectD { get; set; }
    public GameObject Genre { get; set; }
    public EventAppealTimeItemController ItemController { get; set; }

    public void SetHeaderTexture(Texture2D texture) { SetTexture("HeaderTexture", texture); }
    public void SetHFooterTexture(Texture2D texture) { SetTexture("FooterTexture", texture); }
    public void SetBackgroundTexture(Texture2D texture) { SetTexture("BackgroundTexture", texture); }

    private void SetTexture(string childName, Texture2D texture)
    {
        transform.Find(childName).GetComponent<UITexture>().mainTexture = texture;
    }

    public void TurnOnEffectFever3() { transform.Find("EffectFever3").gameObject.SetActive(true); }
    public void TurnOnEffectFever10() { transform.Find("EffectFever10").gameObject.SetActive(true); }
    public void TurnOffEffectNormal() { transform.Find("EffectNormal").gameObject.SetActive(false); }

    /// <summary>
    /// The time limit starts once the choices are shown.
    /// </summary>
    public override void PlayChoiceStart()
    {
        base.PlayChoiceStart();
        Put(SelectD, "SelectButton/SelectD");
        Put(Genre, "Genre");
        ItemController.StartTimer();
    }

    public void PlayChoiceD() { StartCoroutine(PlayChoice(SelectD)); }
}
