/*
 * Shows and scores one row of a level's success screen. In Start each instance registers itself in
 * the static slots dictionary under slotNbr and then hides its GameObject, so the row can be
 * looked up by number. Depending on typeOfMode the row reads shot accuracy, completion time, or
 * death descriptors that GlobalStatistics returns for the filters in groups. CreateNumberText
 * writes those figures to the number label, and CalculateScore turns the same figures into points.
 * AddScore adds CalculateScore to the current level's high score in every mode except Group.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class JELevelSuccessSlotItem : MonoBehaviour {

	public UILabel number;
	public UILabel score;
	public TypeOfSuccessSlot typeOfMode = TypeOfSuccessSlot.Group;
	public int slotNbr = 0;


	/// <summary>
	/// One filter for death descriptors. A null or empty list, or one holding None, in
	/// specificTypes or deathType leaves that dimension unfiltered, and None is passed to the
	/// lookup instead.
	/// </summary>
	[Serializable]
	public class GroupList {
		public Globals.TargetType group = Globals.TargetType.Enemy;
		public List<Globals.TargetExactType> specificTypes;
		public List<Globals.DeathType> deathType;
	}

	/// <summary>
	/// Results of all groups are merged without duplicates, so a descriptor matched by two groups
	/// counts once.
	/// </summary>
	public List<GroupList> groups = new List<GroupList>();


	/// <summary>
	/// Defend mode pays this for each object still standing: (nbrToDefend - matching deaths) *
	/// this.
	/// </summary>
	public int scorePerDefendedObject = 255;
	public int nbrToDefend = 0;

	/// <summary>
	/// The text flag has effect only when includeHitBonus is also on, and both apply only outside
	/// Defend scoring.
	/// </summary>
	public bool includeHitBonus = false;
	public bool includeHitBonusText = false;

	public string groupPreNbrText = "x";
	public string groupPostNbrText = string.Empty;
	
	/// <summary>
	/// Zero or below scores elapsed time; a positive value scores the time left under this limit.
	/// </summary>
	public float limitTotalTimeSeconds = 360.0f; //6 min
	public Globals.TimeFormat displayTimeFormat;
	public int scorePerSecond = 35;


	public int scorePerPercentOfAccuracy = 55;

	public enum TypeOfSuccessSlot { Group, Timer, Accuracy, Defend}
	
	/// <summary>
	/// Static, so it outlives a single slot; slot numbers are unique keys, and a later Start with
	/// the same number replaces the earlier entry.
	/// </summary>
	public static Dictionary<int, JELevelSuccessSlotItem> slots = new Dictionary<int, JELevelSuccessSlotItem>();

	// Use this for initialization
	void Start () {
		// Removing first lets a reused number replace the old entry instead of Add throwing on a
		// duplicate key.
		if (slots.Remove(slotNbr)) {
			Debug.Log("JELevelSuccessSlotItem is overwriting already added slot on nbr " + slotNbr + " at " + gameObject.name);
		}

		// These checks run after the old entry is removed but before Add, so a slot missing a
		// label leaves its number unregistered.
		if (number == null) {
			throw new UnityException("Number needs to be connect at " + gameObject.name);
		}


        if (score == null)
        {
            throw new UnityException("Score needs to be connected at " + gameObject.name);
        }
        		
		slots.Add(slotNbr, this);
		
		// The slot stays in the dictionary while its GameObject is inactive.
		gameObject.SetActive(false);
	}

	public void AddScore() {
		// Group-mode slots add nothing through this method.
		if (typeOfMode != TypeOfSuccessSlot.Group) {
			GlobalStatistics.CurrentLevel.currentHighScore += CalculateScore();
		}
	}

	public void CreateNumberText() {
		if (typeOfMode == TypeOfSuccessSlot.Accuracy) {
			// The percentage is truncated: 7 hits of 9 shots shows 77%. With no shots the row
			// shows 100%, matching the full score in CalculateScore.
			if (GlobalStatistics.SniperShotsFired > 0) {
				number.text = "(" +GlobalStatistics.TotalHits+"/"+GlobalStatistics.SniperShotsFired+") " + (int)((100.0f*GlobalStatistics.TotalHits)/GlobalStatistics.SniperShotsFired) +"%";
			} else {
				number.text = "(" +GlobalStatistics.TotalHits+"/"+GlobalStatistics.SniperShotsFired+") 100%";
			}
		} else if (typeOfMode == TypeOfSuccessSlot.Timer) {
			if (limitTotalTimeSeconds <= 0.0f) {
                number.text = Globals.TimeToFormat(GlobalStatistics.CurrentLevel.completionTime, displayTimeFormat);
			} else {
                // Remaining time is clamped at zero: a 360 s limit and a 400 s completion shows
                // zero.
                number.text = Globals.TimeToFormat(Mathf.Max(limitTotalTimeSeconds - GlobalStatistics.CurrentLevel.completionTime, 0.0f),displayTimeFormat);
			}
		} else {

            List<GlobalStatistics.DeathDescriptor> deathDescs = new List<GlobalStatistics.DeathDescriptor>();
            GetAll(deathDescs);
		
			if (typeOfMode == TypeOfSuccessSlot.Defend) {
				// Defend shows what survived: 5 to defend and 2 matching deaths shows
				// groupPreNbrText + 3 + groupPostNbrText.
				number.text = groupPreNbrText + Mathf.Max(nbrToDefend-deathDescs.Count,0) + groupPostNbrText;
			} else {
				number.text = groupPreNbrText + deathDescs.Count + groupPostNbrText;
			}
			
			if (includeHitBonus && includeHitBonusText) {
				number.text += " " + GlobalStatistics.HitDescriptors.Count + " hits";
			}
		}
        			
	}

	/// <summary>
	/// Expands each group into one lookup per listed exact type, or a single None lookup when the
	/// list is null, empty or holds None; AddDeathDesc expands death types the same way.
	/// </summary>
	private void GetAll(List<GlobalStatistics.DeathDescriptor> deathDesc) {
		foreach (GroupList group in groups) {
			if (group.specificTypes == null || group.specificTypes.Count == 0 || group.specificTypes.Contains(Globals.TargetExactType.None)) {
				AddDeathDesc(deathDesc,group,Globals.TargetExactType.None);
			} else {
				foreach (Globals.TargetExactType tet in group.specificTypes) {
					AddDeathDesc(deathDesc,group,tet);
				}
			}
		}
	}
	
	/// <summary>
	/// Appends only descriptors the list does not already contain, using the list's equality check;
	/// a null or empty result adds nothing.
	/// </summary>
	private void AddOnlyNew(List<GlobalStatistics.DeathDescriptor> deathDesc, List<GlobalStatistics.DeathDescriptor> newDeathDesc) {
		if (newDeathDesc == null || newDeathDesc.Count == 0) {
			return;
		}

		foreach (GlobalStatistics.DeathDescriptor desc in newDeathDesc) {
			if (!deathDesc.Contains(desc)) {
				deathDesc.Add(desc);
			}
		}
	}
	
	private void AddDeathDesc(List<GlobalStatistics.DeathDescriptor> deathDesc,GroupList group, Globals.TargetExactType tet) {
		// With no death-type filter, one lookup is made with DeathType.None; otherwise one lookup
		// per listed type, each passing true as the last argument.
		if (group.deathType == null || group.deathType.Count == 0 || group.deathType.Contains(Globals.DeathType.None)) {
			AddOnlyNew(deathDesc,GlobalStatistics.DeathDescGroup.LookUpDescriptors(group.group,tet,Globals.DeathType.None,true));
		} else {
			foreach (Globals.DeathType dt in group.deathType) {
				AddOnlyNew(deathDesc,GlobalStatistics.DeathDescGroup.LookUpDescriptors(group.group,tet,dt,true));
			}
		}
	}
	
	public int CalculateScore() {
		
		
		if (typeOfMode == TypeOfSuccessSlot.Accuracy) {
				
			if (GlobalStatistics.SniperShotsFired > 0) {
				// Example: 77% at 55 points per percent gives 4235.
				return ((int)((100.0f*GlobalStatistics.TotalHits)/GlobalStatistics.SniperShotsFired)*scorePerPercentOfAccuracy);
			} else {
				// No shots fired scores as full accuracy.
				return ((100)*scorePerPercentOfAccuracy);
			}

		} else if (typeOfMode == TypeOfSuccessSlot.Timer) {
			if (limitTotalTimeSeconds <= 0.0f) {
				// Without a limit, elapsed time is multiplied and then truncated: 12.5 s at 35
				// gives 437.
				return ((int)(GlobalStatistics.CurrentLevel.completionTime * scorePerSecond));
			} else {
				// With a limit, remaining seconds are truncated before multiplying: a 360 limit
				// and 100.7 s gives 259 * 35 = 9065.
				return (((int)Mathf.Max(limitTotalTimeSeconds - GlobalStatistics.CurrentLevel.completionTime,0.0f))*scorePerSecond);
			}
		} else if (typeOfMode == TypeOfSuccessSlot.Defend) {
			List<GlobalStatistics.DeathDescriptor> deathDescs = new List<GlobalStatistics.DeathDescriptor>();
            GetAll(deathDescs);
			
			// Example: 5 to defend, 2 lost, at 255 each gives 765; more losses than nbrToDefend
			// give zero, never a negative score.
			int totalScore = Mathf.Max(nbrToDefend-deathDescs.Count,0)*scorePerDefendedObject;
			return totalScore;
		} else {
			List<GlobalStatistics.DeathDescriptor> deathDescs = new List<GlobalStatistics.DeathDescriptor>();
            GetAll(deathDescs);
			
			int score = 0;
		
			foreach (GlobalStatistics.DeathDescriptor desc in deathDescs) {
				score += desc.score;
			}
			
			// Only positive hit scores count, so negative hit scores never lower the total.
			if (includeHitBonus) {
				foreach (GlobalStatistics.HitDescriptor desc in GlobalStatistics.HitDescriptors) {
					if (desc.score > 0) {
						score += desc.score;
					}
				}
			}
		
			return score;
		}
	}
}
