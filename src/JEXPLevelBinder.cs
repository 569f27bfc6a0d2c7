/*
 * Shows the player's level and XP from GlobalStatistics in labels and a slider, refreshing them
 * every frame. Update compares the current values with the last ones seen. A change in XP shows
 * floating text and fires onXpUp, and a change in level fires onLevelUp.
 */
using UnityEngine;


public class JEXPLevelBinder : MonoBehaviour {

	public float textTimeout = 2.0F;
	
	public string displayString = "Level ";

	public Assets.Scripts.GUI.NGUI.JETextDisplay xpChangedText = null;
	
	public Color textColor = Color.blue;
	
	public AnimationCurve offsetCurve = new AnimationCurve(new Keyframe(0.0F,0.0F),new Keyframe(3.0F,40.0F));
	public AnimationCurve alphaCurve = new AnimationCurve(new Keyframe(1.0F,1.0F),new Keyframe(3.0F,0.0F));
	public AnimationCurve scaleCurve = new AnimationCurve(new Keyframe(0.0F,0.0F),new Keyframe(0.25F,1.0F));
	
	public UILabel level = null;
	public UILabel xp = null;
	public UISlider slider = null;

	public OnTriggerInteraction onXpUp = null;
	public OnTriggerInteraction onLevelUp = null;
	public OnTriggerInteraction maxLevelReached = null;
	
	private int lastLevel = 0;
	private int lastXp = 0;
	
	// Use this for initialization
	void Start () 
	{
		UpdateValues();
		
		// The baseline is recorded after the first refresh, so the starting values are not
		// reported as gains.
		lastLevel = GlobalStatistics.level;
		lastXp = GlobalStatistics.CurrentXp;
	}

	void UpdateValues()
	{
		xpChangedText.hudText.offsetCurve = offsetCurve;
		xpChangedText.hudText.alphaCurve = alphaCurve;
		xpChangedText.hudText.scaleCurve = scaleCurve;

		slider.sliderValue = GlobalStatistics.XpLevelFactor();
		level.text = displayString + GlobalStatistics.level.ToString();
		xp.text = GlobalStatistics.CurrentXp.ToString() + "/" + GlobalStatistics.RequiredXPForNextLevel().ToString();

		// This runs every frame, so maxLevelReached fires again each frame while the player stays
		// at the top level with enough XP.
		if(GlobalStatistics.level >= GlobalStatistics.levelShifts.Length && GlobalStatistics.CurrentXp >= GlobalStatistics.CurrentXpLevelReq)
		{
			maxLevelReached.Trigger();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// For example, if lastXp is 120 and CurrentXp is 150, the floating text reads "+30xp".
		int diff = GlobalStatistics.CurrentXp - lastXp;
		if(diff != 0)
		{
			if(onXpUp)
			{
				onXpUp.OnTrigger(false);
			}
			xpChangedText.hudText.Add("+" + diff.ToString() + "xp", textColor, textTimeout);
			lastXp = GlobalStatistics.CurrentXp;
		}
		
		if(lastLevel != GlobalStatistics.level)
		{
			if(onLevelUp)
			{
				onLevelUp.OnTrigger(false);
			}
			lastLevel = GlobalStatistics.level;
		}
		UpdateValues();
		
	}
}
