/*
 * One love-part row: CharacterReleaseFlag false shows only a secret cover; otherwise it shows
 * CharaIcon plus chapter lamps.
 */
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ＬＯＶＥ　ＰＡＲＴ　Ｅｐｉｓｏｄｅ　Ｔｙｐｅ情報ＤＴＯ
/// </summary>
public class StatusPopupLovePartEpisodeTypeDto
{
    public bool CharacterReleaseFlag { get; set; }

    public IVFTexture CharaIcon { get; set; }

    public IList<StatusPopupLovePartChapterDto> ChapterDtoList { get; set; }
}
