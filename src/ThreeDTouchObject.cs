/*
 * Keeps a GameObject alive across scene loads and logs strings it receives as custom Answers
 * events.
 */
using UnityEngine;

/// <summary>
/// ThreeDTouch 用の GameObject
/// </summary>
public class ThreeDTouchObject : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
    }

    /// <summary>
    /// 受け取ったパラメータをカスタムイベントとして記録する
    /// </summary>
    public void Regist(string param)
    {
        // Null or empty parameters log nothing.
        if (string.IsNullOrEmpty(param))
        {
            return;
        }

        Fabric.Answers.Answers.LogCustom(param);
    }
}
