/*
 * On click, notifies any OnFullButtonClick subscriber with this button, then calls
 * JEGUIButtonManager.Back.
 */
using UnityEngine;

public class JEBackButton : MonoBehaviour {
	public delegate void NotificationStatus(JEBackButton sender);
	
	public NotificationStatus OnFullButtonClick;
	
	public void OnClick()
	{
		if (OnFullButtonClick!=null)
			OnFullButtonClick(this);

		JEGUIButtonManager.Back();
		Debug.Log("Backbutton pressed - stepping back");
	}
}
