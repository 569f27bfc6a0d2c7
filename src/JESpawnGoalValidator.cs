using UnityEngine;

public class JESpawnGoalValidator : JEWaveManager.WaveGoalBehaviour
{
	
	bool completed = false;
	
	/// <summary>
	/// Always reports incomplete, since nothing in this class ever sets completed to true.
	/// </summary>
	public override bool IsComplete
	{
		get
		{
			return completed;
		}
	}
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public override void Reset()
	{
		
	}
}
