/*
 * Three log severities, numbered from 0 in order: Debug, Warning, Error.
 */
using UnityEngine;

namespace LANNEZO.Core
{
    public enum VFLogLevel
    {
        Debug,      // デバッグログ
        Warning,    // 警告ログ
        Error,      // 実行エラーログ
    }
}
