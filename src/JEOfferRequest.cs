/*
 * Adds its offer to the manager's requested list on each enable, skipping duplicates.
 */
using UnityEngine;

public class JEOfferRequest : MonoBehaviour {

	public JEOfferManager.Offers offer;

	void OnEnable()
	{
		if(!JEOfferManager.requestedOffers.Contains (offer)) {
			JEOfferManager.requestedOffers.Add (offer);
		}
	}

}
