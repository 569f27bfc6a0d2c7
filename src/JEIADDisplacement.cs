using UnityEngine;

public class JEIADDisplacement : MonoBehaviour {
	float time = 0;
	public AnimationCurve movementCurve = new AnimationCurve();
	public float amount = 85;
	public bool debug;
	public bool revertPositionOnFailedAd;
	
	public System.Collections.Generic.List<GameObject> move = new System.Collections.Generic.List<GameObject>();
	
	float lastMove = 0;
	// Update is called once per frame
	void Update () 
	{
		float currentMove = 0;
		if(AdMobPluginDemoScript.CheckBannerStatus() 
		|| debug)
		{
			currentMove = movementCurve.Evaluate(time);
			// Curve output is clamped at 1 while the banner is up or debug is set, and at 0
			// otherwise; time stops at the end it reaches, so a long wait there adds no delay.
			if(currentMove >= 1)
				currentMove = 1;
			else
				time += Time.deltaTime;
		}
		else
		{
			currentMove = movementCurve.Evaluate(time);
			if(currentMove <= 0)
				currentMove = 0;
			// Without this, time stays put and the elements keep their shifted position after the
			// banner goes.
			else if(revertPositionOnFailedAd)
				time -= Time.deltaTime;
		}
		var moveAmount = currentMove * amount;
		// Only the change since the last applied offset is added, so positions move by delta. With
		// amount 85, going from 0.5 to 1 adds 42.5 to y.
		moveAmount -= lastMove;
		// Changes of 0.01 or less are skipped, and lastMove is not updated for them.
		if(Mathf.Abs(moveAmount) > 0.01f)
		{
			//if the amount we should change are big enough, lets do it..
			lastMove = currentMove * amount;
			foreach(var go in move)
			{
				var newPos = go.transform.localPosition;
				newPos.y += moveAmount;
				go.transform.localPosition = newPos;
			}
		}
	}
}
