/*
 * Declares the background texture for the character file gain popup.
 */
using LANNEZO.Core;

public class CharaFileGainCommonTexture
{
    //キャラファイル獲得ポップアップ背景
    public static readonly IVFTexture CharaFileGainPopupBackground = new DlTexture("bg_gain_otokofile_popup.png");
}
