using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Intact parts show only while alive and destroyed parts only when not; null list entries are
/// skipped.
/// </summary>
public class BuildingPart : MonoBehaviour {

	public List<GameObject> intact;
	public List<GameObject> destroyed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetBuildingStatus(bool alive) {
		// activate or disable intact buildings
		for (int i = 0; i < intact.Count; i++) {
			if(intact[i] != null) {
				intact[i].SetActive(alive);
			}
		}

		// activate or disable destroyed
		for (int i = 0; i < destroyed.Count; i++) {
			if(destroyed[i] != null) {
				destroyed[i].SetActive(!alive);
			}
		}

	}

}
