/*
 * Pushes its level to the manager whenever enabled, then deactivates itself at its first Update.
 */
using UnityEngine;

public class JELevelOfDetailSetting : MonoBehaviour {

	public JELevelOfDetailObject.LODLevels level = JELevelOfDetailObject.LODLevels.Low;

	void OnEnable()
	{
		JELevelOfDetailManager.SetDetailLevel (level);
	}

	public void Update()
	{
		gameObject.SetActive (false);
	}
}
