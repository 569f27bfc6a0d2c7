/*
 * Removes an object on later loads once its death has been saved under "JEItemLoadLock" plus
 * uniqueIdentifier. A saved object stays only if a random roll beats probabilityToReSpawn, and
 * then it listens for death again.
 */
using UnityEngine;
using System;
using Assets.Scripts.System.Security;

public class JEItemLoadLock : MonoBehaviour {
	
	public bool hasHappened = false;
	/// <summary>
	/// Locks that share an identifier also share one saved flag.
	/// </summary>
	public string uniqueIdentifier = "mustBeUniqueInScene";
	public bool triggerOnDeath = true;
	[Range(0.0f,1.0f)]public float probabilityToReSpawn = 0.05f;
	
	
	void Start(){
		
		hasHappened = JEDataAccess.GetBool("JEItemLoadLock"+uniqueIdentifier,false);
		if(hasHappened){
			float rnd = UnityEngine.Random.Range(0.0f,1.0f);
			// With 0.05, only a roll below 0.05, about one load in twenty, keeps the object.
			if(rnd >=probabilityToReSpawn){
				this.gameObject.SetActive(false);
				return;//already happened
			}
		}
		
		
		ActionBase action;
		if(triggerOnDeath == true && Globals.GetActionOnObject(this.gameObject,out action)){
			
			action.OnDeathEvent += new ActionBase.Notification(DeathNotification);
		}
		
	}
	
	private void DeathNotification(){
		JEDataAccess.SetBool("JEItemLoadLock"+uniqueIdentifier,true);
		hasHappened = true;
		
	}
	
}
