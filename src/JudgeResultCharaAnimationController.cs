using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Shows one character of the judge result ranking: the frame comes in with the character's
/// images and numbers, then the Next button. The frame going out sends the end event to the
/// prefab's VFAnimationController.
/// </summary>
public class JudgeResultCharaAnimationController : MonoBehaviour
{
    private const float FrameTime = 1f;

    public int ApproachType { get; set; }
    public int VoteRank { get; set; }
    public int VoteNum { get; set; }
    public string CharaComment { get; set; }
    public GameObject NextButton { get; set; }
    public Texture2D CharaNameTexture { get; set; }
    public Texture2D CharaBustUpTexture { get; set; }
    public Texture2D ApproachTitleTexture { get; set; }

    public void PlayFrameInAnimation()
    {
        transform.Find("CharaName").GetComponent<UITexture>().mainTexture = CharaNameTexture;
        transform.Find("CharaBustUp").GetComponent<UITexture>().mainTexture = CharaBustUpTexture;
        transform.Find("ApproachTitle").GetComponent<UITexture>().mainTexture = ApproachTitleTexture;
        transform.Find("VoteRank").GetComponent<UILabel>().text = VoteRank.ToString();
        transform.Find("VoteNum").GetComponent<UILabel>().text = VoteNum.ToString();
        transform.Find("CharaComment").GetComponent<UILabel>().text = CharaComment;
        StartCoroutine(PlayFrameIn());
    }

    public void PlayFrameOutAnimation()
    {
        StartCoroutine(PlayFrameOut());
    }

    private IEnumerator PlayFrameIn()
    {
        yield return new WaitForSeconds(FrameTime);
        NextButton.transform.localPosition = new Vector3(0, -300, 0);
    }

    private IEnumerator PlayFrameOut()
    {
        NextButton.transform.localPosition = new Vector3(10000, 10000, 0);
        yield return new WaitForSeconds(FrameTime);
        GetComponentInChildren<VFAnimationController>().SendMessage(VFAnimationController.EndEventFunctionName);
    }
}
