/*
 * Runs one walker's visit to a point of interest as a small state machine. SetPOITarget stores a
 * location and sets status to EnRoute, then UpdatePOI is called repeatedly and dispatches on that
 * status. EnRoute claims the location once the walker stands on its grid square, or sends it on a
 * short random walk if the location is in use. WalkingInsideHouse steps through entering, staying
 * and exiting, and Complete then releases the location and resets the status to NotStarted.
 */
using UnityEngine;


public class POIController {

	// reference to controller
	private WalkBase owner;
	private ActionBase.POILocation location;
	private bool isInside;

	private Globals.POIStatus poiStatus = Globals.POIStatus.NotStarted;

	// walking
	private bool enRouteStarted = true;
	/// <summary>
	/// True while the walker still has to reach ReferencePosition; UpdatePOI resets it on every
	/// EnRoute tick so each visit starts with the walk-in phase.
	/// </summary>
	private bool walkInside = true;
	
	public POIController(WalkBase wbase){
		owner = wbase;
	}

	public Globals.POIStatus POIStatus{
		get{
			return poiStatus;
		}
	}

	public void SetPOITarget(ActionBase.POILocation loc){

		// The old location is released only when the target is cleared with null.
		if(loc == null && location != null){
			location.User = null;
			location.NeedsUpdate();
		}

		location = loc;

		if(location != null){
			location.ClearUpdate();
		}
		poiStatus = Globals.POIStatus.EnRoute;
		// Makes the next EnRoute call check the position even if the walker is still moving.
		enRouteStarted = true;
	}

	//return false when there is no POI set
	public bool UpdatePOI(float walkingSpeed, string walkAnimation){
		if(location != null){
			switch (poiStatus) {
			case Globals.POIStatus.EnRoute: 
				walkInside = true;
				EnRoute();
				break;
			case Globals.POIStatus.Using: 
				WalkingInsideHouse(walkingSpeed, walkAnimation);
				break;
			case Globals.POIStatus.Complete: 
				location.User = null;
				location = null;
				poiStatus = Globals.POIStatus.NotStarted;
				break;
			}
			return true;
		} else {
			return false;
		}
	}

	public void EnRoute(){
		if(!owner.IsWalking || enRouteStarted){
			enRouteStarted = false;
			if(GridManager.AreLocationsOnSameGridSquare(owner.transform.position, location.Position)){
				if(!location.InUse){
					location.User = owner.gameObject;
					poiStatus = Globals.POIStatus.Using;
				} else {
					// With length 2, the integer Random.Range(1, 2) always returns 1, so the
					// walker turns up to 120 degrees and heads one grid spacing away.
					FindNewPath(true, 2);
				}
			}
		} else {
			
		}
	}
	
	private void WalkingInsideHouse(float walkingSpeed, string animationName){	
		if(walkInside){
			isInside = false;
			owner.transform.LookAt(location.ReferencePosition);
			if(location.Enter(owner.GetComponent<Animation>())){

				owner.GetComponent<Animation>().CrossFade(animationName, 0.1f);
				// The walk-in ends once the returned distance drops below EPSILON.
				if(WalkBase.WalkInsidePOI(owner.gameObject.transform, walkingSpeed, location.ReferencePosition) < Globals.EPSILON){
					walkInside = false;
				}			
			}
		} else if(!isInside){
			if(location.Inside(null)){
				isInside = true;
			}
		} else {
			if(location.Exit(null)){
				if(WalkBase.WalkInsidePOI(owner.gameObject.transform, walkingSpeed, location.Position) < Globals.EPSILON){
					// The walker is registered on the grid at its current square before the visit
					// is marked Complete.
					GridManager.Singleton.AddGameObjectToLocation(owner.transform.position, owner.gameObject);
					poiStatus = Globals.POIStatus.Complete;
					location.NeedsUpdate();
				}
			}
		}
	}
	
	private void FindNewPath(bool forcedRandom = false, int length = 5){
		Vector3 pathFindPosition = new Vector3();
		ActionBase towards = null;					
		float angle = Random.Range(-120.0f, +120.0f);

		owner.transform.rotation *= Quaternion.Euler(0.0f, angle, 0.0f);
		pathFindPosition = owner.transform.position + (owner.transform.forward * Globals.GridSpacing * Random.Range(1, length)); 
		owner.SetPath(owner.transform.position, pathFindPosition, towards, true, false, false);
	}
}
