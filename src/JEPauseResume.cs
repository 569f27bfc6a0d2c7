/*
 * Pauses or resumes play depending on pause: a pausing instance saves the sniper scope's aim state
 * in a static field and turns aiming off, and a resuming one restores it. Each frame it then keeps
 * the time scale and engine pause flag set to match.
 */
using UnityEngine;


public class JEPauseResume : MonoBehaviour
{

	public SniperScope sniperScope = null;
	public bool pause = true;

	private static bool enabledAim = false;
	
	// Use this for initialization
	void Start () 
	{
		if(pause)
		{
			enabledAim = sniperScope.enableAim;
			sniperScope.enableAim = false;
		}else
		{
			sniperScope.enableAim = enabledAim;
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(pause)
		{
			JEEnginePause.SystemPaused = true;
			Time.timeScale = 0;
			if(SniperMouse.Singleton != null)
			{
				SniperMouse.Singleton.firstAccEntry = true;
			}
		}else
		{
			Time.timeScale = 1;
			JEEnginePause.SystemPaused = false;
		}
	}
}
