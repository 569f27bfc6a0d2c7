/*
 * Fires one of two interactions depending on whether its offer is the manager's active offer: once
 * on Start, then on each change seen per frame. While active, it also shows the offer's remaining
 * time.
 */
using UnityEngine;

public class JEOfferObject : MonoBehaviour {

	public JEOfferManager.Offers offerTrigger;

	public OnTriggerInteraction offerActive;
	public OnTriggerInteraction offerInactive;

	public UILabel offerTimeLeft;

	private bool offerWasActive;

	// Use this for initialization
	void Start () {
		offerWasActive = (JEOfferManager.GetActiveOffer () == offerTrigger);
		Debug.Log (this.gameObject.name+" triggering on offer "+offerTrigger+" is active "+offerWasActive);
		if(offerWasActive) {
			offerActive.Trigger();
		} else {
			offerInactive.Trigger();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (offerWasActive && offerTimeLeft != null) {
			offerTimeLeft.text = Globals.TimeLeftToString(JEOfferManager.GetOfferTimeLeftSeconds());
		}
		var tempIsActive = (JEOfferManager.GetActiveOffer () == offerTrigger);
		// Comparing against the cached state makes the interactions fire only on transitions, not
		// every frame.
		if (offerWasActive != tempIsActive) {
			offerWasActive = tempIsActive;
			if(offerWasActive) {
				offerActive.Trigger();
			} else {
				offerInactive.Trigger();
			}
		}
	}
}
