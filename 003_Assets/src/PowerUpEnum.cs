/// <summary>
/// Power-up kinds; Magnet, the first member, is the default value.
/// </summary>
public enum PowerUpEnum
{
   Magnet,
   TimeFreeze,
   DoubleCoin,
   Doubler
};
