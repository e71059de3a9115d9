using System.Collections;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Opens the gate and the doors of the third part's story map, then sends the end event to the
/// prefab's VFAnimationController.
/// </summary>
public class DoubtThreeMapClearAnimationController : MonoBehaviour
{
    public void SetGateTexture(Texture2D texture) { SetTexture("Gate", texture); }
    public void SetGate2Texture(Texture2D texture) { SetTexture("Gate2", texture); }
    public void SetDoorATexture(Texture2D texture) { SetTexture("DoorA", texture); }
    public void SetDoorA2Texture(Texture2D texture) { SetTexture("DoorA2", texture); }
    public void SetDoorBTexture(Texture2D texture) { SetTexture("DoorB", texture); }
    public void SetDoorB2Texture(Texture2D texture) { SetTexture("DoorB2", texture); }

    private void SetTexture(string childName, Texture2D texture)
    {
        transform.Find(childName).GetComponent<UITexture>().mainTexture = texture;
    }

    public void PlayNormal()
    {
        StartCoroutine(PlayCoroutine());
    }

    private IEnumerator PlayCoroutine()
    {
        // The doors slide apart to both sides before the effect ends.
        yield return new WaitForSeconds(1f);
        transform.Find("DoorA").localPosition += new Vector3(-200, 0, 0);
        transform.Find("DoorB").localPosition += new Vector3(200, 0, 0);
        yield return new WaitForSeconds(2f);
        GetComponentInChildren<VFAnimationController>().SendMessage(VFAnimationController.EndEventFunctionName);
    }
}
