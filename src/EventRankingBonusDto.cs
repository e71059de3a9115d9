/*
 * Holds one ranking bonus entry: rarity, body text, icon, a flag and its rank range.
 */
using UnityEngine;
using LANNEZO.Core;

public class EventRankingBonusDto
{
    public int Rarity { get; set; }
    public IVFMessage Body { get; set; }
    public IVFTexture Icon { get; set; }
    public bool IsOtokoFile { get; set; }
    public int RankMin { get; set; }
    public int RankMax { get; set; }
}
