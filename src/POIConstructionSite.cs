/*
 * Drives a construction site's entrance through an enter, inside and exit cycle for a visiting
 * NPC. Each method is called repeatedly, turns the entrance a step toward a target rotation and
 * returns true once close enough, so callers keep calling until it returns true. The entrance must
 * be set through Entrance before use.
 */
using UnityEngine;

public class POIConstructionSite : ActionBase.POILocation
{

    private GameObject entrance = null;
    private GameObject workLocation = null;

    public AnimationClip enterClip;
    public Transform closedDoor;
    public Transform enterDoor;
    public Transform exitDoor;
    public float openingSpeed = 1.0f;

    public POIConstructionSite(ActionBase owner, Vector3 position, Globals.POIType type)
        : base(owner, position, type)
    {
    }

    public GameObject Entrance
    {
        set
        {
            this.entrance = value;
        }
    }

    public override bool Enter(Animation animation)
    {
        // A door already within 15 degrees of its exit rotation counts as open, so Enter finishes
        // at once.
        if (Globals.RotationDifference(entrance.transform.rotation, exitDoor.rotation) < 15.0f)
        {
            return true;
        }

        if (animation != null)
        {
            animation.CrossFade(enterClip.name, 0.1f);
        }

        // Lerping by deltaTime times openingSpeed covers a share of the remaining angle each
        // frame, for example 2% at speed 1 and 0.02 s frames. It never lands exactly, so the 15
        // degree threshold ends it.
        entrance.transform.rotation = Quaternion.Lerp(entrance.transform.rotation, enterDoor.rotation, Time.deltaTime * openingSpeed);
        if (Globals.RotationDifference(entrance.transform.rotation, enterDoor.rotation) < 15.0f)
        {
            return true;
        }
        return false;
    }

    public override bool Inside(Animation animation)
    {
        //The NPC has blocked the path

        if (GridManager.IsLocationOccupied(Position) && Globals.RotationDifference(entrance.transform.rotation, exitDoor.rotation) < 15.0f)
        {
            // Reports not done, leaving the door alone, while the square is occupied and the door
            // still stands at its exit rotation.
            return false;
        }

        entrance.transform.rotation = Quaternion.Lerp(entrance.transform.rotation, closedDoor.rotation, Time.deltaTime * openingSpeed);
        // Closing uses a tighter 5 degree threshold than opening.
        if (Globals.RotationDifference(entrance.transform.rotation, closedDoor.rotation) < 5.0f)
        {
            return true;
        }
        return false;
    }

    public override bool Exit(Animation animation)
    {
        // Exit is done within 15 degrees of the exit rotation.
        entrance.transform.rotation = Quaternion.Lerp(entrance.transform.rotation, exitDoor.rotation, Time.deltaTime * openingSpeed);
        if (Globals.RotationDifference(entrance.transform.rotation, exitDoor.rotation) < 15.0f)
        {
            return true;
        }
        return false;
    }

}
