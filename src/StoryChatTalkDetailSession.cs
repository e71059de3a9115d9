using LANNEZO.Core;
using LANNEZO.DebugWindow;
using UnityEngine;

/// <summary>
/// Holds one StoryChatTalkDto in a settable Talk property.
/// </summary>
public class StoryChatTalkDetailSession
{
    public StoryChatTalkDto Talk { get; set; }
}
