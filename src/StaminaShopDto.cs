/*
 * One stamina offer: its rate id, coin and stamina amounts, name, caption and icon.
 */
using LANNEZO.Core;

public class StaminaShopDto
{
    public int StaminaRateId { get; set; }
    public int CoinNumber { get; set; }
    public int StaminaNumber { get; set; }
    public string Name { get; set; }
    public string Caption { get; set; }
    public IVFTexture Icon { get; set; }
}
