/*
 * Drives a UI button from NGUI press and click callbacks, the Escape key and an optional keyboard
 * key, and forwards them to trigger interactions and delegates. OnPress sets internal flags and
 * fires onPress; a later Update sees those flags and fires onRelease once. Clicks pass the group
 * owner's AllowClick and OnFullClick, then alternate between onClick and onSecondClick when both
 * are set. Buttons that react to Back join a static list while enabled, and only the most recently
 * enabled one answers Escape.
 */
using UnityEngine;
using Assets.Scripts.GUI.NGUI;
using System.Collections.Generic;

public class ButtonClicked : MonoBehaviour
{

	/// <summary>
	/// When set, OnClick does nothing unless this group's AllowClick returns true.
	/// </summary>
	public ButtonClickedGroup groupOwner = null;

	/// <summary>
	/// When true, interactions are reset instead of triggered.
	/// </summary>
	public bool doReset = false;

	public bool reactOnBackButton = false;

	public bool isPushed = false;
	public bool isClicked = false;
	public Vector2 firstTouchPosition;
	public Vector2 currentTouchPos;

    public OnTriggerInteraction onClick = null;
    public OnTriggerInteraction onSecondClick = null;
    /// <summary>
    /// Picks which of onClick or onSecondClick the next click fires; it is only set when
    /// onSecondClick exists.
    /// </summary>
    private bool _secondClick = false;

    public OnTriggerInteraction onPress = null;
    public OnTriggerInteraction onRelease = null;

    public KeyCode clickTrigger = KeyCode.None;
    public UILabel keyLabel = null;
    public GameObject keyboardObject = null;

    [HideInInspector]
    public UICamera.MouseOrTouch currentTouch;

    /// <summary>
    /// The bool is true for a press or click and false for a release.
    /// </summary>
    public delegate void NotificationStatus(ButtonClicked sender, bool Clicked);

    public NotificationStatus OnFullButtonClick;
    public NotificationStatus OnInternalClick;

	public bool centerXAxisOnTouch = false;
	public bool centerYAxisOnTouch = false;

	/// <summary>
	/// Per-axis multiplier on the touch delta while pushed; for example (2,1) doubles horizontal
	/// movement only.
	/// </summary>
	private Vector2 sensitivity = new Vector2(1.0f,1.0f);
	
	public void SetSensitivity(Vector2 sens)
	{
		sensitivity = sens;
	}

	public void ZeroOffsetOnFirstTouch(bool x, bool y)
	{
		centerXAxisOnTouch = x;
		centerYAxisOnTouch = y;
	}
	
	void Start()
	{
	}
	
	/// <summary>
	/// Acts as a stack of enabled Back-aware buttons, and only its last entry reacts to Escape.
	/// </summary>
	public static List<ButtonClicked> buttonActivationList = new List<ButtonClicked>();

	/// <summary>
	/// Static, so one held Escape press fires only one button until the key is let go.
	/// </summary>
	private static bool backButtonClickedLastFrame = false;

    void OnEnable()
    {
		
		if(reactOnBackButton)
		{
			buttonActivationList.Add(this);
		}
		
    }
    void OnDisable()
    {
        if(reactOnBackButton)
		{
			buttonActivationList.Remove(this);
		}
		
		if(keyLabel != null && keyLabel.gameObject.activeSelf)
		{
			keyLabel.gameObject.SetActive(false);
		}
		
		if(keyboardObject != null && keyboardObject.activeSelf)
		{
			keyboardObject.SetActive(false);
		}
    }

