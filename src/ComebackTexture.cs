/*
 * Declares one shared texture descriptor: a PNG in the comeback texture directory.
 */
using LANNEZO.Core;

public static class ComebackTexture
{
    public static readonly IVFTexture Doubtyna = new VFTexture("object_comeback_doubtyna.png", ResourceDirectory.ComebackTexture, null);
}
