/// <summary>
/// What the store sells.
/// </summary>
public class JESniperStore
{
	public enum AllPurchases
	{
		SmallCoinPack,
		MediumCoinPack,
		LargeCoinPack
	}
}
