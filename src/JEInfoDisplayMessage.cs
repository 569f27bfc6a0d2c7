using UnityEngine;

/// <summary>
/// A message of an information system: while enabled it waits in its system's queue, and when its
/// turn comes Display fires onDisplay.
/// </summary>
public class JEInfoDisplayMessage : MonoBehaviour
{
	public JEInfoDisplayManager.TypeOfSystem system;
	public OnTriggerInteraction onDisplay;

	void OnEnable()
	{
		JEInfoDisplayManager.Register(this);
	}

	void OnDisable()
	{
		JEInfoDisplayManager.DeRegister(this);
	}

	public void Display()
	{
		onDisplay.Trigger();
	}
}
