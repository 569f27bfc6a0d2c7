/*
 * Shows a floating income popup above this object and plays it through keyframes. In
 * fadeTimeAmount, x is the alpha and y is the duration in seconds; offsets and sizeScales are
 * indexed in step with it. When the normalised time passes 1, the popup adds amounts[0..2] to the
 * EconomyManager resources. It then either restarts, if continuous is set, or stops drawing.
 */
using UnityEngine;
using System.Collections.Generic;

public class EconomyIncome : EconomyModifier {

	private float executionTime = 0;
	private float executionTimeFullTime = 0;
	private float invExecutionTotalTime = 0;
	private int advancedFrame = -1;
	public Vector3 intialOffset = new Vector3(0, 2.3f, 0);
	public List<Vector3> offsets = new List<Vector3>();
	public List<Vector2> fadeTimeAmount = new List<Vector2>();
	public float intialFadeLevel = 0;
	public Vector2 intialSizeScale = new Vector2(1, 1);
	public List<Vector2> sizeScales = new List<Vector2>();
	
	public Texture background;
	public Vector2 backgroundSize = new Vector2(50, 50);
	
	public Texture icon;
	public Vector2 iconSize = new Vector2(5, 5);
	public Vector2 iconOffset = new Vector2(1, 1);
	
	public string text = string.Empty;
	public Color textColor;
	public Vector2 textSize = new Vector2(20, 20);
	public Vector2 textOffset = new Vector2(1, 1);
	
	public bool continuous = false;

	public bool goTopRight = true;
	
	// For seamless and smooth gui change
	public Color colorStart;
	public Color colorEnd;
	
	private bool running = true;
	
	// Use this for initialization
	void Start () {
		
		for(int i = 0; i < fadeTimeAmount.Count; i++)
		{
			invExecutionTotalTime += fadeTimeAmount[i].y;
		}
		// The sum of all durations is turned into its reciprocal. For example, durations of 0.5
		// and 1.5 give 0.5, so executionTime reaches 1 after two seconds.
		invExecutionTotalTime = 1 / invExecutionTotalTime;
	
	}
	
	void OnGUI()
	{
		if(!running)
			return;
		
		// The payout happens on the first OnGUI call after the animation has finished. It reads
		// amounts[0] to amounts[2], and EconomyManager.Add ignores any amount that is not
		// positive.
		if(executionTime > 1)
		{
			if(continuous)
			{
				executionTime = 0;
				executionTimeFullTime = 0;
			}
			else
			{
				running = false;
			}
			EconomyManager.Add(0, amounts[0]);
			EconomyManager.Add(1, amounts[1]);
			EconomyManager.Add(2, amounts[2]);
			
			return;
		}
		
		float time = 0;
		float Intensity = intialFadeLevel;
		Vector2 SizeScale = intialSizeScale;
		Vector3 pOffset = intialOffset;
		
		float transitionamount = 0;
		bool specialcase = false;
		// This loop finds the keyframe segment that holds the elapsed seconds and blends from the
		// previous keyframe toward keyframe i. Example: with durations 1 and 1 and 1.25 seconds
		// elapsed, transitionamount is 0.75. The intensity is then 0.25 of keyframe 1 plus 0.75 of
		// keyframe 0.
		for(int i = 0; i < fadeTimeAmount.Count; i++)
		{
			time += fadeTimeAmount[i].y;
			if(executionTimeFullTime <= time)
			{
				transitionamount = (time - executionTimeFullTime) / fadeTimeAmount[i].y;
				Intensity = (1 - transitionamount) * fadeTimeAmount[i].x + Intensity * transitionamount;
				SizeScale = (1 - transitionamount) * sizeScales[i] + SizeScale * transitionamount;
				pOffset = (1 - transitionamount) * offsets[i] + pOffset * transitionamount;
				break;
			}
			Intensity = fadeTimeAmount[i].x;
			SizeScale = sizeScales[i];
			pOffset = offsets[i];
			
			// This flag is set once the second-to-last keyframe is passed, which means the popup
			// is in the final segment.
			if(goTopRight && i == fadeTimeAmount.Count - 2)
				specialcase = true;
		}
		
		int storedGUIDepth = GUI.depth;
		GUI.depth = 1000;
		
		Vector3 screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position + pOffset);
		
		// WorldToScreenPoint counts y from the bottom of the screen, while GUI rectangles count
		// from the top, so y is flipped.
		screenPoint.y = Screen.height - screenPoint.y;
		
		if(specialcase)
		{
			// In the final segment, the point slides from the object toward the screen's top-right
			// corner as transitionamount falls from 1 to 0.
			screenPoint = (1 - transitionamount) * (new Vector3(Screen.width, 0, 0)) + screenPoint * transitionamount;
		}
		
		// Smooth the color
		colorStart.a = Intensity;
		GUI.color = colorStart;
		
		Vector2 sizeBackground = backgroundSize;
		
		sizeBackground.Scale(SizeScale);
		
		// These subtractions centre the scaled background on the point.
		screenPoint.x -= sizeBackground.x / 2.0f;
		screenPoint.y -= sizeBackground.y / 2.0f;
		
		if(background != null)
			GUI.DrawTexture(new Rect(screenPoint.x, screenPoint.y, sizeBackground.x, sizeBackground.y), background);
		
		Vector2 sizeIcon =  iconSize;
		sizeIcon.Scale(SizeScale);
		Vector2 offsetIcon = iconOffset;
		offsetIcon.Scale(SizeScale);
		if(icon != null)
			GUI.DrawTexture(new Rect(screenPoint.x + offsetIcon.x, screenPoint.y + offsetIcon.y, sizeIcon.x, sizeIcon.y), icon);
		
		textColor.a = Intensity;
		GUI.color = textColor;
		Vector2 sizeText =  textSize;
		sizeText.Scale(SizeScale);
		Vector2 offsetText = textOffset;
		offsetText.Scale(SizeScale);
		if(text != string.Empty)
			GUI.Label(new Rect(screenPoint.x + offsetText.x, screenPoint.y + offsetText.y, sizeText.x, sizeText.y), text, GUIStyle.none);
		
		GUI.color = Color.white;
		
		// Time advances only while OnGUI runs, and once a frame although OnGUI can run several
		// times per frame.
		if(advancedFrame != Time.frameCount)
		{
			advancedFrame = Time.frameCount;
			// executionTime advances in normalised units, while executionTimeFullTime advances in
			// seconds for the keyframe lookup.
			executionTime += Time.deltaTime * invExecutionTotalTime;
			executionTimeFullTime += Time.deltaTime;
		}
		
		GUI.depth = storedGUIDepth;
	}
}
