/*
 * Keeps one JSON dictionary of preferences in a static field, loaded lazily through
 * AbstractVFPrefs under the single key PrefsKey.Prefs and written back by Save.
 */
using UnityEngine;
using LANNEZO.Core;

namespace LANNEZO.ExternalScene
{
    public class VFExternalPreference : AbstractVFPrefs
    {
        #region 列挙型
        private enum PrefsKey
        {
            Prefs
        }
        #endregion
        #region 宣言
        private static VFJsonDictionary _Prefs;
        #endregion
        #region プロパティ
        public static VFJsonDictionary Prefs
        {
            get
            {
                if (_Prefs == null)
                {
                    // The first read loads the stored value, falling back to an empty dictionary.
                    _Prefs = AbstractVFPrefs.Load(PrefsKey.Prefs, new VFJsonDictionary());
                }
                return _Prefs;
            }
            set
            {
                _Prefs = value;
            }
        }
        #endregion
        #region 静的メソッド
        public static void Save()
        {
            // Save writes the field directly, so it does not trigger a load.
            AbstractVFPrefs.Save(PrefsKey.Prefs, _Prefs);
        }
        #endregion
    }
}
