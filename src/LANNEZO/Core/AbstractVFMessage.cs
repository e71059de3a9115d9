/*
 * Returns the display text for the configured language: English when the config language is
 * VFLanguage.English, Japanese otherwise. English falls back to Japanese, and Japanese falls back
 * to an empty string when a subclass overrides neither.
 */
namespace LANNEZO.Core
{
    /// <summary>
    /// メッセージ設計の抽象クラス
    /// </summary>
    public abstract class AbstractVFMessage : IVFMessage
    {
        protected AbstractVFMessage()
        {
        }

        /// <summary>
        /// 表示文言
        /// </summary>
        public string Message
        {
            get
            {
                if (VFSettingManager.Config.Language == VFLanguage.English)
                {
                    return English;
                }
                else
                {
                    return Japanese;
                }
            }
        }

        /// <summary>
        /// 日本語
        /// </summary>
        protected virtual string Japanese { get { return string.Empty; } }

        /// <summary>
        /// 英語
        /// </summary>
        protected virtual string English { get { return Japanese; } }
    }
}
