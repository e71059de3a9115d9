/*
 * Textures for the comment text box (the base and the name line), both loaded from
 * ResourceDirectory.CommentTexture.
 */
using LANNEZO.Core;

public static class CommentTexture
{
    public static readonly IVFTexture TextBoxBase = new VFTexture("object_story_text_base.png", ResourceDirectory.CommentTexture);
    public static readonly IVFTexture TextBoxNameLine = new VFTexture("object_story_name_line.png", ResourceDirectory.CommentTexture);
}
