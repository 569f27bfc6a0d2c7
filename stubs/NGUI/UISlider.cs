// Stand-in for NGUI's UISlider: a value from 0 to 1, snapped to numberOfSteps when it has more
// than one, that fires onChange when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public static UISlider current;

	[SerializeField] float rawValue = 1f;
	public int numberOfSteps;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(rawValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return rawValue;
		}
		set
		{
			float before = this.value;
			rawValue = Mathf.Clamp01(value);
			if (before == this.value) return;
			UISlider previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}
}
