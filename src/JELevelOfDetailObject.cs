/*
 * Lists reactions that pair a detail level with a trigger object and an interaction, and registers
 * itself with the detail manager on Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class JELevelOfDetailObject : MonoBehaviour {

	public enum LODLevels
	{
		Ultra,
		High,
		Medium,
		Low
	}

	[System.Serializable]
	public class LevelObjectOrTrigger {
		public LODLevels lodLevel;
		public GameObject triggerObject;
		public OnTriggerInteraction onTrigger;
	}

	public List<LevelObjectOrTrigger> reactions = new List<LevelObjectOrTrigger>(); 


	// Use this for initialization
	void Start () {
		JELevelOfDetailManager.Add (this);
	}

}
