/*
 * Turns the sniper fire button's press state, read each frame from ButtonClicked.isPushed, into
 * isPushed and isClicked flags that other code reads. When touch is off and no touches exist,
 * mouse button 0 acts as the press. In FPS mode, chosen at Start when an FPSMovementController
 * singleton exists, it reports the drag offset in deltaMove and shows or hides the button's
 * parent. Otherwise it places activation objects at the press point, plays activation tweens and
 * drives fade tweens from the drag distance between two collider radii. Dragging to the full limit
 * cancels the press, so the release reports no click. CanFire gates all of this.
 */
using UnityEngine;

/// <summary>
/// Drives the sniper fire button each frame. A click is reported by setting isClicked on release,
/// and nothing here clears it again; SniperScope clears it and fires only after a press.
/// </summary>
public class SniperFireController : MonoBehaviour {

    public SniperScope sniperScope;
    public ButtonClicked buttonClicked;
    public GameObject[] activationObjects;
    public UITweener[] activationTweens;
    public SphereCollider collisionButton;
    public SphereCollider collisionLimit;
    public UITweener[] fadeTweens;

    public Vector2 deltaMove;

    /// <summary>
    /// Screen position of the press, used as the origin for measuring drag distance in pixels.
    /// </summary>
    private Vector2 untransformedPos;
    private Vector2 firstTouchPos;

    /// <summary>
    /// Drag ratio from 0 to 1 of the last held frame; a release while it is 1 reports no click.
    /// </summary>
    private float lastFactor;
    
    /// <summary>
    /// True while waiting for a new press; cleared on the press frame and set again on release.
    /// </summary>
    private bool firstTouch = true;
    
    private bool canFire = true;
    public bool isPushed;
    public bool isClicked;
    private bool isFPS = false;
    /// <summary>
    /// Set on every frame where firing is allowed, so the first blocked frame resets the tweens
    /// once.
    /// </summary>
    private bool firstReload = false;
    private bool noAction;

    private bool hasBeenMoved;
    private bool wasUsingTouch =true;
    private bool fireActivated;

    /// <summary>
    /// Passing forced clears firstReload, so the next blocked frame skips the tween reset.
    /// </summary>
    public void CanFire(bool status, bool forced = false)
    {
        canFire = status;
        if (forced)
            firstReload = false;
    }
    void Start()
    {
        if (FPSMovementController.Singleton != null)
            isFPS = true;
    }