	void Update()
	{
		if(reactOnBackButton && Input.GetKey(KeyCode.Escape) && !backButtonClickedLastFrame)
		{
			// Only the top of the stack reacts, so a popup enabled after a menu takes the Escape
			// press; the list holds this button because OnEnable added it.
			if(buttonActivationList[buttonActivationList.Count -1] == this)
			{
				backButtonClickedLastFrame = true;
			
				JEBackButton back = gameObject.GetComponent<JEBackButton>();
				if(back != null)
				{
					back.OnClick();
				}
				OnClick();
				return;
			}
		}
		
		// Clearing this only after release makes holding Escape count as a single press.
		if(!Input.GetKey(KeyCode.Escape))
		{
			backButtonClickedLastFrame = false;
		}
		
		if(clickTrigger != KeyCode.None)
		{
			// Fires on key release as a press and release pair to OnInternalClick, followed by a
			// full click.
			if(Input.GetKeyUp(clickTrigger))
			{
				if(OnInternalClick != null)
				{
					OnInternalClick(this,true);
				}
				if(OnInternalClick != null)
				{
					OnInternalClick(this,false);
				}
				
				OnClick();
			}
		}else{
			// With no key binding, the key hint objects stay hidden.
			if(keyLabel != null && keyLabel.gameObject.activeSelf)
			{
				keyLabel.gameObject.SetActive(false);
			}
			
			if(keyboardObject != null && keyboardObject.activeSelf)
			{
				keyboardObject.SetActive(false);
			}
		}

		if(isPushed)
		{
			// Adding up scaled deltas, rather than reading the absolute position, keeps zeroed
			// axes relative to the first touch.
			currentTouchPos += new Vector2(currentTouch.delta.x * sensitivity.x, currentTouch.delta.y * sensitivity.y); 
		}
		
		// Release step: OnPress clears _isPushedInternal, and this fires release handling once,
		// then clears _clickedInternal so the next press counts again.
		if(_clickedInternal == true && _isPushedInternal == false)
		{
			_clickedInternal = false;
			if(doReset && onRelease != null)
			{
				onRelease.ResetTrigger();	
			}else
			{
				onRelease.Trigger();
			}
			
			if(OnInternalClick != null)
			{
				OnInternalClick(this, false);
			}
		}
	
	}
	
	bool _clickedInternal = false;
	bool _isPushedInternal = false;

	public void OnPress(bool isPressed)
	{
		currentTouch = UICamera.currentTouch;
		// With a centering flag set, that axis starts at 0, so currentTouchPos becomes an offset
		// from the first touch.
		firstTouchPosition = currentTouchPos = currentTouch.pos;
		
		if(centerXAxisOnTouch){ currentTouchPos.x = 0; }
		if(centerYAxisOnTouch){ currentTouchPos.y = 0; }

		_isPushedInternal = isPressed;

		// A second press before Update has handled the release does not fire onPress again.
		if(_clickedInternal == false && isPressed)
		{
			_clickedInternal = true;
			if(doReset && onPress != null)
			{
				onPress.ResetTrigger();
			}else
			{
				onPress.Trigger();
			}
			
			if(OnInternalClick != null)
			{
				OnInternalClick(this, true);
			}
		}
		
		isPushed = isPressed;
	}

    /// <summary>
    /// Subclasses can veto a click; returning false skips the delegates, isClicked and both
    /// interactions.
    /// </summary>
    public virtual bool OnFullClick()
    {
        return true;
    }
	
	public void OnClick()
	{
		if(groupOwner != null && !groupOwner.AllowClick())
		{
			return;
		}
	
        if (OnFullClick())
        {
            if (OnFullButtonClick != null)
            {
                OnFullButtonClick(this, true);
            }
            isClicked = true;

            // With both interactions set, the first click fires onClick and sets _secondClick, the
            // second fires onSecondClick and clears it, and the third fires onClick again.
            if(onClick != null && _secondClick == false)
            {
                if (onSecondClick != null)
                {
                    _secondClick = true;
                }
    
                if (doReset)
                {
                    onClick.ResetTrigger();
                }
                else
                {
                    onClick.Trigger();
                }
            }else if(onSecondClick != null && _secondClick)
            {
                if (doReset)
                {
                    onSecondClick.ResetTrigger();
                }
                else
                {
                    onSecondClick.Trigger();
                }

                _secondClick = false;
            }
        }
	}
}
