/// <summary>
/// The count of coins now in the level (each active JECoin counts itself), and the factor the
/// Coins talent sets on the coins that drop.
/// </summary>
public static class JECoinSpawn
{
	public static int totalCoins = 0;
	public static float nbrCoinsModifier = 1.0f;
}
