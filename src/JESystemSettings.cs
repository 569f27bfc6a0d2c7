/*
 * Chooses and applies the render resolution. Init reads the stored resolution level, captures the
 * startup resolution, the aspect ratio and the screen size in inches once, and flags tablet-like
 * aspect ratios. After that, each LateUpdate calls SetScreenRes, which scales the startup
 * resolution by the current level and calls Screen.SetResolution only when the target changes. It
 * also saves the level whenever it differs from the previous one.
 */
using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class JESystemSettings : MonoBehaviour
{
	public static bool isIpad = false;
	
	public enum JEResolutionLevel 
	{
		small,
		medium,
		normal,
		pixelPerfect
	};
	
	public JEResolutionLevel debugCurrentlySetResolutionLevel = JEResolutionLevel.pixelPerfect;
	
	public static JEResolutionLevel currentScreenRes = JEResolutionLevel.normal;
	
	/// <summary>
	/// Holds the last saved level, so LateUpdate writes to storage only when the level changes.
	/// </summary>
	static JEResolutionLevel lastScreenRes = JEResolutionLevel.normal;
	
	public bool inGame = true;
	public int targetFrameRate = 60;
		
	public bool fullscreen = true;
	
	public int width = 800;
	public int height = 600;
		
	
	public int minimumAllowedHeight = 240;
	
	private int lastWidth;
	private int lastHeight;
	
	float resolutionUpdate = 10;

	bool setAtUpdate = false;
	
	public static float screenSizeInches = 5.0f;
	
	static float aspect = 1.0f;
	
	/// <summary>
	/// Captured only once per session, so later resolution changes never feed back into the
	/// scaling.
	/// </summary>
	static Resolution startupRes;	
	static bool startupResSet = false;
	
	static bool inited = false;
	
	public string deviceModel;
	
	void Awake()
	{
		startX = Screen.currentResolution.width;
		startY = Screen.currentResolution.height;
	}
	
	void OnDisable()
	{
		Init();
	}
	
	
	void Update()
	{	
		// Only the two landscape orientations are mirrored; portrait or face-up readings leave the
		// screen orientation as it is.
		DeviceOrientation orientation = Input.deviceOrientation;
		
		if(orientation == DeviceOrientation.LandscapeLeft)
		{			
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		else if(orientation == DeviceOrientation.LandscapeRight)
		{				
			Screen.orientation = ScreenOrientation.LandscapeRight;
		}
	}
	
	int startX;
	int startY;
	
	public void Init()
	{
		inited = true;
		
		try{
			// The stored integer is converted to a string and parsed as the enum. If anything
			// throws, the catch block falls back to normal.
			int currentRes = (int)System.Enum.Parse(typeof(JEResolutionLevel), Assets.Scripts.System.Security.JEDataAccess.GetInt("currentScreenRes", (int)JEResolutionLevel.normal).ToString());
			
			JESystemSettings.currentScreenRes = (JEResolutionLevel)currentRes;
			lastScreenRes = (JEResolutionLevel)currentRes;
		}catch(System.Exception){
			int temp = (int)JEResolutionLevel.normal;
			
			JESystemSettings.currentScreenRes = (JEResolutionLevel)temp;
			lastScreenRes = (JEResolutionLevel)temp;
		}
		
		if (!startupResSet) 
		{
			
			// When dpi is unknown (zero), screenSizeInches keeps its default of 5. As an example,
			// 1920×1080 at 400 dpi is 4.8 by 2.7 inches, which gives a diagonal of about 5.5.
			if (Screen.dpi > 0.01f)
			{
				float widthInches = Screen.width / Screen.dpi;
				float heightInches = Screen.height / Screen.dpi;
				
				
				screenSizeInches = Mathf.Sqrt(widthInches * widthInches + heightInches * heightInches);
	
			}else{
				
			}
		
			startupRes = Screen.currentResolution;
			
			aspect = (float)Screen.currentResolution.width / Screen.currentResolution.height;
			
		}	
		
		startupResSet = true;
		
		float T0 = 1.3233334f;
		float T1 = 1.3433334f;
		
		float P0 = 0.74f;
		float P1 = 0.76f;
				
		// Matches aspect ratios near 4:3 (about 1.333) in landscape or 3:4 (0.75) in portrait.
		isIpad = (aspect > T0 && aspect < T1) || (aspect > P0 && aspect < P1);
	}
	
	public void SetScreenRes(bool force)
	{	
		if(Application.targetFrameRate != targetFrameRate)
			Application.targetFrameRate = targetFrameRate;
		
		int resolutionY = height;
		int resolutionX =  width;
		
		debugCurrentlySetResolutionLevel = currentScreenRes;
		
		if(inGame)
		{
				
			switch(currentScreenRes)
			{
			case JEResolutionLevel.small :
					// Small uses a quarter of each dimension; 2048×1536 becomes 512×384.
					resolutionY = (int)(startupRes.height/4.0f);
					resolutionX = (int)(startupRes.width/4.0f);
				break;
			case JEResolutionLevel.medium :	
					resolutionY = (int)(startupRes.height/2.0f);
					resolutionX = (int)(startupRes.width/2.0f);
				break;
			case JEResolutionLevel.normal :		
					// Normal is capped by the configured width and height.
					resolutionY = Mathf.Min(startupRes.height, height);
					resolutionX = Mathf.Min(startupRes.width, width);
				break;
			case JEResolutionLevel.pixelPerfect :
					resolutionY = startupRes.height;
					resolutionX = startupRes.width;
				break;
			}	
		}
			
		// The height never drops below minimumAllowedHeight, even at the small level.
		resolutionY = Mathf.Max(minimumAllowedHeight, resolutionY);
		
		if(force || (lastHeight != resolutionY) || (lastWidth != resolutionX))
		{
			aspect = (float)Screen.currentResolution.width / Screen.currentResolution.height;
			// The width is rebuilt from the height and the current aspect, so resolutionX only
			// serves to detect a change.
			int newWidth = Mathf.RoundToInt(resolutionY * aspect);
			
			Screen.SetResolution(newWidth, resolutionY, fullscreen);
			
						
			// Forced calls leave the last values untouched, so the next unforced call still
			// compares against the earlier target.
			if(!force)
			{
				lastHeight = resolutionY;
				lastWidth = resolutionX;
			}
			
			resolutionUpdate = 10;
		}
	}
	
	void LateUpdate()
	{   		
		// Init runs at the first LateUpdate, whether or not the display resolution has changed
		// since Awake.
		if(!inited)
		{
			Init();
		}
		else
		{
		resolutionUpdate -= Time.deltaTime;
		
		SetScreenRes(false);
		
		if(currentScreenRes != lastScreenRes)
		{
			lastScreenRes = currentScreenRes;
			Assets.Scripts.System.Security.JEDataAccess.SetInt("currentScreenRes", (int)currentScreenRes);
		}
		
		}
	}
}
