using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The timed offers: the offers requested run one after another, each for offerTime seconds from
/// when the one before ended (the first from when it was first asked about).
/// </summary>
public static class JEOfferManager
{
	public enum Offers
	{
		None,
		StarterPack,
		CoinDoubler
	}

	public static float offerTime = 3600.0f;
	public static List<Offers> requestedOffers = new List<Offers>();
	static int active;
	static float activeSince = -1.0f;

	static void Advance()
	{
		if (active >= requestedOffers.Count)
			return;
		if (activeSince < 0.0f)
			activeSince = Time.realtimeSinceStartup;
		while (active < requestedOffers.Count && Time.realtimeSinceStartup >= activeSince + offerTime)
		{
			active++;
			activeSince += offerTime;
		}
	}

	public static Offers GetActiveOffer()
	{
		Advance();
		return active < requestedOffers.Count ? requestedOffers[active] : Offers.None;
	}

	public static float GetOfferTimeLeftSeconds()
	{
		Advance();
		return active < requestedOffers.Count ? activeSince + offerTime - Time.realtimeSinceStartup : 0.0f;
	}
}
