/*
 * Font resources located in the Font resource directory; the UIFont for this resource is obtained
 * from VFFontManager.
 */
using UnityEngine;

namespace LANNEZO.Core {
	public abstract class  AbstractVFResourceFont : AbstractVFResource, IVFResourceFont {
        protected AbstractVFResourceFont() {
        }
		#region AbstractVFResource implementation

		protected override IVFLocalDirectory LocalDir {
			get {
				return VFResourceDirectory.Font;
			}
		}

		#endregion
	
		#region IVFFont implementation

		public UIFont GetUIFont() {
            return VFFontManager.GetUIFont(this);
		}
		
		#endregion
		
	}
}