    void Update() {
        // Mouse input stands in for touch only when touch is off and no finger is down.
        if (SniperScope.instance.useTouch == false && Input.touchCount == 0)
        {
            if (Input.GetMouseButtonDown(0))
            {
                buttonClicked.isPushed = true;
                buttonClicked.currentTouch = new UICamera.MouseOrTouch();
                // The press is anchored at the button's own screen point rather than at the
                // cursor.
                buttonClicked.currentTouchPos = buttonClicked.currentTouch.pos = UICamera.currentCamera.WorldToScreenPoint(buttonClicked.gameObject.transform.position);
            }
            else if (Input.GetMouseButtonUp(0))
                buttonClicked.isPushed = false;
            wasUsingTouch = false;
        }
        else if (wasUsingTouch == false)
        {
            firstTouch = true;
            wasUsingTouch = true;
        }
        if (isFPS)
        {
            if (buttonClicked.isPushed)
            {
                var ray = UICamera.currentCamera.ScreenPointToRay(buttonClicked.currentTouchPos);
                // GetPoint(0f) is the ray origin, the world point under the press.
                var realPoint = ray.GetPoint(0f);
                if (firstTouch)
                {
                    firstTouch = false;
                    firstTouchPos = realPoint;
                    hasBeenMoved = false;
                }

                // Offset in world x and y from the first press point; moving more than 0.05 units
                // sets hasBeenMoved.
                deltaMove = new Vector2(realPoint.x, realPoint.y) - firstTouchPos;
                var magn = deltaMove.magnitude;
                if (magn > 0.05f)
                {
                    hasBeenMoved = true;
                }
            }
            else
            {
                deltaMove = Vector2.zero;
                firstTouch = true;
            }
            if (canFire)
            {
                buttonClicked.transform.parent.gameObject.SetActive(true);
                // A held press followed by a release sets isClicked once, on the release frame.
                if (buttonClicked.isPushed)
                {
                    isPushed = true;
                }
                else if (isPushed)
                {
                    isPushed = false;
                    isClicked = true;
                }
            }
            else
            {
                // While blocked, the parent is hidden and the button state is cleared, so a held
                // press does not carry over.
                buttonClicked.transform.parent.gameObject.SetActive(false);
                buttonClicked.isClicked = false;
                buttonClicked.isPushed = false;
                deltaMove = Vector2.zero;
            }

            return;
        }
        if (!canFire)
        {
            // Setting firstTouch false here means the release branch runs once after fire is
            // allowed again, reporting a click with no press, which SniperScope does not fire.
            firstTouch = false;
            buttonClicked.isClicked = false;
            buttonClicked.isPushed = false;
            buttonClicked.gameObject.SetActive(false);
            // Runs only on the first blocked frame after an allowed one: activation tweens stop at
            // their start and fade tweens restart.
            if(firstReload)
            {
				firstReload = false;
                for(int i = 0, l = activationTweens.Length; i < l; ++i)
                {
                    activationTweens[i].ResetToBeginning();
                    activationTweens[i].enabled = false;
                }
                for(int i = 0, l = fadeTweens.Length; i < l; ++i)
                {
                    fadeTweens[i].ResetToBeginning();
                    fadeTweens[i].enabled = true;
                }
            }
            return;
        }   
        else
        {
            buttonClicked.gameObject.SetActive(true); 
        }
        if(buttonClicked == null)
            return;
        // Arms the one-time tween reset for the next blocked frame.
        firstReload = true;
        if (firstTouch & buttonClicked.isPushed)
        {
            firstTouch = false;
            isPushed = true;

            var ray = UICamera.currentCamera.ScreenPointToRay(buttonClicked.currentTouchPos);
            var realPoint = ray.GetPoint(0f);
            firstTouchPos = realPoint;
            untransformedPos = buttonClicked.currentTouchPos;
            lastFactor = 0f;

            // Turning every object off and then on again makes each one go through disable and
            // enable on every new press.
            for(var i=0;i<activationObjects.Length;i++)
            {
                activationObjects[i].SetActive(false);
            }

            for(int i=0;i<activationObjects.Length;i++)
            {
                activationObjects[i].SetActive(true);
                realPoint.z = activationObjects[i].transform.position.z;
                // With touch, objects move under the finger; with mouse they keep their x and y,
                // and only z is always kept.
                if (SniperScope.instance.useTouch == false)
                {
                    realPoint.x = activationObjects[i].transform.position.x;
                    realPoint.y = activationObjects[i].transform.position.y;
                }
				activationObjects[i].transform.position = realPoint;
            }

            for (int i = 0, l = activationTweens.Length; i < l; ++i)
            {
                activationTweens[i].ResetToBeginning();
                activationTweens[i].enabled = true;
            }

            for (int i = 0, l = fadeTweens.Length; i < l; ++i)
            {
                fadeTweens[i].ResetToBeginning();
                fadeTweens[i].enabled = false;
            }

            collisionButton.gameObject.SetActive(true);
            collisionLimit.gameObject.SetActive(true);
        }
        else if (!firstTouch && buttonClicked.isPushed)
        {
            var ray = UICamera.currentCamera.ScreenPointToRay(buttonClicked.currentTouchPos);
            var realPoint = ray.GetPoint(0f);
            // Drag is measured in screen units from the press point, past the button radius, over
            // the gap between the two radii. For example, radii 50 and 150 give targetLim 100; a
            // 120 drag gives 70, so factor 0.7. A 200 drag gives 1.5, clamped to 1.
            var dragDistance = Vector2.Distance(untransformedPos, buttonClicked.currentTouchPos)  * 1f;
            var targetLim = collisionLimit.radius - collisionButton.radius;
            dragDistance = dragDistance - collisionButton.radius;

            lastFactor = 0f;
            if (dragDistance > 0f)
            {
                var factor = dragDistance / targetLim;
                factor = Mathf.Min(factor, 1f);
                lastFactor = factor;
                var minTween = factor;
                for (int i = 0, l = fadeTweens.Length; i < l; ++i)
                {
                    // Each fade tween moves toward the factor by amountPerDelta per second instead
                    // of jumping. For example, 2 per second at 0.016 s moves 0.032. minTween
                    // tracks the least advanced tween.
                    var fromValue = fadeTweens[i].tweenFactor;
                    if (fromValue < factor)
                    {
                        fromValue += fadeTweens[i].amountPerDelta * Time.deltaTime;
                        fromValue = Mathf.Min(fromValue, factor);
                    }
                    else
                    {
                        fromValue -= fadeTweens[i].amountPerDelta * Time.deltaTime;
                        fromValue = Mathf.Max(fromValue, factor);
                    }
                    fadeTweens[i].Sample(fromValue, false);
                    fadeTweens[i].tweenFactor = fromValue;
                    if (minTween > fromValue)
                        minTween = fromValue;
                }
                // Once every fade has reached 1, the press is cleared. The release branch then
                // sees lastFactor 1 and reports no click.
                if (minTween >= 1f)
                    buttonClicked.isPushed = false;
            }
            else
            {
                // Inside the button radius all fades snap back to 0.
                for (int i = 0, l = fadeTweens.Length; i < l; ++i)
                {
                    fadeTweens[i].Sample(0f, false);
                    fadeTweens[i].tweenFactor = 0f;
                }
            }
        }
        else if (!firstTouch)
        {
            // On release, the colliders and activation objects are hidden, the fades play, and a
            // click is reported unless the drag reached the limit.
            isPushed = false;
            collisionButton.gameObject.SetActive(false);
            collisionLimit.gameObject.SetActive(false);
            if (lastFactor < 1f)
                isClicked = true;

            for (int i = 0, l = fadeTweens.Length; i < l; ++i)
            {
                fadeTweens[i].DisableStart();
                fadeTweens[i].enabled = true;
            }

            for(var i=0;i<activationObjects.Length;i++)
            {
                activationObjects[i].SetActive(false);
            }
            firstTouch = true;
            // noAction stays true for one idle frame after a release and is cleared on the next.
            noAction = true;
        }
        else if (noAction)
            noAction = false;
    }
}
