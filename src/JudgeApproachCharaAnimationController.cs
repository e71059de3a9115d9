using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Opens the judge approach selection: the theme, then each character in turn with its name on
/// its colour. Then the end event goes to the prefab's VFAnimationController.
/// </summary>
public class JudgeApproachCharaAnimationController : MonoBehaviour
{
    private const float CharaTime = 0.5f;

    public List<Texture2D> CharaImageList { get; set; }
    public List<Texture2D> NameImageList { get; set; }
    public List<string> ColorCodeList { get; set; }
    public Texture2D ThemeImage { get; set; }

    public void PlayStart()
    {
        StartCoroutine(PlayStartCoroutine());
    }

    private IEnumerator PlayStartCoroutine()
    {
        transform.Find("Theme").GetComponent<UITexture>().mainTexture = ThemeImage;
        for (int i = 0; i < CharaImageList.Count; i++)
        {
            yield return new WaitForSeconds(CharaTime);
            transform.Find("Chara").GetComponent<UITexture>().mainTexture = CharaImageList[i];
            var name = transform.Find("Name").GetComponent<UITexture>();
            name.mainTexture = NameImageList[i];
            name.color = ColorCodeList[i].HexToColor();
        }
        yield return new WaitForSeconds(CharaTime);
        GetComponentInChildren<VFAnimationController>().SendMessage(VFAnimationController.EndEventFunctionName);
    }
}
