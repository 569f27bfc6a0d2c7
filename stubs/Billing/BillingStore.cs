// Stand-in for the app store's billing: it knows no product prices unless a test's own call sets
// one, so nothing is ever bought through it.
using System.Collections.Generic;

public static class BillingStore
{
	static readonly Dictionary<string, string> prices = new Dictionary<string, string>();

	static BillingStore() { UnityEngine.Host.Resetting += prices.Clear; }

	/// <summary>For tests only: the price the store would report for the product.</summary>
	public static void SetPrice(string productId, string localizedPrice) { prices[productId] = localizedPrice; }

	/// <summary>The product's price in the player's currency, or "" when the store knows none.</summary>
	public static string GetLocalizedPrice(string productId)
	{
		return prices.TryGetValue(productId, out string price) ? price : string.Empty;
	}
}
