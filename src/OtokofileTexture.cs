/*
 * Holds two shared DlTexture backgrounds, each built once from its file name at class load.
 */
using LANNEZO.Core;

/// <summary>
/// おとこファイルで使用する画像データ
/// </summary>
public class OtokofileTexture
{
    public static readonly IVFTexture OtokoFileBackground = new DlTexture("bg_event_otokofile.png");
    public static readonly IVFTexture OnnaFileBackground = new DlTexture("d2_bg_onnafile.png");
}
