/*
 * Fixed tree of local resource directories, never counted as downloads. Root has an empty name and
 * is the parent of Atlas, Images, Audio, Font, Animation and Prefab, with BGM and SE placed under
 * Audio. StreamingAssets is a separate root that holds Unity's streaming assets path.
 */
using UnityEngine;

namespace LANNEZO.Core {
    /// <summary>
    /// リソースディレクトリ。
    /// </summary>
    public class VFResourceDirectory : AbstractVFLocalDirectory {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="parent">親ディレクトリ情報。</param>
        /// <param name="name">名前。</param>
        public VFResourceDirectory(VFResourceDirectory parent, string name) {
            if (parent == null) {
                throw new VFArgumentNullException("parent");
            }
            if (name == null) {
                throw new VFArgumentNullException("name");
            }
            _Parent = parent;
            _Name = name;
        }

        /// <summary>
        /// Root constructor with no parent; Root itself is built with an empty name.
        /// </summary>
        private VFResourceDirectory(string name = "") {
			_Name = name;
		}

        public static readonly VFResourceDirectory
            StreamingAssets = new VFResourceDirectory(Application.streamingAssetsPath);

        public static readonly VFResourceDirectory
            Root = new VFResourceDirectory(string.Empty);

        /// <summary>
        /// Static fields initialize in textual order, so Root must stay above its children and
        /// Audio must stay above BGM and SE. Otherwise the parent is still null when a child is
        /// built, and the constructor throws during type initialization.
        /// </summary>
        public static readonly VFResourceDirectory
            Atlas = new VFResourceDirectory(Root, "Atlas");
							
		public static readonly VFResourceDirectory
			Images = new VFResourceDirectory(Root, "Images");
							
		public static readonly VFResourceDirectory
			Audio = new VFResourceDirectory(Root, "Audio");
									
		public static readonly VFResourceDirectory
			BGM = new VFResourceDirectory(Audio, "BGM");
									
		public static readonly VFResourceDirectory
			SE = new VFResourceDirectory(Audio, "SE");
									
		public static readonly VFResourceDirectory
			Font = new VFResourceDirectory(Root, "Font");
									
		public static readonly VFResourceDirectory
			Animation = new VFResourceDirectory(Root, "Animation");
									
		public static readonly VFResourceDirectory
			Prefab = new VFResourceDirectory(Root, "Prefabs");

		private IVFLocalDirectory _Parent;
		protected override IVFLocalDirectory Parent {
			get {
				return _Parent;
			}
		}

		private string _Name;
		protected override string Name {
			get {
				return _Name;
			}
		}

        /// <summary>
        /// Sealed as false, replacing the parent walk in the base class.
        /// </summary>
        public sealed override bool IsDownload {
            get {
                return false;
            }
        }
    }
}
