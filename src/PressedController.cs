using System;
using UnityEngine;

/// <summary>
/// Repeats OnPressed while the button is held down, after a short hold. A plain tap is left to
/// the button's OnClick.
/// </summary>
public class PressedController : MonoBehaviour
{
    private const float RepeatDelay = 0.5f;
    private const float RepeatInterval = 0.1f;

    public Action OnPressed { get; set; }

    private bool IsPressed;
    private float Timer;

    /// <summary>
    /// Sent by NGUI when a press on this object starts and ends.
    /// </summary>
    void OnPress(bool isPressed)
    {
        IsPressed = isPressed;
        Timer = RepeatDelay;
    }

    void Update()
    {
        if (!IsPressed)
        {
            return;
        }
        Timer -= Time.deltaTime;
        if (Timer > 0f)
        {
            return;
        }
        Timer = RepeatInterval;
        if (OnPressed != null)
        {
            OnPressed();
        }
    }
}
