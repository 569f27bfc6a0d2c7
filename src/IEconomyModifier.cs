using UnityEngine;

/// <summary>
/// What every economy modifier can do: show its change of resources at an object, or in the GUI.
/// </summary>
public interface IEconomyModifier {
	void ShowModificationAt( GameObject obj );
	void ShowModificationAtGUI();
}
