/// <summary>
/// The count of coins now in the level (each active JECoin counts itself).
/// </summary>
public static class JECoinSpawn
{
	public static int totalCoins = 0;
}
