/*
 * Declares the challenge popup background texture, loaded from the challenge texture directory.
 */
using LANNEZO.Core;

public static class ChallengeTexture
{
    //チャレンジポップアップ背景
    public static readonly IVFTexture Background = new VFTexture("bg_challenge_popup.png", ResourceDirectory.ChallengeTexture, null);
}
