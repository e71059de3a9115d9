/// <summary>
/// Three present kinds, Ticket, Coin and Stamina, numbered 1 to 3.
/// </summary>
public enum PresentType
{
    Ticket = 1,
    Coin = 2,
    Stamina = 3
}
