/*
 * Pushes its showScope flag onto the SniperScope singleton, retrying each frame until it exists,
 * then deactivates itself.
 */
using UnityEngine;

public class SniperShowScope : MonoBehaviour {
	public bool showScope;

	
	void OnEnable () {
		if (SniperScope.instance != null)
			SniperScope.instance.showScope = showScope;
	}

	void Update() {
		if (SniperScope.instance != null) {
			SniperScope.instance.showScope = showScope;
			gameObject.SetActive(false);
		}
	}
	
}
