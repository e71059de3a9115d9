/*
 * Loads Unity objects by resource path from an asset bundle or from Resources and caches them on
 * the shared instance. Save moves the current cache into a second table, and a later Load of the
 * same path takes the object back from that table instead of loading it again.
 * UnloadBeforeResource drops the table and asks Unity to unload assets nothing references anymore.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
    public class VFResourceManager : AbstractVFPermanent
    {
        private VFResourceManager() : base() { }

        private IDictionary<string, Object> _ResourceDic = new Dictionary<string, Object>();
        private IDictionary<string, Object> _BeforeResourceDic = new Dictionary<string, Object>();
        private static IDictionary<string, Object> ResourceDic { get { return GetInstance<VFResourceManager>()._ResourceDic; } }
        private static IDictionary<string, Object> BeforeResourceDic { get { return GetInstance<VFResourceManager>()._BeforeResourceDic; } }

        /// <summary>
        /// The cache is keyed by path only, so an object first loaded as one type and then
        /// requested as another fails the cast here.
        /// </summary>
        public static T GetResource<T>(IVFResource resource) where T : Object
        {
            Load<T>(resource);
            return (T)ResourceDic[resource.Path];
        }

        public static void Load<T>(IVFResource resource) where T : Object
        {
            if (ResourceDic.ContainsKey(resource.Path))
            {
                return;
            }
            if (BeforeResourceDic.ContainsKey(resource.Path))
            {
                ResourceDic[resource.Path] = BeforeResourceDic[resource.Path];
                return;
            }
            // The asset bundle flag wins over the download flag; download loading always throws
            // VFUnsupportedException.
            if (resource.IsAssetBundle)
            {
                LoadFromAssetBundle<T>(resource);
            }
            else if (resource.IsDownload)
            {
                LoadFromDownload(resource);
            }
            else
            {
                LoadFromLocal<T>(resource);
            }
        }

        public static void Save()
        {
            // 未使用リソース削除テーブルが存在するか検索
            foreach (KeyValuePair<string, Object> pair in ResourceDic)
            {
                // 未使用リソース削除テーブルに登録
                BeforeResourceDic[pair.Key] = pair.Value;
            }
            ResourceDic.Clear();
        }

        /// <summary>
        /// Clearing the table first lets UnloadUnusedAssets free objects that only this table was
        /// keeping referenced.
        /// </summary>
        public static void UnloadBeforeResource()
        {
            BeforeResourceDic.Clear();
            Resources.UnloadUnusedAssets();
        }

        private static void LoadFromAssetBundle<T>(IVFResource resource) where T : Object
        {
            AssetBundle assetBundle = VFAssetBundleManager.GetAssetBundle(resource.AssetBundle);
            // A null from the bundle becomes VFResourceNotFoundException, so missing assets are
            // never cached.
            Object obj = assetBundle.LoadAsset(resource.FileName, typeof(T));
            if (obj == null)
            {
                throw new VFResourceNotFoundException(resource);
            }
            ResourceDic[resource.Path] = obj;
        }

        private static void LoadFromDownload(IVFResource resource)
        {
            throw new VFUnsupportedException("ダウンロードファイルのロード : " + resource.PathWithExtention);
        }

        private static void LoadFromLocal<T>(IVFResource resource) where T : Object
        {
            T content = Resources.Load<T>(resource.Path);
            if (content == null)
            {
                throw new VFResourceNotFoundException(resource);
            }
            ResourceDic[resource.Path] = content;
        }

    }
}
