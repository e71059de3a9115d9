/*
 * Declares the memo page's sprite atlas. It holds one shared atlas instance, the sprites taken
 * from it, and the name and local directory that the base class reads.
 */
using LANNEZO.Core;

/// <summary>
/// メモページのアトラス
/// </summary>
public class MemoAtlas : AbstractVFResourceAtlas
{
    /// <summary>アトラスの名前</summary>
    private const string AtlasName = "MemoAtlas";
    
    /// <summary>
    /// Every MemoSprite passes this instance to its base constructor. It is declared above the
    /// sprite fields because C# runs static initializers in textual order, so it is set before they
    /// are built.
    /// </summary>
    private static readonly IVFResourceAtlas ResourceAtlas = new MemoAtlas();

    /// <summary>戻るボタン</summary>
    public static readonly IVFSprite BackButton = new MemoSprite("button_note_back_slice");
    /// <summary>メモ</summary>
    public static readonly IVFSprite Memo = new MemoSprite("object_note_base_advanced");
    /// <summary>メモ枠線</summary>
    public static readonly IVFSprite Outline = new MemoSprite("object_note_border_line_slice");
    /// <summary>ページ用の背景</summary>
    public static readonly IVFSprite Background = new MemoSprite("bg_note");

    protected override string Name
    {
        get { return AtlasName; }
    }

    protected override IVFLocalDirectory LocalDir
    {
        get { return ResourceDirectory.MemoAtlas; }
    }

    /// <summary>
    /// リソースアトラスのスプライトクラス
    /// </summary>
    private class MemoSprite : VFSprite
    {
        public MemoSprite(string name) : base(ResourceAtlas, name)
        {
        }
    }
}
