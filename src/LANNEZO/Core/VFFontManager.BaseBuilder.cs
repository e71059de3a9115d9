/*
 * Keeps one instantiated font prefab per resource path under the shared manager object and hands
 * out their UIFont components. Save moves the current fonts into a second table and empties the
 * first, and UnloadBeforeFont later destroys everything in that table. Load only checks the
 * current table, so a font loaded again after Save gets a new instance while the old one is still
 * destroyed by UnloadBeforeFont.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFFontManager : AbstractVFPermanent
    {
        private VFFontManager() : base() { }

        private static IDictionary<string, GameObject> FontDic { get { return GetInstance<VFFontManager>()._FontDic; } }
        private static IDictionary<string, GameObject> BeforeFontDic { get { return GetInstance<VFFontManager>()._BeforeFontDic; } }

        private IDictionary<string, GameObject> _FontDic = new Dictionary<string, GameObject>();
        private IDictionary<string, GameObject> _BeforeFontDic = new Dictionary<string, GameObject>();
        private static GameObject Manager
        {
            get
            {
                return GetInstance<VFFontManager>().gameObject;
            }
        }

        /// <summary>
        /// Does nothing when the path is already loaded; otherwise the prefab is created under the
        /// manager object and stored by the builder's callback.
        /// </summary>
        public static void Load(IVFResourceFont font)
        {
            if (!FontDic.ContainsKey(font.Path))
            {
                new VFPrefabBuilder
                {
                    Name = font.Path,
                    Prefab = font
                }.Create(Manager, (gameObject) =>
                {
                    FontDic[font.Path] = gameObject;
                });
            }
        }

        public static void Save()
        {
            // 未使用リソース削除テーブルが存在するか検索
            foreach (KeyValuePair<string, GameObject> pair in FontDic)
            {
                // 未使用リソース削除テーブルに登録
                BeforeFontDic[pair.Key] = pair.Value;
            }
            FontDic.Clear();
        }

        public static void UnloadImmediate(IVFResourceFont font)
        {
            if (font == null)
            {
                return;
            }

            if (!FontDic.ContainsKey(font.Path))
            {
                return;
            }

            // Destroys at once, with destroying assets allowed, unlike Unload, which uses Destroy
            // and so removes the object at the end of the frame.
            UnityEngine.Object.DestroyImmediate(FontDic[font.Path], true);
            FontDic.Remove(font.Path);
        }

        public static void Unload(IVFResourceFont font)
        {
            if (!FontDic.ContainsKey(font.Path))
            {
                return;
            }
            Unload(FontDic[font.Path]);
            FontDic.Remove(font.Path);
        }

        public static void Unload(GameObject font)
        {
            if (font == null)
            {
                return;
            }
            GameObject.Destroy(font);
            font = null;
        }

        public static void UnloadBeforeFont()
        {
            foreach (KeyValuePair<string, GameObject> pair in BeforeFontDic)
            {
                Unload(pair.Value);
            }
            BeforeFontDic.Clear();
        }

        /// <summary>
        /// Indexes FontDic right after Load, so it expects Load's callback to have stored the
        /// object by then.
        /// </summary>
        public static UIFont GetUIFont(IVFResourceFont font)
        {
            Load(font);
            GameObject gameObject = FontDic[font.Path];
            return gameObject.GetComponent<UIFont>();
        }

    }
}
