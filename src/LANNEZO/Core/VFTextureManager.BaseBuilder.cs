/*
 * Loads Texture2D objects by path from an asset bundle, a downloaded file or Resources, and caches
 * them on the shared instance. Save moves the cached textures into a second table and empties the
 * cache. Unlike the resource manager, Load does not look in that table, so textures are loaded
 * again. UnloadBeforeTexture clears the table and asks Unity to unload assets nothing references
 * anymore.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
namespace LANNEZO.Core
{
    public class VFTextureManager : AbstractVFPermanent
    {
        public static UnityEngine.Texture2D GetTexture(IVFTexture texture)
        {
            Load(texture);
            // Each branch of Load either stores the path or throws, so this lookup follows a
            // successful Load.
            return TextureDic[texture.Path];
        }

        public static void Load(IVFTexture texture)
        {
            if (TextureDic.ContainsKey(texture.Path))
            {
                return;
            }
            // The asset bundle flag wins over the download flag, and Resources is used only when
            // neither is set.
            if (texture.IsAssetBundle)
            {
                LoadFromAssetBundle(texture);
            }
            else if (texture.IsDownload)
            {
                LoadFromDownload(texture);
            }
            else
            {
                LoadFromLocal(texture);
            }
        }

        /// <summary>
        /// Destroys at once with destroying assets allowed, then drops the cache entry; null or
        /// uncached textures are ignored.
        /// </summary>
        public static void UnloadImmediate(IVFTexture texture)
        {
            if (texture == null)
            {
                return;
            }
            if (!TextureDic.ContainsKey(texture.Path))
            {
                return;
            }
            UnityEngine.Object.DestroyImmediate(TextureDic[texture.Path], true);
            TextureDic.Remove(texture.Path);
        }

        public static void Save()
        {
            // 未使用リソース削除テーブルが存在するか検索
            foreach (KeyValuePair<string, Texture2D> pair in TextureDic)
            {
                // 未使用リソース削除テーブルに登録
                BeforeTextureDic[pair.Key] = pair.Value;
            }
            TextureDic.Clear();
        }

        public static void UnloadBeforeTexture()
        {
            BeforeTextureDic.Clear();
            Resources.UnloadUnusedAssets();
        }

        private static void LoadFromAssetBundle(IVFTexture texture)
        {
            AssetBundle assetBundle = VFAssetBundleManager.GetAssetBundle(texture.AssetBundle);
            Texture2D content = assetBundle.LoadAsset(texture.FileName, typeof(Texture2D)) as Texture2D;
            if (content == null)
            {
                throw new VFResourceNotFoundException(texture);
            }
            TextureDic[texture.Path] = content;
        }

        private static void LoadFromDownload(IVFTexture texture)
        {
            byte[] imageBytes = null;
            // Any exception in this block, including one from the reset in the missing-file
            // branch, is replaced by VFResourceNotFoundException.
            try
            {
                if (File.Exists(texture.PathWithExtention))
                {
                    using (FileStream readStream = new FileStream(texture.PathWithExtention, FileMode.Open))
                    {
                        imageBytes = new byte[readStream.Length];
                        readStream.Read(imageBytes, 0, (int)readStream.Length);
                    }
                }
                else
                {
                    Debug.Log("Resource Not Found:" + texture.PathWithExtention);

                    // In a non-debug Actual environment, a missing downloaded file starts the
                    // episode ID query, whose callback resets the download progress and shows the
                    // data-broken popup.
                    if (!VFSettingManager.Config.IsDebug && VFSettingManager.Config.Environment == VFEnvironment.Actual)
                    {
                        // DLしたけどデータがなかった場合はダウンロード途中から進めない。
                        // ダウンロードの進捗をリセットする必要あり
                        new AllEpisodeIdListDao((AllEpisodeIdDto allEpisodeIdDto) =>
                        {
                            DownloadPrefs.ResetDownloadPrefs(allEpisodeIdDto);

                            ErrorPopupBuildHelper.CreateDataBrokenPopup();
                        }).Execute();
                    }
                }

            }
            catch
            {
                throw new VFResourceNotFoundException(texture);
            }

            // The 4 by 4 size is only a starting point, since LoadImage resizes the texture to the
            // decoded image; mipmaps are off and edges clamp.
            Texture2D content = new Texture2D(4, 4, TextureFormat.ARGB32, false);
            ImageConversion.LoadImage(content, imageBytes);
            content.wrapMode = TextureWrapMode.Clamp;
            content.filterMode = FilterMode.Bilinear;
            content.Apply();
            TextureDic[texture.Path] = content;
        }

        private static void LoadFromLocal(IVFTexture texture)
        {
            Texture2D content = Resources.Load<Texture2D>(texture.Path);
            if (content == null)
            {
                throw new VFResourceNotFoundException(texture);
            }
            TextureDic[texture.Path] = content;
        }

        private VFTextureManager() : base() { }

        private IDictionary<string, Texture2D> _TextureDic = new Dictionary<string, Texture2D>();
        private IDictionary<string, Texture2D> _BeforeTextureDic = new Dictionary<string, Texture2D>();

        private static IDictionary<string, Texture2D> TextureDic { get { return GetInstance<VFTextureManager>()._TextureDic; } }
        private static IDictionary<string, Texture2D> BeforeTextureDic { get { return GetInstance<VFTextureManager>()._BeforeTextureDic; } }


    }
}
