/*
 * Drives a group of NGUI tweeners by hand rather than letting them play. Start collects them
 * (every child tweener when useAllChildTweens is set), disables each, samples it at tweenFactor
 * and hides the object. AddTime shows the object again and sets the direction from the sign of its
 * argument. Each UpdateTweens call then moves every tweener's factor by its own rate times the
 * frame time, clamped to 0..1.
 */
using UnityEngine;

public class JEUIGroupTweenControl : MonoBehaviour {
	
	public UITweener[] fadeTweens;
	public float tweenFactor;
	public bool useAllChildTweens=true;
	private bool forward=true;
	
	// Use this for initialization
	void Start () {
		
		if (useAllChildTweens)
		{
			fadeTweens=this.gameObject.GetComponentsInChildren<UITweener>(true);
		}
		
		

		
		for(int i=0; i < fadeTweens.Length; ++i)
		{
			fadeTweens[i].Reset();
			fadeTweens[i].enabled=false;
			fadeTweens[i].Sample(tweenFactor,false);
			fadeTweens[i].tweenFactor=tweenFactor;
		}
		
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void AddTime(float time)
	{
		this.gameObject.SetActive(true);
		forward=time>0;
		tweenFactor=Mathf.Max(0,Mathf.Min(1,tweenFactor+time));
	}
	
	public void SetAlphaTo(float to)
	{
		for (int i=0;i<fadeTweens.Length;i++)
		{
			TweenAlpha alphaTween=(fadeTweens[i] as TweenAlpha);
			if (alphaTween!=null)
			{
				alphaTween.to=to;
			}
		}
	}	
	
	public void UpdateTweens()
	{
		for(int i=0; i < fadeTweens.Length; ++i)
		{
			float fadetime=fadeTweens[i].tweenFactor;
			if (forward)
			{
				// For example, amountPerDelta 2 at 0.016 seconds per frame adds 0.032.
				fadetime+=fadeTweens[i].amountPerDelta*Time.deltaTime;
				fadetime=Mathf.Min(1,fadetime);
			}
			else
			{
				fadetime-=fadeTweens[i].amountPerDelta*Time.deltaTime;
				fadetime=Mathf.Max(0,fadetime);
			}
			fadeTweens[i].Sample(fadetime,false);
			fadeTweens[i].tweenFactor=fadetime;
		}
	}
}
