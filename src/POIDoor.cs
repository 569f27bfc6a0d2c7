/*
 * Runs the same enter, inside and exit door cycle as a construction site, adding a one-time open
 * animation and a delay before the door turns. playedOpen and cDelayOpen carry state across the
 * calls of one cycle. They are cleared only when Inside finishes closing, so a cycle must pass
 * through Inside before the next Enter replays the clip and waits again.
 */
using UnityEngine;

public class POIDoor : ActionBase.POILocation
{

    private GameObject door = null;

    public AnimationClip enterClip;
    public Transform closedDoor;
    public Transform enterDoor;
    public Transform exitDoor;
    public float openingSpeed = 1.0f;
    public float delayBeforeOpening = 0.5f;
    private float cDelayOpen = 0;
    private bool playedOpen = false;

    public POIDoor(ActionBase owner, Vector3 position, Globals.POIType type)
        : base(owner, position, type)
    {
    }

    public GameObject Door
    {
        set
        {
            this.door = value;
        }
    }

    public override bool Enter(Animation animation)
    {
        if (Globals.RotationDifference(door.transform.rotation, exitDoor.rotation) < 15.0f)
        {
            return true;
        }

        // playedOpen makes the crossfade happen once per cycle instead of every call.
        if (animation != null && playedOpen == false)
        {
            playedOpen = true;
            animation.CrossFade(enterClip.name, 0.01f);
        }

        // Waits delayBeforeOpening seconds of calls before turning; with 0.5 at 60 frames per
        // second, about 30 calls return false.
        if (cDelayOpen < delayBeforeOpening)
        {
            cDelayOpen += Time.deltaTime;
            return false;
        }

        door.transform.rotation = Quaternion.Lerp(door.transform.rotation, enterDoor.rotation, Time.deltaTime * openingSpeed);
        if (Globals.RotationDifference(door.transform.rotation, enterDoor.rotation) < 15.0f)
        {
            return true;
        }
        return false;
    }

    public override bool Inside(Animation animation)
    {
        //The NPC has blocked the path

        if (GridManager.IsLocationOccupied(Position) && Globals.RotationDifference(door.transform.rotation, exitDoor.rotation) < 15.0f)
        {
            return false;
        }

        // Closing proceeds once the square is free or the door has moved off its exit rotation.
        door.transform.rotation = Quaternion.Lerp(door.transform.rotation, closedDoor.rotation, Time.deltaTime * openingSpeed);
        if (Globals.RotationDifference(door.transform.rotation, closedDoor.rotation) < 5.0f)
        {
            // This is the only reset of the clip flag and delay, reached when the door is within 5
            // degrees of closed.
            playedOpen = false;
            cDelayOpen = 0;
            return true;
        }
        return false;
    }

    public override bool Exit(Animation animation)
    {
        // Exit keeps no state and doesn't reset the open delay.
        door.transform.rotation = Quaternion.Lerp(door.transform.rotation, exitDoor.rotation, Time.deltaTime * openingSpeed);
        if (Globals.RotationDifference(door.transform.rotation, exitDoor.rotation) < 15.0f)
        {
            return true;
        }
        return false;
    }

}
