/*
 * Declares static texture handles for the zukan screens. Four are DlTexture images referenced only
 * by file name, and one is a VFTexture that also names ResourceDirectory.OtokoFileTexture as its
 * directory.
 */
using LANNEZO.Core;
using UnityEngine;

public class OtokoZukanTexture
{
    /// <summary> 女ノ娘ファイル背景 </summary>
    public static readonly IVFTexture OnnaFileBackground = new DlTexture("d2_bg_onnafile.png");
    /// <summary> 図鑑説明テキスト </summary>
    public static readonly IVFTexture ZukanExplanationBackground = new DlTexture("bg_whats_otoko_onna_zukan_ver2.png");
    /// <summary> 図鑑説明ボタン </summary>
    public static readonly IVFTexture ZukanExplanationButton = new DlTexture("button_otoko_onna_zukan_whats_zukan.png");
    /// <summary> 図鑑ランキングボタン</summary>
    public static readonly IVFTexture RankingPulldownBase = new DlTexture("object_otokozukan_pulldown_base_slice.png");
    /// <summary> 男ノ娘ファイル準備中画像 </summary>
    public static readonly IVFTexture OtokofileQuestion = new VFTexture("object_event_icon_otokofile_question.png", ResourceDirectory.OtokoFileTexture);
}
