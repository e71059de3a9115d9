/*
 * Texture resources. The abstract base fixes the Images directory and loads a Texture2D through
 * VFTextureManager, and VFTexture supplies its name, local directory and optional server directory
 * per instance.
 */
using UnityEngine;

namespace LANNEZO.Core {
    public abstract class AbstractVFTexture : AbstractVFResource, IVFTexture {
        protected AbstractVFTexture() {
        }

        public Texture2D GetTexture() {
            return VFTextureManager.GetTexture(this);
        }

        #region AbstractVFResource implementation

        protected override IVFLocalDirectory LocalDir {
            get {
                return VFResourceDirectory.Images;
            }
        }

        #endregion
    }

    /// <summary>
    /// Texture。
    /// </summary>
    public class VFTexture : AbstractVFTexture {
        private string _Name;

        private IVFLocalDirectory _LocalDir;

        private IVFServerDirectory _ServerDir;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="name">名前。</param>
        /// <param name="localDir">ローカルファイルのディレクトリ情報。指定が無い場合は初期値が使われる。</param>
        /// <param name="serverDir">サーバーファイルのディレクトリ情報。</param>
        public VFTexture(string name, IVFLocalDirectory localDir = null, IVFServerDirectory serverDir = null) {
            _Name = name;
            // A null localDir falls back to Images, the same directory the base class uses.
            _LocalDir = localDir ?? VFResourceDirectory.Images;
            // Optional; without it the inherited Url stays null.
            _ServerDir = serverDir;
        }

        #region AbstractVFResource

        protected override string Name {
            get {
                return _Name;
            }
        }

        /// <summary>
        /// Overrides the base's fixed Images directory, so paths follow the directory given to the
        /// constructor.
        /// </summary>
        protected override IVFLocalDirectory LocalDir {
            get {
                return _LocalDir;
            }
        }

        protected override IVFServerDirectory ServerDir {
            get {
                return _ServerDir;
            }
        }

        #endregion
    }
}
