using LANNEZO.Core;

/// <summary>
/// ストーリーマップ画像定義。
/// </summary>
public static class StoryMapSequelPartTexture
{
    /// <summary>
    /// シーケルパート再生状態ベース
    /// </summary>
    public static readonly IVFTexture SequelPlayStatusBase = new VFTexture("object_storymap_sequel_playstatus_base.png", ResourceDirectory.StoryMapTexture, null);
}
