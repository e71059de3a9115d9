/*
 * Holds one shared handle per background music file, each created once when the class is first
 * used. Grouped by the lap comments, nearly every handle resolves its file in the persistent
 * download directory. Field names and file names do not always match, so check the file string
 * rather than the field name when swapping tracks.
 */
using LANNEZO.Core;

public static class ResourceBGM
{
    // 1周目用
    public static readonly IVFResourceBGM BGM01 = new VFBGM("bgm01.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM02 = new VFBGM("bgm02.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM03 = new VFBGM("bgm03.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM04 = new VFBGM("bgm04.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM05 = new VFBGM("bgm05.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM06 = new VFBGM("bgm06.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM07 = new VFBGM("bgm07.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM08 = new VFBGM("bgm08.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM09 = new VFBGM("bgm09.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM10 = new VFBGM("bgm10.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM BGM11 = new VFBGM("bgm11.mp3", VFDownloadDirectory.Persistent);

    // 2周目
    public static readonly IVFResourceBGM D2BGM01 = new VFBGM("d2_bgm01.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM D2BGM07 = new VFBGM("d2_bgm07.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM D2BGM08 = new VFBGM("d2_bgm08.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM D2BGM14 = new VFBGM("d2_bgm14.mp3", VFDownloadDirectory.Persistent);

    // 3週目
    public static readonly IVFResourceBGM D3BGM14 = new VFBGM("d3_bgm14.mp3", VFDownloadDirectory.Persistent);

    /// <summary>
    /// Only this track reads from VFResourceDirectory.SE rather than the persistent download
    /// directory the others use.
    /// </summary>
    public static readonly IVFResourceBGM BGM14 = new VFBGM("bgm14.mp3", VFResourceDirectory.SE);

    // ADTルートBGM
    public static readonly IVFResourceBGM ADTBGM01 = new VFBGM("d3_bgm01.mp3", VFDownloadDirectory.Persistent);
    /// <summary>
    /// The ADT fields load d3_ files, and ADTBGM14 names the same d3_bgm14.mp3 as D3BGM14, so those
    /// two fields point at one file.
    /// </summary>
    public static readonly IVFResourceBGM ADTBGM07 = new VFBGM("d3_bgm07.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM ADTBGM08 = new VFBGM("d3_bgm08.mp3", VFDownloadDirectory.Persistent);
    public static readonly IVFResourceBGM ADTBGM14 = new VFBGM("d3_bgm14.mp3", VFDownloadDirectory.Persistent);
}
