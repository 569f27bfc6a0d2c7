/*
 * Collects the JEChallange components under this game object, has each load its state under the
 * manager name, then polls them on a timer so newly met requirements are validated and saved. The
 * static Serialize and Deserialize copy bool flags stored in JEDataAccess under the manager name
 * followed by an enum index into and out of a save block, as a count followed by one bool per
 * Achievements member. Start must fill levelChallenges before Update can do any work, and a change
 * in the count of achievementGUIs forces an immediate pass.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Assets.Scripts.System.Common;
using Assets.Scripts.System.Security;



public class JEAchievementManager : MonoBehaviour {

	/// <summary>
	/// Only the member count matters to Serialize: 60 members give a count of 60 followed by 60
	/// bools.
	/// </summary>
	public enum Achievements
	{
		Achievement01 = 0,
		Achievement02 = 1,
		Achievement03 = 2,
		Achievement04 = 3,
		Achievement05 = 4,
		Achievement06 = 5,
		Achievement07 = 6,
		Achievement08 = 7,
		Achievement09 = 8,
		Achievement10 = 9,
		Achievement11 = 10,
		Achievement12 = 11,
		Achievement13 = 12,
		Achievement14 = 13,
		Achievement15 = 14,
		Achievement16 = 15,
		Achievement17 = 16,
		Achievement18 = 17,
		Achievement19 = 18,
		Achievement20 = 19,
		Achievement21 = 20,
		Achievement22 = 21,
		Achievement23 = 22,
		Achievement24 = 23,
		Achievement25 = 24,
		Achievement26 = 25,
		Achievement27 = 26,
		Achievement28 = 27,
		Achievement29 = 28,
		Achievement30 = 29,
		Achievement31 = 30,
		Achievement32 = 31,
		Achievement33 = 32,
		Achievement34 = 33,
		Achievement35 = 34,
		Achievement36 = 35,
		Achievement37 = 36,
		Achievement38 = 37,
		Achievement39 = 38,
		Achievement40 = 39,
		Achievement41 = 40,
		Achievement42 = 41,
		Achievement43 = 42,
		Achievement44 = 43,
		Achievement45 = 44,
		Achievement46 = 45,
		Achievement47 = 46,
		Achievement48 = 47,
		Achievement49 = 48,
		Achievement50 = 49,
		Achievement51 = 50,
		Achievement52 = 51,
		Achievement53 = 52,
		Achievement54 = 53,
		Achievement55 = 54,
		Achievement56 = 55,
		Achievement57 = 56,
		Achievement58 = 57,
		Achievement59 = 58,
		Achievement60 = 59
	}
	// note, this must be the same name for all times the game is played
	public string achievementManagerName;
	
	/// <summary>
	/// Update revalidates when this timer fires, then resets it.
	/// </summary>
	public JETimer validationFrequency = new JETimer(2);
	/// <summary>
	/// Starts at 0, so a nonzero GUI count on the first frame triggers a pass at once.
	/// </summary>
	private int lastGUIS;
	
	public List<JEChallange> levelChallenges = new List<JEChallange>();
	
	/// <summary>
	/// Counts challenges whose IsComplete is true; 0 when the list is empty.
	/// </summary>
	public int Completed
	{ 
		get 
		{
			int completedLevels =0;
			for (int i=0;i<levelChallenges.Count;i++)
			{
				if (levelChallenges[i].IsComplete)
				{
					completedLevels++;
				}							
			}
			return completedLevels;
		}
		
	}
	
	public int Total
	{
		get {
			return levelChallenges.Count;
		}
	}
	
	
	/// <summary>
	/// Reads each flag with default false, so an unset key is written as false. Example: name "A"
	/// reads keys "A0" through "A59". The returned position lets the caller chain the next section.
	/// </summary>
	public static int Serialize (string nameOfAchievementManager, byte[] data, int startPos)
	{
		
		string[] achievements = Enum.GetNames(typeof(Achievements));
		startPos = JEDataSerialization.Serialize(data, startPos, achievements.Length);
		for (int i = 0; i < achievements.Length; i++)
		{
			startPos = JEDataSerialization.Serialize(data, startPos, JEDataAccess.GetBool(nameOfAchievementManager+i.ToString(), false));
		}
		
		return startPos;
	}
	
	/// <summary>
	/// Reads the stored count, then a bool for each enum index below that count. Indices at or
	/// above it keep their current flag. The read position must end where Serialize stopped, or every
	/// later section is misread.
	/// </summary>
	public static int Deserialize (string nameOfAchievementManager, byte[] data, int startPos)
	{
		string[] achievements = Enum.GetNames(typeof(Achievements));
		int recArrayLength = JEDataSerialization.DeserializeInt(data, ref startPos);
		int achievement = 0;
		foreach (string achievementName in achievements)
		{
			if (recArrayLength > achievement)
				JEDataAccess.SetBool(nameOfAchievementManager+achievement.ToString(), JEDataSerialization.DeserializeBool(data, ref startPos));
			achievement++;
		}
		return startPos;
	}
	
	// Use this for initialization
	void Start () {
		// The object name becomes the key prefix, so renaming the object changes which stored
		// flags are read and written.
		achievementManagerName = gameObject.name;
		levelChallenges.Clear();
		// Without the includeInactive argument, challenges on inactive children are not collected.
		levelChallenges.AddRange(gameObject.GetComponentsInChildren<JEChallange>());
		for (int i = levelChallenges.Count-1; i>=0; i--)
		{
			// Each challenge is compared against the whole list. Because the loop runs from the
			// end, challenges with higher indices may already be loaded and bound when the
			// exception stops Start.
			if (levelChallenges.FindAll(r=> r.challengeNbr == levelChallenges[i].challengeNbr).Count >=2)
			{
				throw new UnityException("There are more than one challenges that have the number "+levelChallenges[i].challengeNbr+ " in gameobject"+gameObject.name);
			}
			levelChallenges[i].LoadFromData(achievementManagerName);
			levelChallenges[i].BindGUI();
						
		}
	}

	
	
	

	
	
	// Update is called once per frame
	void Update () {
		

		bool updateGUI = false;
		// A change in the GUI count rebinds every challenge this frame instead of waiting for the
		// timer.
		if (lastGUIS!=JEChallange.achievementGUIs.Count)
		{
			updateGUI = true;
			lastGUIS = JEChallange.achievementGUIs.Count;
		}
		if (validationFrequency.CheckAndUpdate() || updateGUI)
		{
			bool allComplete = true;
			validationFrequency.Reset();
			for (int i = levelChallenges.Count-1; i >=0; i--)
			{
				levelChallenges[i].BindGUI();
				// Only incomplete challenges are validated, and Save runs once, on the pass where
				// a challenge turns complete.
				if (!levelChallenges[i].IsComplete)
				{
					levelChallenges[i].ValidateRequirement();
					if (levelChallenges[i].IsComplete)
					{
						levelChallenges[i].Save(achievementManagerName);
					} else
					{
						allComplete = false;
					}
				}
			}
		}
	}
}
