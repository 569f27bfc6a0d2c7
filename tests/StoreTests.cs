/*
 * Covers the store widgets. Coin pack labels read from the store controller, a localized price
 * falls back when the billing store has none, and offers are requested and followed over time.
 * ClearOffers resets the offer manager's static state, including two private fields through
 * reflection, because statics carry over between tests.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class StoreTests : EngineTest
{
	[Fact]
	public void CoinAmountsShowTheThreePackSizes()
	{
		// Only the medium pack is overridden, to 123; the small and large labels show the
		// controller's own 5000 and 100000.
		Create<JESniperStoreController>().mediumPack = 123;
		JEStoreCoinAmounts amounts = Make<JEStoreCoinAmounts>(a =>
		{
			a.smallPack = Create<UILabel>();
			a.mediumPack = Create<UILabel>();
			a.largePack = Create<UILabel>();
		});
		Host.Step();
		Assert.Equal(new[] { "5000", "123", "100000" }, new[] { amounts.smallPack.text, amounts.mediumPack.text, amounts.largePack.text });
	}

	[Theory]
	[InlineData("")]
	[InlineData("1,99 €")]
	public void LocalizedPriceShowsTheStoresPriceOrTheFallback(string price)
	{
		if (price != "") BillingStore.SetPrice("MediumCoinPack", price);
		JEStoreLocalizedPrice shown = Make<JEStoreLocalizedPrice>(p =>
		{
			p.purchase = JESniperStore.AllPurchases.MediumCoinPack;
			p.label = Create<UILabel>();
			p.activeObject = new GameObject();
			p.noInfoFoundObject = new GameObject();
		});
		Assert.Equal(price, shown.label.text);
		Assert.Equal(price != "", shown.activeObject.activeSelf);
		Assert.Equal(price == "", shown.noInfoFoundObject.activeSelf);
	}

	static void ClearOffers()
	{
		// An offer time of 3600 seconds means each offer runs for one hour in the checks below.
		JEOfferManager.offerTime = 3600f;
		JEOfferManager.requestedOffers.Clear();
		typeof(JEOfferManager).GetField("active", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		typeof(JEOfferManager).GetField("activeSince", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1f);
	}

	[Fact]
	public void OfferRequestRequestsItsOfferOnce()
	{
		ClearOffers();
		JEOfferRequest request = Make<JEOfferRequest>(r => r.offer = JEOfferManager.Offers.CoinDoubler);
		// Disabling and re-enabling must not queue the offer again, so the list holds a single
		// entry.
		request.gameObject.SetActive(false);
		request.gameObject.SetActive(true);
		Assert.Equal(new[] { JEOfferManager.Offers.CoinDoubler }, JEOfferManager.requestedOffers);
	}

	[Fact]
	public void OfferObjectFollowsItsOfferAndShowsTheTimeLeft()
	{
		ClearOffers();
		// CoinDoubler is queued second, so it is inactive at first. It turns active once
		// StarterPack's 3600 seconds pass. Halfway through its own hour the label reads 00:30:00.
		// After the second 1800 seconds its hour is over.
		JEOfferManager.requestedOffers.AddRange(new[] { JEOfferManager.Offers.StarterPack, JEOfferManager.Offers.CoinDoubler });
		JEOfferObject offer = Make<JEOfferObject>(o =>
		{
			o.offerTrigger = JEOfferManager.Offers.CoinDoubler;
			o.offerActive = Trig();
			o.offerInactive = Trig();
			o.offerTimeLeft = Create<UILabel>();
		});
		Host.Step(1f);
		Assert.True(On(offer.offerInactive) && !On(offer.offerActive));
		Host.Step(3600f);
		Assert.True(On(offer.offerActive));
		Host.Step(1800f);
		Assert.Equal("00:30:00", offer.offerTimeLeft.text);
		((GameObject)offer.offerInactive.activate[0]).SetActive(false);
		Host.Step(1800f);
		Assert.True(On(offer.offerInactive));
	}
}
