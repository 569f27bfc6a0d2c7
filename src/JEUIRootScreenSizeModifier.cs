/*
 * Picks a UI height for affectedRoot from the screen size in inches. Run checks the tiers in order
 * and takes the first whose upToResolution limit the size does not exceed, then sets manualHeight
 * to that tier's value. Both the limits and the heights come from the static globalGroups, filled
 * by whichever instance has globalSettings set. That instance must Awake before the others for its
 * table to affect them.
 */
using UnityEngine;

public class JEUIRootScreenSizeModifier : MonoBehaviour {
	
	public UIRoot affectedRoot;
	public bool globalSettings;
	
	public enum ScreenSizeGroups{
		Sizes_lowest_tier1,
		Sizes_tier2,
		Sizes_tier3,
		Sizes_tier4_everything_else
	}
	[System.Serializable]
	public class Group{
		public ScreenSizeGroups group;
		public int upToResolution = 5;
		public int value = 720;
	}
	public Group[] groups;
	public static Group[] globalGroups = null;

	void Awake () {
		if(globalSettings)
		{
			JEUIRootScreenSizeModifier.globalGroups = groups;
		}
		Run();
	}
	void Run()
	{
		ScreenSizeGroups group = ScreenSizeGroups.Sizes_lowest_tier1;
		// Example: with limits 5, 7 and 10, a size of 6 gives tier2 and a size of 12 gives tier4.
		if(JESystemSettings.screenSizeInches <= FindLimit(ScreenSizeGroups.Sizes_lowest_tier1))
			group = ScreenSizeGroups.Sizes_lowest_tier1;
		else if(JESystemSettings.screenSizeInches <= FindLimit(ScreenSizeGroups.Sizes_tier2))
			group = ScreenSizeGroups.Sizes_tier2;					
		else if(JESystemSettings.screenSizeInches <= FindLimit(ScreenSizeGroups.Sizes_tier3))
			group = ScreenSizeGroups.Sizes_tier3;
		else		
			group = ScreenSizeGroups.Sizes_tier4_everything_else;

		// The first instance with debug set fixes initialDebug, and every later instance reuses it
		// even without debug.
		if(debugEnabled)
		{
			//use the initial set value..
			group = JEUIRootScreenSizeModifier.initialDebug;
		}
		else if(debug)
		{
			group = debugGroup;
			JEUIRootScreenSizeModifier.initialDebug = debugGroup;
			JEUIRootScreenSizeModifier.debugEnabled = true;
		}

		// If no group matches, manualHeight is left unchanged.
		if(affectedRoot != null && globalGroups != null)
		{
			foreach(var myGroup in globalGroups)
			{
				if(myGroup.group == group)
				{
					//found it
					affectedRoot.manualHeight = myGroup.value;
					return;
				}
			}
		}
		return;
	}
	
	int FindLimit(ScreenSizeGroups cGroup)
	{
		if(globalGroups != null)
		{
			foreach(var myGroup in globalGroups)
			{
				if(myGroup.group == cGroup)
				{
					//found it
					return myGroup.upToResolution;
				}
			}
		}
		// A tier missing from globalGroups, or a null table, gives limit 0, so only sizes of 0 or
		// less fall into that tier.
		return 0;
	}
	//Just for debug..
	public bool debug;
	public static bool debugEnabled;
	public static ScreenSizeGroups initialDebug;
	public ScreenSizeGroups debugGroup;
}
