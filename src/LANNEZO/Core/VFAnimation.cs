/*
 * Concrete animation resource that holds its name and directories per instance, with the local
 * directory defaulting to Animation.
 */
using UnityEngine;

namespace LANNEZO.Core {
    /// <summary>
    /// Animationクラス。
    /// </summary>
    public class VFAnimation : AbstractVFResourceAnimation {
        private string _Name;

        private IVFLocalDirectory _LocalDir;

        private IVFServerDirectory _ServerDir;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="name">名前。</param>
        /// <param name="localDir">ローカルファイルのディレクトリ情報。指定が無い場合は初期値が使われる。</param>
        /// <param name="serverDir">サーバーファイルのディレクトリ情報。</param>
        public VFAnimation(string name, IVFLocalDirectory localDir = null, IVFServerDirectory serverDir = null) {
            // A name is required because every path and URL in the base class is built from it.
            if (name == null) {
                throw new VFArgumentNullException("name");
            }
            _Name = name;
            // Omitting localDir, or passing null, gives the Animation directory.
            _LocalDir = localDir ?? VFResourceDirectory.Animation;
            // May stay null, in which case the inherited Url also stays null.
            _ServerDir = serverDir;
        }

        #region AbstractVFResource

        protected override string Name {
            get {
                return _Name;
            }
        }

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
