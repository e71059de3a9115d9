/*
 * Texture named by the caller and tied to the persistent download directory.
 */
using LANNEZO.Core;

/// <summary>
/// Downloadしたテクスチャ
/// </summary>
public class DlTexture : VFTexture {
    public DlTexture(string name) : base(name, VFDownloadDirectory.Persistent, null) {

    }
}
