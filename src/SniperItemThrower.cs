/*
 * Lets the player throw consumable items, either instantly from an item button or by dragging an
 * item button to aim and releasing it to throw. While a button is dragged, the aim shows a ground
 * marker, an arc object and a trajectory; on release the item is taken from a recycle pool. Each
 * thrown object is queued in thrownObjs. Update moves every queued object along a curved path and
 * hands it to physics once it hits something or nears its goal. The per-item lists (bound items,
 * prefabs, labels, buttons, binders) are indexed in parallel, and ConnectSelected must run before
 * any drag throw so the pools exist.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.System.Common;

public class SniperItemThrower : MonoBehaviour
{
    /// <summary>
    /// Flight state for one thrown object while Update steers it; its collider and gravity stay off
    /// until the flight ends.
    /// </summary>
    public class ActiveThrownObject
    {
		public GameObject obj;
		/// <summary>
		/// Progress from start to goal, where 0 is the start and 1 the goal; Update adds to it each
		/// frame and does not clamp it.
		/// </summary>
		public float time = 0f;
		public Vector3 start, goal;
		/// <summary>
		/// Selects the launch speed and arc height from the distance curves.
		/// </summary>
		public float totalDistance;

		public Rigidbody body;
		public Collider collider;
    }

	/// <summary>
	/// Objects still in flight; both throw paths append here and Update removes finished ones.
	/// </summary>
	public List<ActiveThrownObject> thrownObjs = new List<ActiveThrownObject>();


    /// <summary>
    /// Set in Awake and Start; the static ThrowItem adds its objects to this instance's flight
    /// list.
    /// </summary>
    static public SniperItemThrower currentThrower;
    /// <summary>
    /// When true, item buttons throw instantly on click even if the scope uses touch, and the
    /// drag-aiming path in Update is skipped.
    /// </summary>
    public bool forceClickThrowing = false;

    public SniperScope sniperScope;

    /// <summary>
    /// This list and the four after it must share index order: entry i of each refers to the same
    /// item and button.
    /// </summary>
    [HideInInspector]
    public List<GlobalStatistics.JEItem> itemsBound = new List<GlobalStatistics.JEItem>();
    [HideInInspector]
    public List<GameObject> itemsToThrow = new List<GameObject>();
    [HideInInspector]
    public List<UILabel> itemNbrLabel = new List<UILabel>();
    [HideInInspector]
    public List<ButtonClicked> itemButtonSelection = new List<ButtonClicked>();
    [HideInInspector]
    public List<JEGUIItemBinder> guiItemBinder = new List<JEGUIItemBinder>();


    /// <summary>
    /// Height offset along the flight, evaluated at the progress value and scaled by
    /// heightFactorOnDistance.
    /// </summary>
    public AnimationCurve throwCurve = new AnimationCurve();

    /// <summary>
    /// Multiplier on the progress rate, evaluated at the current progress.
    /// </summary>
    public AnimationCurve speedCurve = new AnimationCurve();

    /// <summary>
    /// Launch speed in units per second for a given flight distance; flight duration is distance
    /// divided by this value.
    /// </summary>
    public AnimationCurve startSpeedOnDistance = new AnimationCurve();
    public AnimationCurve heightFactorOnDistance = new AnimationCurve();

    [HideInInspector]
    public GameObject selectedLocationItem;

    public float arcAnimationLength = 3.5f;
    public float heightFactorScaling = 0.3f;
    public float minimumHeightScale = 0.5f;
    public Vector2 rotationLimit = new Vector2(-25f, 25f);

    /// <summary>
    /// Horizontal touch band as fractions of screen width; touches outside it turn the view and are
    /// clamped back into it.
    /// </summary>
    public Vector2 touchLimitFactorOfScreenSize = new Vector2(0f, 0.8f);

    private float breathRequiredToThrow = 0f;

    public float minimumRange = 2.5f;
    public float range = 10f;

    public Vector2 sensitivity = new Vector2(3f, 3f);

    public float minimumOffset = 0.05f;


    public GameObject throwFromLocation;
    public GameObject arcAnimation;

    
    public ButtonClicked guiDragThrowButton;

    
    public TrajectoryRenderer trajectory;

    public bool forwardFacingAiming = false;

    public int selectedItem = -1;

    private bool lastAim = false;

    private bool willThrow = false;

	/// <summary>
	/// One recycle pool per itemsToThrow entry, built in ConnectSelected and indexed like the
	/// buttons.
	/// </summary>
	private List<JERecyclePool> itemsThrown;

    void Awake()
    {
        // Set in Awake so the static ThrowItem has an instance before any Start runs.
        currentThrower = this;
    }

	// Use this for initialization
	void Start () 
    {
        currentThrower = this;

        if (guiDragThrowButton != null)
        {
            guiDragThrowButton.ZeroOffsetOnFirstTouch(false, false);
            if (!forwardFacingAiming)
            {
                guiDragThrowButton.ZeroOffsetOnFirstTouch(false, false);
            }
        }

        // Aiming toggles the arc object without null checks, so a missing one is reported at
        // startup.
        if (arcAnimation == null)
        {
            throw new UnityException("Please add an arc-object to the sniperitemThrower on object " + gameObject.name);
        }
	}

    public void ConnectSelected()
    {
		// Must run after itemsToThrow is filled; a drag throw reads itemsThrown[selectedItem].
		this.itemsThrown = JERecyclePool.CreateRecyclePools(itemsToThrow);

        //For each item of grenaidwhatever
        for (int i = 0; i < itemButtonSelection.Count; i++)
        {
            itemButtonSelection[i].ZeroOffsetOnFirstTouch(false, false);
        }
    }

    /// <summary>
    /// Only a press (status true) counts, and a button whose item has none left is never selected.
    /// </summary>
    void OnButtonClicked(ButtonClicked sender, bool status)
    {
        if(!status)
        {
            return;
        }

        for (int i = 0; i < itemButtonSelection.Count; i++)
        {
            if (sender == itemButtonSelection[i])
            {
                if(itemsBound[i].itemsOnLevel > 0)
                    selectedItem = i;
            }
        }
    }

    public void OnThrowItemClicked(ButtonClicked sender, bool status)
    {
        bool shouldItThrow = false;

        // Instant throwing applies when there is no scope, the scope does not use touch, or click
        // throwing is forced; otherwise throwing waits for the drag path.
        if(SniperScope.instance == null || SniperScope.instance.useTouch == false || forceClickThrowing)
        {
            shouldItThrow = true;
        }

        if(!status || !shouldItThrow)
        {
            return;
        }
        for (int i = 0; i < itemButtonSelection.Count; i++)
        {
            if (sender == itemButtonSelection[i])
            {
                if (itemsBound[i].itemsOnLevel > 0)
                {
                    float totalDif = SniperMouse.Singleton.maximumY - SniperMouse.Singleton.minimumY;
                    float passedDif = SniperMouse.Singleton.RotationY - SniperMouse.Singleton.minimumY;

                    // Throw distance comes from how far the view is pitched within 80% of its
                    // vertical range; with minimumY 0, maximumY 50 and RotationY 20, normalized is
                    // 20/40 = 0.5 and dist is 5 for a range of 10.
                    float normalized = passedDif / (totalDif * 0.8f);

                    float dist = normalized * range;
                    dist = Mathf.Min(dist, range);

                    // Floor of 1.25 times minimumRange, for example 3.125 when minimumRange is
                    // 2.5.
                    if(dist < minimumRange * 1.25f)
                    {
                        dist = minimumRange * 1.25f;
                    }

                    Vector3 destination = SniperMouse.Singleton.transform.position + SniperMouse.Singleton.transform.forward * dist;
                    Globals.UpdateHeight(ref destination, 0f);

                    
                    // Lands along the view's forward direction, at the point whose height
                    // Globals.UpdateHeight adjusted.
                    ThrowItem(itemsBound[i].itemType, this.throwFromLocation.transform.position, destination);

                    itemsBound[i].UseItem();

                    guiItemBinder[i].onConsumed.Trigger();

                    if(itemsBound[i].itemsOnLevel <= 0)
                    {
                        guiItemBinder[i].onEmpty.Trigger();
                    }
                }
            }
        }
    }
    void Update()
    {
        // Walks backwards so RemoveAt does not skip the next entry.
        for(var t = this.thrownObjs.Count - 1; t >= 0; t--)
        {
			var item = this.thrownObjs[t];

			var startSpeed = this.startSpeedOnDistance.Evaluate(item.totalDistance);
			var heightFactor = this.heightFactorOnDistance.Evaluate(item.totalDistance);

			// With totalDistance 10 and startSpeed 5 the duration is 2 seconds; with speedCurve at
			// 1, time grows by deltaTime/2 each frame and reaches 1 after 2 seconds.
			var duration = item.totalDistance / startSpeed;

			bool didHit = false;

			RaycastHit hit;

			//Calculate our previous position
			var oldPos = item.start + (item.goal - item.start) * item.time;

			var oldY = throwCurve.Evaluate(item.time) * heightFactor;
			oldPos.y += oldY;



			// A duration of 0.001 or less finishes the progress in a single step.
			if(duration > 0.001f)
			{
				item.time += Time.deltaTime * speedCurve.Evaluate(item.time) / duration;
			}
			else
			{
				item.time += 1f;
			}


			var y = throwCurve.Evaluate(item.time) * heightFactor;

			// Straight interpolation from start to goal plus the curved vertical offset.
			var posistion = item.start + (item.goal - item.start) * item.time;
			
			posistion.y += y;




			Ray ray = new Ray(oldPos, posistion - oldPos);

			// Casts along this frame's segment so a fast object cannot pass through thin geometry
			// between frames.
			didHit = Physics.Raycast(ray, out hit, Vector3.Distance(posistion, oldPos));

			// Ends the flight on a hit or when the object's last placed position is within about
			// 0.71 units of the goal (squared distance below 0.5).
			if(didHit || Vector3.SqrMagnitude(item.obj.transform.position - item.goal) < 0.5f)
			{
				// From here the object falls and collides under normal physics.
				item.body.useGravity = true;
				item.collider.enabled = true;

				this.thrownObjs.RemoveAt(t);
			}
			else
			{
				item.obj.transform.position = posistion;
			}
        }

        

        // Label refresh and touch aiming are both skipped until every item has a label.
        if (itemNbrLabel.Count != itemsBound.Count)
        {
            return;
        }
        
        for (int i = 0; i < itemNbrLabel.Count; i++)
        {
            
            // Text is written only when the count changed.
            if(itemNbrLabel[i].text != itemsBound[i].itemsOnLevel.ToString())
            {
                itemNbrLabel[i].text = itemsBound[i].itemsOnLevel.ToString();
            }
        }

        // Touch aiming runs only when no scope exists or the scope uses touch without forced click
        // throwing.
        if (SniperScope.instance != null)
        {
            if (SniperScope.instance.useTouch == false || forceClickThrowing)
            {
                return;
            }
        }

        // With no valid selection, the first button that starts aiming becomes the selection;
        // otherwise only the selected button is polled.
        if (selectedItem < 0 || selectedItem >= itemButtonSelection.Count)
        {
            for (int i = 0; i < itemButtonSelection.Count; i++)
            {
                if (UpdatingThrowing(i))
                {
                    selectedItem = i;
                    break;
                }
            }
        }
        else
        {
            UpdatingThrowing(selectedItem);
        }
        
    }

    public bool UpdatingThrowing(int i)
    {
        // Replaces the drag button field, so later code and other methods see the button being
        // polled.
        guiDragThrowButton = itemButtonSelection[i];
        JEGUIItemBinder binder = guiItemBinder[i];

        if (guiDragThrowButton != null && itemsBound[i].itemsOnLevel > 0)
        {
            // A released button that was clicked, or released with no throw pending, cancels the
            // aim: the scope's aim state is stored or restored, and the marker and arc are hidden.
            if ((!guiDragThrowButton.isPushed && guiDragThrowButton.isClicked) || (!guiDragThrowButton.isPushed && !willThrow))
            {
                //Not in use anymore, but not thrown...

                if (!sniperScope.throwItem)
                {
                    lastAim = sniperScope.enableAim;
                }
                else
                {
                    sniperScope.enableAim = lastAim;
                }

                this.sniperScope.throwItem = false;
                selectedLocationItem.SetActive(false);
                arcAnimation.SetActive(false);

                guiDragThrowButton.isClicked = false;

                willThrow = false;
            }
            else
            {
                // Held down: aim. Not held but a throw is pending: throw on release.
                if (guiDragThrowButton.isPushed)
                {
                    //Take aim
                    selectedItem = i;
                    guiDragThrowButton.SetSensitivity(sensitivity);

                    forwardFacingAiming = false;
                    if(binder.usage == GlobalStatistics.JEItem.UsageForm.ThrowStraight)
                    {
                        forwardFacingAiming = true;
                    }


                    RaycastHit[] resultRay;
                    // Straight-throw items aim with a ray through the touch point; others aim with
                    // an arc whose reach follows the touch height.
                    if (forwardFacingAiming)
                    {
                        resultRay = SniperScope.SnipeObject(new Vector3(guiDragThrowButton.currentTouchPos.x, guiDragThrowButton.currentTouchPos.y, 0f));
                    }
                    else
                    {
                        guiDragThrowButton.ZeroOffsetOnFirstTouch(false, false);
                        float currentTouchY = guiDragThrowButton.currentTouchPos.y;
                        resultRay = null;

                        // With minimumRange 2.5 and range 10, a touch height of 1 hides the marker
                        // (below 1.25), 2 is raised to 2.5 and 14 is cut to 10.
                        if (currentTouchY < (minimumRange * 0.5f))
                        {
                            selectedLocationItem.SetActive(false);
                            arcAnimation.SetActive(false);
                        }
                        else
                        {
                            selectedLocationItem.SetActive(true);
                            arcAnimation.SetActive(true);

                            //Restrict by max range
                            if (range > 0)
                            {
                                currentTouchY = Mathf.Min(currentTouchY, range);
                            }

                            if (currentTouchY < minimumRange)
                            {
                                currentTouchY = minimumRange;
                            }

                            // With a 1000-pixel screen, the default limits and minimumOffset 0.05,
                            // a touch at x 0 turns left by the 50-pixel minimum, giving
                            // AddRotation(-0.05).
                            float leftPos = touchLimitFactorOfScreenSize.x * Screen.width;
                            if (leftPos >= guiDragThrowButton.currentTouchPos.x)
                            {
                                float offSet = Mathf.Abs(leftPos) - Mathf.Abs(guiDragThrowButton.currentTouchPos.x);
                                if (offSet <= (minimumOffset * Screen.width))
                                {
                                    offSet = minimumOffset * Screen.width;
                                }

                                SniperMouse.AddRotation(-offSet / Screen.width, 0);
                            }

                            // A touch at x 900 with the right limit at 800 is 100 pixels past it,
                            // giving AddRotation(0.1).
                            float rightPos = touchLimitFactorOfScreenSize.y * Screen.width;
                            if (rightPos <= guiDragThrowButton.currentTouchPos.x)
                            {
                                float offSet = Mathf.Abs(guiDragThrowButton.currentTouchPos.x) - Mathf.Abs(rightPos);
                                if (offSet <= (minimumOffset * Screen.width))
                                {
                                    offSet = minimumOffset * Screen.width;
                                }
                                SniperMouse.AddRotation(offSet / Screen.width, 0);
                            }

                            // After any turn the touch is clamped into the band so the aim ray
                            // stays within it.
                            guiDragThrowButton.currentTouchPos.x = Mathf.Clamp(guiDragThrowButton.currentTouchPos.x, touchLimitFactorOfScreenSize.x * Screen.width, touchLimitFactorOfScreenSize.y * Screen.width);
                            resultRay = SniperScope.SnipeAboveAndDown(guiDragThrowButton.currentTouchPos.x, currentTouchY, rotationLimit);
                        }
                    }

                    // A throw stays pending only when this frame's aim finds a target other than
                    // the button.
                    guiDragThrowButton.isClicked = false;
                    willThrow = false;

                    if (resultRay != null && resultRay.Length > 0)
                    {
                        
                        // A ray that hits the button's own object is not a valid target.
                        if (resultRay[0].collider.gameObject == guiDragThrowButton.gameObject)
                        {
                            selectedLocationItem.SetActive(false);
                            arcAnimation.SetActive(false);
                        }
                        else
                        {
                            //Do rendering
                            this.sniperScope.throwItem = true;
                            this.sniperScope.enableAim = false;
                            selectedLocationItem.SetActive(true);
                            arcAnimation.SetActive(true);

                            willThrow = true;
                        }

                        trajectory.start = throwFromLocation;
                        trajectory.minimumMagnitude = minimumRange * 2f;

                        float height = Globals.SampleHeight(resultRay[0].point);

                        var location = resultRay[0].point;
                        // The marker is kept no higher than the sampled ground height at the hit
                        // point.
                        location.y = Mathf.Min(location.y, height);

                        trajectory.target = selectedLocationItem.transform.position = location;

                        if (arcAnimation != null && selectedLocationItem.activeSelf)
                        {
                            var rot = Quaternion.LookRotation(location - arcAnimation.transform.position, Vector3.up);
                            var angles = arcAnimation.transform.rotation.eulerAngles;
                            // The arc object is turned about the vertical axis to face the target,
                            // offset by 90 degrees.
                            angles.y = rot.eulerAngles.y + 90;
                            arcAnimation.transform.rotation = (Quaternion.Euler(angles));
                            var scale = arcAnimation.transform.localScale;
                            // A target 7 units away with arcAnimationLength 3.5 gives width 2 and
                            // height max(0.5, 2 × 0.3) = 0.6.
                            scale.x = Vector3.Distance(location, arcAnimation.transform.position) / arcAnimationLength;
                            scale.y = Mathf.Max(minimumHeightScale, scale.x * heightFactorScaling);
                            arcAnimation.transform.localScale = scale;
                        }
                    }

                    // Returning true keeps this button selected for the next frame.
                    return true;
                }
                else
                {
                    // Release with a pending throw: spawn the item and launch it toward the
                    // marker.
                    if (willThrow)
                    {
                        willThrow = false;
                        selectedLocationItem.SetActive(false);
                        arcAnimation.SetActive(false);

                        // The pool and rotation come from the selected item index, which the
                        // aiming frames set to i.
                        var item = itemsThrown[selectedItem].Create(throwFromLocation.transform.position, itemsToThrow[selectedItem].transform.rotation);
                        item.transform.position = throwFromLocation.transform.position;

                        

                        var thrown = new ActiveThrownObject();
						thrown.obj = item;
						thrown.start = throwFromLocation.transform.position;
						thrown.goal = selectedLocationItem.transform.position;
						// The distance is read from the trajectory before Calculate runs below.
						thrown.totalDistance = trajectory.totalDistance;

						this.thrownObjs.Add(thrown);

						// The first collider in the hierarchy, inactive ones included, is disabled
						// so the object does not collide while Update steers it.
						var itemCollider = item.GetComponentsInChildren<Collider>(true)[0];
						itemCollider.enabled = false;

						thrown.collider = itemCollider;

						var rigidBody = item.GetComponentsInChildren<Rigidbody>(true)[0];

						trajectory.Calculate();

						var additionalForce = .5f;
						try {
							additionalForce = Mathf.Max(0, Mathf.Min(trajectory.totalDistance / (this.range * 2f), 1f));
							} catch (System.Exception e) {}
						
						Debug.Log("Additional force " + additionalForce);

						thrown.body = rigidBody;
						// Gravity stays off during the guided flight; Update turns it back on when
						// the flight ends.
						rigidBody.useGravity = false;

						// A random impulse torque on each axis gives the object spin.
						rigidBody.AddTorque(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), ForceMode.Impulse);

						var triggerInteract = item.GetComponent<OnTriggerInteraction>();
						// Items listening for the throw action are triggered as they leave.
						if(triggerInteract != null && triggerInteract.actionTrigger.Contains(Globals.AffectingAction.Throw))
						{
							triggerInteract.OnTrigger(false);
						}

                        // Consumes one item; binders report empty once none remain.
                        itemsBound[i].UseItem();
                        if (itemsBound[i].itemsOnLevel <= 0)
                        {
                            guiItemBinder[selectedItem].onEmpty.Trigger();
                        }

                        willThrow = false;
                        sniperScope.enableAim = lastAim;
                        sniperScope.throwItem = false;
                    }
                }
            }

        }

        // Reached by cancelling, releasing, or a missing button or empty stock; the selection is
        // cleared.
        selectedItem = -1;

        return false;
    }

    /// <summary>
    /// Instant throw of an item type from one point to another, queued on currentThrower without
    /// any aiming display.
    /// </summary>
    public static void ThrowItem(GlobalStatistics.JEItem.UsableItems itemType, Vector3 from, Vector3 destination)
    {
        GlobalStatistics.JEItem jeItem;

        // An unknown item type is logged and nothing is thrown.
        if(!GlobalStatistics.allItems.TryGetValue(itemType, out jeItem))
        {
            Debug.LogError("Failed to set selected item " + itemType);
            return;
        }
        
        // Items without a throw prefab are skipped silently.
        if (jeItem.throwItem == null)
        {
            return;
        }

        GameObject item = JERecyclePool.Create(jeItem.throwItem, from, jeItem.throwItem.transform.rotation);
        item.transform.position = from;

        var thrown = new ActiveThrownObject();
        thrown.obj = item;
        thrown.start = from;
        thrown.goal = destination;
        // Uses the straight-line distance, unlike the drag path, which reads the trajectory.
        thrown.totalDistance = Vector3.Distance(from, destination);

        
        // Needs currentThrower to be set, which Awake does.
        currentThrower.thrownObjs.Add(thrown);

        var itemCollider = item.GetComponentsInChildren<Collider>(true)[0];
        itemCollider.enabled = false;

        thrown.collider = itemCollider;
        

        var rigidBody = item.GetComponentsInChildren<Rigidbody>(true)[0];

        thrown.body = rigidBody;
        rigidBody.useGravity = false;

        rigidBody.AddTorque(new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), ForceMode.Impulse);

        var triggerInteract = item.GetComponent<OnTriggerInteraction>();
        if(triggerInteract != null && triggerInteract.actionTrigger.Contains(Globals.AffectingAction.Throw))
        {
            triggerInteract.OnTrigger(false);
        }
    }
}
