/*
 * Holds the button whose onClick JESniperAdditiveGameLoading sets to the pause trigger.
 */
using UnityEngine;

public class JEMenuConnector : MonoBehaviour {
	public ButtonClicked connectPauseWithButtonOnClick;

}
