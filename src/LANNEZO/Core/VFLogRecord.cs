namespace LANNEZO.Core
{
    using System;

    /// <summary>
    /// ログレコード
    /// </summary>
    public struct VFLogRecord
    {
        /// <summary>
        /// 日時表示フォーマット
        /// </summary>
        private const string TimeFormat = "yyyy/MM/dd hh:mm:ss.fff : ";

        /// <summary>
        /// ログ重要度
        /// </summary>
        public VFLogLevel LogLevel;

        /// <summary>
        /// 時刻
        /// </summary>
        private DateTime Time;

        /// <summary>
        /// ログメッセージ
        /// </summary>
        private string Message;

        /// <summary>
        /// コンストラクタ(時刻を指定)
        /// </summary>
        /// <param name="message">ログ</param>
        public VFLogRecord(VFLogLevel logLevel, DateTime time, string message)
        {
            LogLevel = logLevel;
            Time = time;
            Message = message;
        }

        /// <summary>
        /// コンストラクタ(ログレコードの生成時刻を追加)
        /// </summary>
        /// <param name="message">ログ</param>
        public VFLogRecord(VFLogLevel logLevel, string message)
        {
            LogLevel = logLevel;
            // Local time at construction. Use the other constructor to keep an earlier timestamp.
            Time = DateTime.Now;
            Message = message;
        }

        /// <summary>
        /// 出力する際のログ
        /// </summary>
        public override string ToString()
        {
            // TimeFormat already ends in " : ", so the message follows the timestamp directly.
            return Time.ToString(TimeFormat) + Message;
        }
    }
}
