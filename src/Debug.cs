/*
 * Stands in for UnityEngine.Debug for code in the global namespace. The console flag, the
 * debug-build flag, Break, ClearDeveloperConsole and line and ray drawing pass straight through to
 * UnityEngine.Debug. Every Log, LogWarning, LogError and LogException overload instead maps to a
 * VFLogLevel and goes through the private Log. That method stores a VFLogRecord in VFLogManager
 * rather than writing to the Unity console, and does so only while the site config has IsDebug
 * set.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class Debug
{
    public static bool developerConsoleVisible
    {
        get
        {
            return UnityEngine.Debug.developerConsoleVisible;
        }
        set
        {
            UnityEngine.Debug.developerConsoleVisible = value;
        }
    }

    public static bool isDebugBuild
    {
        get
        {
            return UnityEngine.Debug.isDebugBuild;
        }
    }

    public static void Break()
    {
        UnityEngine.Debug.Break();
    }

    public static void ClearDeveloperConsole()
    {
        UnityEngine.Debug.ClearDeveloperConsole();
    }

    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0, bool depthTest = true)
    {
        UnityEngine.Debug.DrawLine(start, end, color, duration, depthTest);
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0, bool depthTest = true)
    {
        UnityEngine.Debug.DrawRay(start, dir, color, duration, depthTest);
    }

    public static void Log(object message)
    {
        Log(VFLogLevel.Debug, message);
    }

    /// <summary>
    /// The context object is not passed on; only the message reaches the log, and the same holds
    /// for every context overload below.
    /// </summary>
    public static void Log(object message, UnityEngine.Object context)
    {
        Log(VFLogLevel.Debug, message);
    }

    public static void LogWarning(object message)
    {
        Log(VFLogLevel.Warning, message);
    }

    public static void LogWarning(object message, UnityEngine.Object context)
    {
        Log(VFLogLevel.Warning, message);
    }

    public static void LogError(object message)
    {
        Log(VFLogLevel.Error, message);
    }

    public static void LogError(object message, UnityEngine.Object context)
    {
        Log(VFLogLevel.Error, message);
    }

    /// <summary>
    /// Exceptions are logged at Error level, with the exception object concatenated like any other
    /// message value.
    /// </summary>
    public static void LogException(Exception exception)
    {
        Log(VFLogLevel.Error, exception);
    }

    public static void LogException(Exception exception, UnityEngine.Object context)
    {
        Log(VFLogLevel.Error, exception);
    }

    /// <summary>
    /// ログに追加処理を行う場合、ここに追加する
    /// </summary>
    private static void Log(VFLogLevel logLevel, params object[] messages)
    {
        // Logging is gated here, so with IsDebug false every overload above does nothing, errors
        // and exceptions included.
        if (!VFSettingManager.Config.IsDebug)
        {
            return;
        }
        VFLogManager.AddLog(new VFLogRecord(logLevel, VFStringUtil.Concat(messages)));
    }
}
