using UnityEngine;

public class JECrashFixerOnGUI : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	//some labels... only rendering one frame of.. Bad but works..
	void OnGUI()
	{
		// Draws one tiny white label every GUI pass, restoring the previous colour so other OnGUI
		// drawing is unaffected.
		var col = GUI.color;
		GUI.color = Color.white;
		GUI.Label(new Rect(0,0,25,25),".");
		GUI.color = col;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
