/*
 * Turns the sniper view toward a sequence of targets, one node after another, then deactivates
 * itself and fires onComplete. Each node runs for the length of its active curve. In speed mode
 * the view closes a curve-driven fraction of the remaining angle each frame. Otherwise the view
 * follows a blend from the rotation captured at the node's start toward the target.
 */
using UnityEngine;

public class SniperLookAtObject : MonoBehaviour 
{
	[System.Serializable]
	public class LookAtObject
	{
        public GameObject lookDestination;
        public AnimationCurve destinationCurve;

        public bool useSpeed = false;
		public AnimationCurve speedCurve;
	}

	public LookAtObject[] lookAtNodes;


	public OnTriggerInteraction onComplete;

    /// <summary>
    /// Seconds spent on the current node; reset on each advance.
    /// </summary>
    private int currentNode = 0;
    private float runningTime = 0f;

    /// <summary>
    /// The view rotation when the current node began; the blend in destination mode starts from it.
    /// </summary>
    private Quaternion initialRotation;
    private bool initalSet = false;

	void OnEnable()
	{
		// Enabling restarts the sequence from the first node.
		this.currentNode = 0;
		this.runningTime = 0f;
		this.initalSet = false;
		if(this.lookAtNodes == null)
        {
			this.enabled = false;
		}
	}

	void Update () 
    {
        if (JEEnginePause.SystemPaused)
        {
            return;
        }

        // Once past the last node, the object deactivates and triggers onComplete.
        if (currentNode >= this.lookAtNodes.Length)
        {
            gameObject.SetActive(false);
            this.onComplete.Trigger();
			return;
        }

        // Rotation uses the time before this frame's increment, so each node first evaluates its
        // curve at 0.
        SetRotation();
		
		this.runningTime += Time.deltaTime;
	}


    public void SetRotation()
    {
        Vector2 movementPixelVector = Vector2.zero;

        int node = this.currentNode;

        // A node with no destination applies no rotation for that frame and returns before the
        // advance check.
        Transform activeTransform = lookAtNodes[node].lookDestination == null ? null : lookAtNodes[node].lookDestination.transform;
        if(activeTransform == null)
        {
            return;
        }
        Quaternion targetRotation = Quaternion.LookRotation(activeTransform.position - SniperMouse.Singleton.transform.position, Vector3.up);

        // Captured once per node and cleared when the node advances.
        if(!initalSet)
        {
            initialRotation = SniperMouse.Singleton.transform.rotation;
            initalSet = true;
        }

        float evalTime = 0f;
        AnimationCurve evaluatingCurve;

        if (lookAtNodes[node].useSpeed)
        {
            // With a curve value of 2 and deltaTime 0.02, the view moves 0.04 of the remaining
            // signed difference this frame.
            evalTime = lookAtNodes[node].speedCurve.Evaluate(this.runningTime) * Time.deltaTime;
            evaluatingCurve = lookAtNodes[node].speedCurve;
            float differenceX = Globals.RotationDifferenceSignedX(SniperMouse.Singleton.transform.rotation, targetRotation);
            float differenceY = Globals.RotationDifferenceSignedY(SniperMouse.Singleton.transform.rotation, targetRotation);
            movementPixelVector.x = (differenceX) * evalTime;
            movementPixelVector.y = (differenceY) * evalTime;


        }
        else
        {
            evalTime = lookAtNodes[node].destinationCurve.Evaluate(this.runningTime);
            evaluatingCurve = lookAtNodes[node].destinationCurve;
            // A curve value of 0.5 aims halfway between the node's start rotation and the target;
            // the difference from the current rotation is applied in full.
            Quaternion targetXRotation = Quaternion.Lerp(initialRotation, targetRotation, evalTime);
            float differenceX = Globals.RotationDifferenceSignedX(SniperMouse.Singleton.transform.rotation, targetXRotation);
            float differenceY = Globals.RotationDifferenceSignedY(SniperMouse.Singleton.transform.rotation, targetXRotation);
            movementPixelVector.x = differenceX;
            movementPixelVector.y = differenceY;
        }

        // The node ends once its running time reaches the last key of the curve in use; the
        // rotation is still applied on that frame.
        if(this.runningTime >= evaluatingCurve.LastKeyFrameTime())
        {
            currentNode++;
            this.runningTime = 0f;
            initalSet = false;
        }
        
        SniperMouse.AddRotation(movementPixelVector.x, movementPixelVector.y);
    }
}
