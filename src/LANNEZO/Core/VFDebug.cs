/*
 * Logging helpers that write through the global Debug wrapper, and only while a site config exists
 * with IsDebug set. Log, LogWarning and LogError join their arguments with VFStringUtil.Concat.
 * The method start and end helpers find the calling method on the stack and log it as class,
 * period, method name, colon, then Start or End. Because the global Debug applies its own IsDebug
 * check, each message passes the same setting twice.
 */
namespace LANNEZO.Core
{
    using System.Diagnostics;

    /// <summary>
    /// デバッグ用クラス
    /// </summary>
    public static class VFDebug
    {
        /// <summary>
        /// Separators used to format method messages, for example "Foo.Bar : Start".
        /// </summary>
        private const string Period = ".";
        private const string Colon = " : ";

        /// <summary>
        /// ログ出力用
        /// </summary>
        public static void Log(params object[] messages)
        {
            if (!IsDebug())
            {
                return;
            }
            global::Debug.Log(VFStringUtil.Concat(messages));
        }

        /// <summary>
        /// 警告ログ出力用
        /// </summary>
        /// <param name="messages"></param>
        public static void LogWarning(params object[] messages)
        {
            if (!IsDebug())
            {
                return;
            }
            global::Debug.LogWarning(VFStringUtil.Concat(messages));
        }

        /// <summary>
        /// エラーログ出力用
        /// </summary>
        /// <param name="messages"></param>
        public static void LogError(params object[] messages)
        {
            if (!IsDebug())
            {
                return;
            }
            global::Debug.LogError(VFStringUtil.Concat(messages));
        }

        /// <summary>
        /// メソッド開始ログ出力用
        /// </summary>
        public static void LogMethodStart()
        {
            LogMethodMessage(MethodMessage.Start, null);
        }

        /// <summary>
        /// メソッド開始ログ出力用
        /// </summary>
        /// <param name="instance">メソッドが定義されたクラスのインスタンス</param>
        public static void LogMethodStart(object instance)
        {
            LogMethodMessage(MethodMessage.Start, instance);
        }

        /// <summary>
        /// メソッド終了ログ出力用
        /// </summary>
        public static void LogMethodEnd()
        {
            LogMethodMessage(MethodMessage.End, null);
        }

        /// <summary>
        /// メソッド終了ログ出力用
        /// </summary>
        /// <param name="instance">メソッドが定義されたクラスのインスタンス</param>
        public static void LogMethodEnd(object instance)
        {
            LogMethodMessage(MethodMessage.End, instance);
        }

        /// <summary>
        /// メソッドの開始終了ログ出力用
        /// </summary>
        /// <param name="message">開始か終了か</param>
        /// <param name="instance">メソッドが定義されたクラスのインスタンス</param>
        private static void LogMethodMessage(MethodMessage message, object instance)
        {
            if (!IsDebug())
            {
                return;
            }

            // Frame 0 is this method and frame 1 is the public LogMethodStart or LogMethodEnd
            // overload, so index 2 is the method that called it. Calling LogMethodMessage from any
            // other depth would report the wrong method.
            StackFrame previousFrame = new StackTrace().GetFrames()[2];
            // With an instance, its runtime type is logged, which names the derived class when the
            // method is inherited. Without one, the type reported by the frame's method is used.
            string className = (instance == null) ? previousFrame.GetMethod().ReflectedType.FullName : instance.GetType().FullName;
            string methodName = previousFrame.GetMethod().Name;
            Log(className, Period, methodName, Colon, message);
        }

        /// <summary>
        /// デバッグ情報か判別する
        /// </summary>
        /// <returns></returns>
        private static bool IsDebug()
        {
            // A null config counts as not debug, so these helpers return quietly when no config is
            // set.
            IVFSiteConfig config = VFSettingManager.Config;
            return (config != null && config.IsDebug);
        }

        /// <summary>
        /// メソッドメッセージ
        /// </summary>
        private enum MethodMessage
        {
            Start,
            End
        }
    }
}
