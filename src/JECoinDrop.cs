using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.System.Common;

public class JECoinDrop : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
