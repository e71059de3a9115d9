/*
 * Caches atlas GameObjects by path on a permanent instance, with a current and a saved dictionary.
 * Load fills the cache either from an asset bundle through VFAssetBundleManager, or by building
 * the prefab as a child of the manager's GameObject with VFPrefabBuilder. GetUIAtlas loads on
 * demand and returns the UIAtlas component. Save moves the current entries into the saved
 * dictionary, UnloadBeforeAtlas destroys them, and the Unload methods remove single entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFAtlasManager : AbstractVFPermanent
    {
        private VFAtlasManager()
        {
        }

        /// <summary>
        /// Each value is either an asset loaded from a bundle or an object built by
        /// VFPrefabBuilder, depending on the atlas.
        /// </summary>
        private IDictionary<string, GameObject> _AtlasDic = new Dictionary<string, GameObject>();
        private IDictionary<string, GameObject> _BeforeAtlasDic = new Dictionary<string, GameObject>();

        private static IDictionary<string, GameObject> AtlasDic
        {
            get
            {
                return GetInstance<VFAtlasManager>()._AtlasDic;
            }
        }

        static IDictionary<string, GameObject> BeforeAtlasDic
        {
            get
            {
                return GetInstance<VFAtlasManager>()._BeforeAtlasDic;
            }
        }

        private static GameObject Manager
        {
            get { return GetInstance<VFAtlasManager>().gameObject; }
        }

        public static void Load(IVFResourceAtlas atlas)
        {
            if (atlas == null) return;

            if (!AtlasDic.ContainsKey(atlas.Path))
            {
                if (atlas.IsAssetBundle)
                {
                    AssetBundle ab = VFAssetBundleManager.GetAssetBundle(atlas.AssetBundle);
                    // The object returned by LoadAsset is stored as it is, without being
                    // instantiated.
                    GameObject instance = (GameObject)ab.LoadAsset(atlas.FileName, typeof(GameObject));
                    AtlasDic[atlas.Path] = instance;
                }
                else
                {
                    // The entry is written by the builder's callback. GetUIAtlas reads it right
                    // after Load, so it relies on the entry existing once Load returns.
                    new VFPrefabBuilder() { Name = atlas.Path, Prefab = atlas }.Create(Manager, (GameObject gameObject) => AtlasDic[atlas.Path] = gameObject);
                }
            }
        }

        public static void Save()
        {
            foreach (KeyValuePair<string, GameObject> pair in AtlasDic)
            {
                BeforeAtlasDic[pair.Key] = pair.Value;
            }
            AtlasDic.Clear();
        }

        /// <summary>
        /// 即時Unload
        /// </summary>
        /// <param name="atlas"></param>
        public static void UnloadImmediate(IVFResourceAtlas atlas)
        {
            if (atlas == null) return;
            if (!AtlasDic.ContainsKey(atlas.Path)) return;

            // The true argument lets DestroyImmediate destroy asset objects too, such as one
            // returned by LoadAsset, and the object is gone before the method returns.
            Object.DestroyImmediate(AtlasDic[atlas.Path], true);
            AtlasDic.Remove(atlas.Path);
        }

        public static void Unload(IVFResourceAtlas atlas)
        {
            if (atlas == null) return;
            if (!AtlasDic.ContainsKey(atlas.Path)) return;

            Unload(AtlasDic[atlas.Path]);
            AtlasDic.Remove(atlas.Path);
        }

        public static void Unload(GameObject atlas)
        {
            if (atlas == null) return;
            // Destroy is deferred until the end of the current frame.
            GameObject.Destroy(atlas);
        }

        public static void UnloadBeforeAtlas()
        {
            foreach (KeyValuePair<string, GameObject> pair in BeforeAtlasDic)
            {
                Unload(pair.Value);
            }
            BeforeAtlasDic.Clear();
        }

        public static UIAtlas GetUIAtlas(IVFResourceAtlas atlas)
        {
            if (atlas == null) return null;
            Load(atlas);
            GameObject obj = AtlasDic[atlas.Path];
            // A null or destroyed entry returns null instead of a component lookup.
            if (obj == null)
            {
                return null;
            }
            return obj.GetComponent<UIAtlas>();
        }
    }
}
