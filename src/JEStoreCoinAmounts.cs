/*
 * Fills the assigned labels with the small, medium and large pack coin amounts from the current
 * store controller, either every frame or once per enable when getOnce is set.
 */
using UnityEngine;

public class JEStoreCoinAmounts : MonoBehaviour {
	public bool getOnce;

	public UILabel smallPack;
	public UILabel mediumPack;
	public UILabel largePack;

	void OnEnable() {
		if (getOnce) {
			Update();
			// Disabling the component stops later Update calls, so the labels keep the values from
			// this refresh.
			enabled = false;
		}
	}

	void Update() {
		if (smallPack != null) smallPack.text = JESniperStoreController.Current.GetSmallPack.ToString();
		if (mediumPack != null) mediumPack.text = JESniperStoreController.Current.GetMediumPack.ToString();
		if (largePack != null) largePack.text = JESniperStoreController.Current.GetLargePack.ToString();
	}
}
