/*
 * Groups an icon texture with the episode-type rows the love-part view lists beneath it.
 */
using System.Collections;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// ＬＯＶＥ　ＰＡＲＴ　Ｅｐｉｓｏｄｅ情報ＤＴＯ
/// </summary>
public class StatusPopupLovePartEpisodeDto
{
    public IVFTexture IconImage { get; set; }

    public IList<StatusPopupLovePartEpisodeTypeDto> EpisodeTypeDtoList { get; set; }
}
