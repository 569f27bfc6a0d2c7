/*
 * Shows a purchase's localized price in the label on enable, and switches between one object when
 * a price exists and another when it is empty.
 */
using UnityEngine;

public class JEStoreLocalizedPrice : MonoBehaviour {
	public JESniperStore.AllPurchases purchase;
	public UILabel label;

	public GameObject activeObject;
	public GameObject noInfoFoundObject;

	void OnEnable() {
		var localizedPrice = JESniperStoreController.GetLocalizedPrice(purchase);
		if (label != null) {
			label.text = localizedPrice;
		}
		if (activeObject != null) {
			activeObject.SetActive(localizedPrice != string.Empty);
		}
		if (noInfoFoundObject != null) {
			noInfoFoundObject.SetActive(localizedPrice == string.Empty);
		}
	}
}
