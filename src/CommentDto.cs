/*
 * Holds one comment for CommentSearchEffect: the message, an optional speaker name, and an
 * optional character animation file, with a flag that picks which directory the file loads from.
 */
using UnityEngine;
using LANNEZO.Core;

public class CommentDto
{
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="text">テキスト</param>
    /// <param name="charaName">キャラ名</param>
    /// <param name="charaLwfFileName">立ち絵ファイル名</param>
    /// <param name="isDlCharaLwf">立ち絵ファイルがダウンロードファイルならtrue</param>
    public CommentDto(IVFMessage text = null, IVFMessage charaName = null, string charaLwfFileName = null, bool isDlCharaLwf = false)
    {
        Text = text;
        CharaName = charaName;
        CharaLwfFileName = charaLwfFileName;
        IsDlCharaLwf = isDlCharaLwf;
    }

    /// <summary>
    /// A null name leaves out the name label and name line, and places the message higher.
    /// </summary>
    public IVFMessage CharaName { get; set; }
    public IVFMessage Text { get; set; }
    public string CharaLwfFileName { get; set; }
    public bool IsDlCharaLwf { get; set; }
}
