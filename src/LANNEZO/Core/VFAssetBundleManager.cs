/*
 * Caches loaded AssetBundles by path on a permanent instance, in a current dictionary and a saved
 * one. Load downloads a bundle through WWW when its path is not yet cached, and GetAssetBundle
 * loads on demand before returning the cached bundle. Save moves every current bundle into the
 * saved dictionary and clears the current one, so a later Load fetches it again.
 * UnloadBeforeAssetBundle then unloads all saved bundles together with the objects loaded from
 * them.
 */
using System.Collections.Generic;

using UnityEngine;

namespace LANNEZO.Core
{
    public class VFAssetBundleManager : AbstractVFPermanent
    {

        private IDictionary<string, AssetBundle> _AssetBundleDic = new Dictionary<string, AssetBundle>();
        private IDictionary<string, AssetBundle> _BeforeAssetBundleDic = new Dictionary<string, AssetBundle>();

        private VFAssetBundleManager()
        {
        }

        private static VFAssetBundleManager Instance
        {
            get
            {
                return GetInstance<VFAssetBundleManager>();
            }
        }

        static IDictionary<string, AssetBundle> AssetBundleDic
        {
            get
            {
                return Instance._AssetBundleDic;
            }
        }

        static IDictionary<string, AssetBundle> BeforeAssetBundleDic
        {
            get
            {
                return Instance._BeforeAssetBundleDic;
            }
        }

        public static void Load(IVFAssetBundle assetBundle)
        {
            // A path already in the current dictionary is not downloaded again.
            if (!AssetBundleDic.ContainsKey(assetBundle.Path))
            {
                using (WWW www = new WWW(assetBundle.WWWPath))
                {
                    int count = 0;
                    AssetBundle ab = null;
                    // The loop does not yield, so the call holds the calling thread until the
                    // download finishes, reports an error, or passes the read limit.
                    while (ab == null)
                    {
                        if (!string.IsNullOrEmpty(www.error))
                        {
                            Debug.Log("www.error : " + www.error);
                            throw new VFResourceNotFoundException(assetBundle);
                        }
                        if (!www.isDone) continue;
                        // count is checked before each read, so up to 1001 null reads are allowed
                        // before this throws.
                        if (count > 1000)
                        {
                            throw new VFResourceNotFoundException(assetBundle);
                        }
                        ab = www.assetBundle;
                        count++;
                    }
                    AssetBundleDic[assetBundle.Path] = ab;
                }
            }
        }

        public static void Save()
        {
            foreach (KeyValuePair<string, AssetBundle> pair in AssetBundleDic)
            {
                // Assigning by key replaces any bundle already saved under the same path.
                BeforeAssetBundleDic[pair.Key] = pair.Value;
            }
            AssetBundleDic.Clear();
        }

        public static void Unload(IVFAssetBundle assetBundle)
        {
            if (assetBundle == null) return;
            if (!AssetBundleDic.ContainsKey(assetBundle.Path)) return;

            Unload(AssetBundleDic[assetBundle.Path]);
            AssetBundleDic.Remove(assetBundle.Path);
        }

        public static void Unload(AssetBundle assetBundle)
        {
            if (assetBundle == null) return;
            // Passing true also unloads every object that was loaded from the bundle.
            assetBundle.Unload(true);
        }

        public static void UnloadBeforeAssetBundle()
        {
            foreach (KeyValuePair<string, AssetBundle> pair in BeforeAssetBundleDic)
            {
                Unload(pair.Value);
            }
            BeforeAssetBundleDic.Clear();
        }

        public static AssetBundle GetAssetBundle(IVFAssetBundle assetBundle)
        {
            if (assetBundle == null) return null;
            Load(assetBundle);
            // If Load threw, this line is not reached; otherwise the path is in the dictionary.
            return AssetBundleDic[assetBundle.Path];
        }
    }
}
