using UnityEngine;

/// <summary>
/// While enabled, the scene objects that JEHideManagers look after are hidden: ActiveState turns
/// false, and back to true when it is disabled, telling OnStateChanged each time.
/// </summary>
public class JEHideSceneObject : MonoBehaviour
{
	public static bool ActiveState = true;
	public static event System.Action<bool> OnStateChanged;

	static void SetState(bool active)
	{
		ActiveState = active;
		if (OnStateChanged != null)
			OnStateChanged(active);
	}

	void OnEnable()
	{
		SetState(false);
	}

	void OnDisable()
	{
		SetState(true);
	}
}
