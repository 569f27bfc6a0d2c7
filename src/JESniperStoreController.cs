using Assets.Scripts.System.Security;
using UnityEngine;

/// <summary>
/// The store: the coins in each pack, the prices the app store reports, and how often each
/// product was bought ("purchase" plus its name), with its save section.
/// </summary>
public class JESniperStoreController : MonoBehaviour
{
	public static JESniperStoreController Current;

	public int smallPack = 5000;
	public int mediumPack = 30000;
	public int largePack = 100000;

	public int GetSmallPack
	{
		get { return smallPack; }
	}

	public int GetMediumPack
	{
		get { return mediumPack; }
	}

	public int GetLargePack
	{
		get { return largePack; }
	}

	void Awake()
	{
		Current = this;
	}

	/// <summary>The price in the player's currency, or empty when the store knows none.</summary>
	public static string GetLocalizedPrice(JESniperStore.AllPurchases purchase)
	{
		return BillingStore.GetLocalizedPrice(purchase.ToString());
	}

	public static int SerializePurchases(byte[] data, int startPos)
	{
		return JEDataSerialization.SerializeSaved(data, startPos, "purchase", typeof(JESniperStore.AllPurchases));
	}

	public static int DeserializePurchases(byte[] data, int startPos)
	{
		return JEDataSerialization.DeserializeSaved(data, startPos, "purchase", typeof(JESniperStore.AllPurchases));
	}
}
